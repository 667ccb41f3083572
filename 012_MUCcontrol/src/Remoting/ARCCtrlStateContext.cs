/*
 * Runs a state machine that works through a dictionary of jobs, one job at a time.
 * ARCCtrlStateContext holds the current CtrlState and passes each ARCMsg to it under a lock.
 * States move the machine by assigning CurrentState and then posting a follow-up message back
 * through context.Process. CtrlStateIdle moves to CtrlStateJobsCreated when a file is imported.
 * CtrlStateJobsCreated asks the OW side to disconnect; when the disconnect is confirmed, it
 * chooses a retry, the next ready job or the earliest timed job, writes report files and hands off
 * to CtrlStateSetConnectPars, or signals Cmd_AllDone. Shared state includes the context's jobs,
 * currentJob and startTime, the static CreatedFilenames list and the static report strings in
 * CommonResources.
 */
namespace MUCcontrol.Remoting
{
    using MUCcontrol;
    using MUCcontrol.Remoting.MsgNodeHandler;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using System.Xml;
    using CommonData;

    /// <summary>
    /// Holds the active state and the data shared by all states in a run. States reach the OW form,
    /// the ARC window, the watchdog and the report files only through this object.
    /// </summary>
    public class ARCCtrlStateContext
    {
        /// <summary>
        /// Set only by the CurrentState setter, which first copies the old value into
        /// previousState.
        /// </summary>
        private CtrlState currentState;
        private CtrlState previousState;
        /// <summary>
        /// Static, so it is shared by every context in the process. A path listed here is not
        /// deleted and recreated again, so later report writes to it append.
        /// </summary>
        public static List<string> CreatedFilenames = new List<string>();
        /// <summary>
        /// JobsCreated walks this in enumeration order, so the first matching entry wins when it
        /// looks for the next ready job.
        /// </summary>
        public Dictionary<string, Job> jobs;
        public AutoRemoteController controller;
        /// <summary>
        /// The constructor overwrites this singleton default with its watchdog argument.
        /// </summary>
        public ARCWatchdog watchdog = ARCWatchdog.SingleInstanceReference;
        public FormMSCfg formMSCfg = FormMSCfg.SingleInstanceReference;
        public MUC_Device MUC_ref;
        /// <summary>
        /// The job being run. JobsCreated reads it to decide retries and writes it when it hands a
        /// job to the next state.
        /// </summary>
        public Job currentJob;
        /// <summary>
        /// Set from the Cmd_Start message. logStatus casts it to DateTime, so it must hold a value
        /// before any logging; timepoints earlier than it are treated as expired.
        /// </summary>
        public DateTime? startTime = null;
        /// <summary>
        /// Serialises Process(msg) between the caller's thread and the timer threads that post
        /// messages.
        /// </summary>
        private object LockObj = new object();

        /// <summary>
        /// Delivers one message to context.Process after a delay. The message is delivered on a
        /// System.Timers thread pool thread, not on the caller's thread.
        /// </summary>
        public class AsynchDelayedMessenger
        {
            /// <summary>
            /// Interval in milliseconds (120000 = 2 minutes). resetTimer uses it if it runs before
            /// enableTimer has set another value.
            /// </summary>
            public int TimerValue = 120000;
            /// <summary>
            /// Static, so an elapse on any instance sets it. Nothing in this class clears it.
            /// </summary>
            public static bool TimeoutOccured;

            private System.Timers.Timer timer;

            public ARCCtrlStateContext context;
            public MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg;

            public AsynchDelayedMessenger(ARCCtrlStateContext context)
            {
                this.context = context;

                // AutoReset keeps its default, but OnTimerHandler disables the timer, so each
                // arming fires once.
                timer = new System.Timers.Timer();
                timer.Elapsed += new ElapsedEventHandler(OnTimerHandler);
            }

            ~AsynchDelayedMessenger()
            {
                timer.Elapsed -= new ElapsedEventHandler(OnTimerHandler);
            }

            /// <summary>
            /// Disabling before changing Interval and re-enabling restarts the countdown from the
            /// new value rather than continuing an old one.
            /// </summary>
            public void enableTimer(int timerValue)
            {
                timer.Enabled = false;
                TimerValue = timerValue;
                timer.Interval = TimerValue;
                timer.Enabled = true;
            }

            /// <summary>
            /// Restarts the countdown with the last value given to enableTimer, or 120000 ms if
            /// none was given.
            /// </summary>
            public void resetTimer()
            {
                timer.Enabled = false;
                timer.Interval = TimerValue;
                timer.Enabled = true;
            }

            public void disableTimer()
            {
                timer.Enabled = false;
            }

            /// <summary>
            /// Disables the sending timer before delivery so the message goes out once per arming.
            /// The context and message checks make a messenger without a message do nothing.
            /// </summary>
            public void OnTimerHandler(object sender, System.Timers.ElapsedEventArgs e)
            {
                TimeoutOccured = true;
                ((System.Timers.Timer)sender).Enabled = false;
                if (context != null && msg != null)
                    context.Process(msg);
            }
        }

        /// <summary>
        /// Tracks only the most recent delayed message; Process(msg, delay) replaces it.
        /// </summary>
        AsynchDelayedMessenger asynchDelayedMessenger;

        /// <summary>
        /// Assigning through the CurrentState property logs the initial state and leaves
        /// PreviousState null.
        /// </summary>
        public ARCCtrlStateContext(CtrlState currentState, AutoRemoteController controller, ARCWatchdog watchdog, Dictionary<string, Job> jobs)
        {
            CurrentState = currentState;
            this.controller = controller;
            this.watchdog = watchdog;
            this.jobs = jobs;
        }

        public CtrlState CurrentState
        {
            get { return currentState; }
            // Each transition prints a line such as "ARC-State: CtrlStateIdle
            // (yyyy-MM-dd_HH-mm-ss)". The value must be non-null because ID() is called on it.
            set
            {
                this.previousState = currentState;
                this.currentState = value;
                Console.WriteLine("ARC-State: " + this.currentState.ID() + " (" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ")");
            }
        }

        public CtrlState PreviousState
        {
            get { return previousState; }
            // Assignments here are ignored; the previous state changes only when CurrentState is
            // set.
            set { }
        }

        /// <summary>
        /// delay is in milliseconds and must be positive, since System.Timers.Timer rejects an
        /// interval of zero or less. A new call cancels the pending delivery by disabling its
        /// timer, so only the latest delayed message arrives.
        /// </summary>
        public void Process(MsgNodeHandler.ARCMsg msg, int delay)
        {
            // at first kill the running timer
            if (asynchDelayedMessenger != null)
            {
                asynchDelayedMessenger.disableTimer();
            }

            // at second create a new one
            asynchDelayedMessenger = new AsynchDelayedMessenger(this);
            asynchDelayedMessenger.msg = msg;
            asynchDelayedMessenger.enableTimer(delay);
        }

        /// <summary>
        /// Monitor locks are re-entrant, so a state handler may call context.Process on the same
        /// thread. The nested message is then handled at once, inside the outer call. Messages
        /// posted by timers from other threads wait for the lock.
        /// </summary>
        public void Process(MsgNodeHandler.ARCMsg msg)
        {
            bool retval;

            lock (LockObj)
            {
                try
                {
                    // A null message is dropped without reaching any state.
                    if (msg == null)
                    {
                        return;
                    }
                    // The main window sends one disconnect notice several times; a copy that waited
                    // here while its state was left (CtrlStateJobsCreated pauses 5 s) would end the next job.
                    if (msg.CommandID == MsgNodeHandler.eARCCommandID.Cmd_NotConnected && msg.obj is CtrlState && msg.obj != currentState)
                    {
                        return;
                    }

                    // The state's return value is not used. Any exception from the handler is
                    // swallowed by the empty catch, leaving the machine in whatever state the
                    // handler had reached.
                    retval = currentState.Process(this, msg);
                }
                catch { }
            }
        }

        /// <summary>
        /// Does nothing when no configuration form is available.
        /// </summary>
        public void SendARCMsgToOW(MsgNodeHandler.ARCMsg msg)
        {
            if (formMSCfg != null)
            {
                formMSCfg.ARCCtrlToGUI(this, msg);
            }
        }

        /// <summary>
        /// Passes the asynchron flag through unchanged to the controller's OnCtrlToGUI.
        /// </summary>
        public void SendARCMsgToARCWindow(MsgNodeHandler.ARCMsg msg, bool asynchron)
        {
            if (controller != null)
            {
                controller.OnCtrlToGUI(this, msg, asynchron);
            }
        }

        /// <summary>
        /// Example: the first call for a path in this process deletes any existing file, creates an
        /// empty one and returns justCreated true. A second call with the same path returns
        /// justCreated false and leaves the content alone, so callers append. If CreateDirectory
        /// returns false, nothing is created and the method still returns true with justCreated
        /// false.
        /// </summary>
        public bool createFileIfNecessary(string dirPath, string filename, out string fullFilename, out bool justCreated)
        {
            bool retval = true;
            justCreated = false;
            fullFilename = null;

            try
            {
                fullFilename = Path.Combine(dirPath, filename);

                if (CommonResources.CreateDirectory(dirPath))
                {
                    if (!CreatedFilenames.Contains(fullFilename))
                    {
                        // File.Delete does not throw when the file is missing, so a first run with
                        // no old report goes on to creation.
                        File.Delete(fullFilename);

                        // Opening in append mode and closing right away leaves an empty file that
                        // SaveToFile can later append to.
                        StreamWriter sw = new StreamWriter(fullFilename, true);
                        sw.Close();

                        justCreated = true;
                        // The path is recorded only after creation succeeds, so a failed attempt
                        // is tried again on the next call.
                        CreatedFilenames.Add(fullFilename);
                    }
                }
            }
            catch
            {
                // Any IO failure reports false. fullFilename may already hold the combined path.
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Appends only when the file already exists, so report files must first go through
        /// createFileIfNecessary. An XmlNode is pretty-printed, a string is written as is, and any
        /// other type appends an empty string. Each call opens and closes the file, and errors are
        /// swallowed.
        /// </summary>
        public void SaveToFile(object source, string sourceFile)
        {
            try
            {
                if (File.Exists(sourceFile))
                {
                    string SendStr = "";
                    XmlNode node1;

                    if (source is XmlNode)
                    {
                        node1 = (XmlNode)source;
                        SendStr = SMLInteropt.SML.PrettyPrintXML(node1, System.Text.Encoding.Unicode);
                    }

                    if (source is String)
                        SendStr = (String)source;

                    StreamWriter sw = new StreamWriter(sourceFile, true, Encoding.Default);
                    sw.Write(SendStr);
                    sw.Close();
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Base for all states. ID returns the runtime class name, which the CurrentState setter
    /// prints.
    /// </summary>
    public abstract class CtrlState
    {
        public bool timeoutOccored = false;
        public bool isValid = true;

        /// <summary>
        /// The states here return false for commands they do not handle.
        /// </summary>
        public abstract bool Process(ARCCtrlStateContext context, MsgNodeHandler.ARCMsg msg);

        public string ID()
        {
            return this.GetType().Name;
        }
    }

    // Idle-State //
    public class CtrlStateIdle : CtrlState
    {
        /// <summary>
        /// Only Cmd_FileImported leaves the idle state. Cmd_Ping is accepted, and everything else
        /// returns false.
        /// </summary>
        public override bool Process(ARCCtrlStateContext context, MsgNodeHandler.ARCMsg msg)
        {
            bool retval = true;

            switch (msg.CommandID)
            {
                case MsgNodeHandler.eARCCommandID.Cmd_FileImported:
                    {
                        // The same message is then passed on to JobsCreated. Its switch has no
                        // Cmd_FileImported case, so that call returns false; the net effect is the
                        // transition and storing the context in the new state.
                        context.CurrentState = new CtrlStateJobsCreated();
                        context.Process(msg);
                        break;
                    }
                case MsgNodeHandler.eARCCommandID.Cmd_Ping:
                    break;
                default:
                    retval = false;
                    break;
            }

            return retval;
        }
    }

    // FileImported-State //
    public class CtrlStateJobsCreated : CtrlState
    {
        /// <summary>
        /// Refreshed on every Process call so that ClockTimer_Elapsed, which has no context
        /// argument, can post messages.
        /// </summary>
        ARCCtrlStateContext context;
        /// <summary>
        /// The job picked by the last selection. The clock timer starts this job when its timepoint
        /// arrives.
        /// </summary>
        Job job;
        /// <summary>
        /// Set by the start and next-job commands and cleared by the first disconnect notice
        /// handled afterwards. Repeated notices then return early instead of selecting a job twice.
        /// </summary>
        bool wantsToWork;
        /// <summary>
        /// One-shot delay until a timed job's start; the selection code arms it with the
        /// milliseconds left.
        /// </summary>
        System.Timers.Timer ClockTimer;

        public CtrlStateJobsCreated()
        {
            ClockTimer = new System.Timers.Timer();
            ClockTimer.Elapsed += new ElapsedEventHandler(ClockTimer_Elapsed);
        }

        ~CtrlStateJobsCreated()
        {
            ClockTimer.Elapsed -= new ElapsedEventHandler(ClockTimer_Elapsed);
        }

        /// <summary>
        /// interval must be positive. The only caller passes it only when the remaining time is
        /// greater than zero.
        /// </summary>
        private void ClockTimer_Start(int interval)
        {
            ClockTimer.Enabled = false;
            ClockTimer.Interval = interval;
            ClockTimer.Enabled = true;
        }

        private void ClockTimer_Stop()
        {
            ClockTimer.Enabled = false;
        }

        /// <summary>
        /// Runs on a thread pool thread. It stamps the start time, switches to
        /// CtrlStateSetConnectPars and posts Cmd_GotNextJob; that call waits for the context lock.
        /// The timer is stopped even if that throws, so it fires once per arming.
        /// </summary>
        private void ClockTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            try
            {
                if (job != null)
                {
                    job.startTime = DateTime.Now;

                    context.CurrentState = new CtrlStateSetConnectPars();

                    MsgNodeHandler.ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_GotNextJob);
                    msg.obj = job;
                    context.Process(msg);
                }
            }
            catch
            {

            }

            ClockTimer_Stop();
        }

        /// <summary>
        /// Writes a job's result once (statusAlreadyLoged). Each of the job's actions gets a line
        /// in the main report, and the serverId goes into one summary file chosen by
        /// finished-action count. Example: 3 of 3 finished goes to AllOk, 1 of 3 to SomeOk, 0 of 3
        /// to AllNotOk. A job with no actions reaches none of the three, since 0 is not less than
        /// 0.
        /// </summary>
        public void logStatus(ARCCtrlStateContext context, MsgNodeHandler.ARCMsg msg, Job job, Job.eStatus jobStatus)
        {
            try
            {
                if (job != null)
                {
                    // Already logged: return before endTime is touched, so the first end time is
                    // kept.
                    if (job.statusAlreadyLoged)
                    {
                        return;
                    }
                    else
                        job.endTime = DateTime.Now;


                    StringBuilder sb = new StringBuilder();
                    bool justCreated;
                    string fullFilename;
                    // A null DestFilePath skips all reporting. The file name is built from the
                    // run's startTime, so all jobs of one run share a file.
                    if (ARCCommonData.DestFilePath != null && context.createFileIfNecessary(ARCCommonData.DestFilePath, ARCCommonData.FinalReportFileName(ARCCommonData.DestFileName, (DateTime)context.startTime), out fullFilename, out justCreated))
                    {
                        // Headers are written only when the file was created in this process.
                        // Later jobs append beneath them.
                        if (justCreated)
                        {
                            context.SaveToFile("Started at: " + ((DateTime)context.startTime).ToString("yyyy-MM-dd_HH-mm-ss") + "\r\n", fullFilename);
                            context.SaveToFile("Number of jobs: " + context.jobs.Count + "\r\n\r\n", fullFilename);
                            // 14 columns: the 11 job columns built into sb below, then the 3
                            // action columns added per action.
                            context.SaveToFile("JobId;ServerID;Communication;Reconnects;LastConnectionStatus;AdjustedStarttime;Starttime;Endtime;Duration;Status;Comment;ActionName;ActionStatus;ActionRetries\r\n", fullFilename);
                        }

                        // Each field is wrapped in single quotes and separated by semicolons. Null
                        // values become ''.
                        sb.Append("'" + (job.id == null ? "" : job.id) + "'");
                        sb.Append(";");
                        sb.Append("'" + (job.serverId == null ? "" : job.serverId) + "'");
                        sb.Append(";");
                        sb.Append("'" + (job.ComPar == null ? "" : job.ComPar.HEADER_ID) + "'");
                        sb.Append(";");
                        sb.Append("'" + job.allConnectRetries + "'");
                        sb.Append(";");
                        // Read from the static CommonResources value at call time, not from the
                        // job. Selection clears it, so it shows whatever connection report is
                        // current when logging happens.
                        sb.Append("'" + (CommonResources.LastconnectionReport_EN == null ? "" : CommonResources.LastconnectionReport_EN) + "'");
                        sb.Append(";");
                        // Reads the timepoint's start time through a cast, so a timepoint without
                        // one makes the whole log fail into the outer catch.
                        sb.Append("'" + (job.current_timePoint == null ? "" : ((DateTime)job.current_timePoint.startTime).ToString(ARCCommonData.DateTimeFormatLog)) + "'");
                        sb.Append(";");
                        sb.Append("'" + (job.startTime == null ? "" : ((DateTime)job.startTime).ToString(ARCCommonData.DateTimeFormatLog)) + "'");
                        sb.Append(";");
                        sb.Append("'" + (job.endTime == null ? "" : ((DateTime)job.endTime).ToString(ARCCommonData.DateTimeFormatLog)) + "'");
                        sb.Append(";");
                        sb.Append("'" + (job.getDurationTime()) + "'");
                        sb.Append(";");
                        sb.Append("'" + ARCCommonData.StatusToPlaintext(jobStatus) + "'");
                        sb.Append(";");
                        sb.Append("'" + (job.comment == null ? "" : job.comment) + "'");

                        // Collects one full line per action: the shared 11 job columns followed by
                        // that action's columns. A job with 3 actions yields 3 lines, and a job
                        // with no actions writes only the blank line.
                        StringBuilder sb1 = new StringBuilder();

                        int numberOfFinishedActions = 0;
                        int numberOfActions = job.actions.Count;
                        foreach (Job.Action action in job.actions.Values)
                        {
                            StringBuilder sbv = new StringBuilder();
                            sbv.Append(sb.ToString());
                            sbv.Append(";");
                            sbv.Append("'" + action.id + "'");
                            sbv.Append(";");
                            sbv.Append("'" + (ARCCommonData.StatusToPlaintext(action.Status) + (action.AdditionalInfo == null ? "" : " (" + action.AdditionalInfo + ")")) + "'");
                            sbv.Append(";");
                            // Written as current over maximum, for example '2/5'.
                            sbv.Append("'" + action.currentRetries + "/" + action.maxRetries + "'");
                            sbv.Append("\r\n");
                            sb1.Append(sbv.ToString());

                            if (action.Status == Job.eStatus.Finished)
                            {
                                numberOfFinishedActions++;
                            }
                        }
                        // A blank line separates one job's block from the next.
                        sb1.Append("\r\n");
                        context.SaveToFile(sb1.ToString(), fullFilename);
                        // The flag is set after the main report is written and before the summary
                        // files, so a failure there does not cause the main lines to repeat.
                        job.statusAlreadyLoged = true;

                        // Report "serverid{xxx}" all OK
                        if ((numberOfFinishedActions > 0) && (numberOfFinishedActions == numberOfActions) && context.createFileIfNecessary(ARCCommonData.DestFilePath, ARCCommonData.FinalReportFileName(ARCCommonData.DestFileNameAllOk, (DateTime)context.startTime), out fullFilename, out justCreated))
                        {
                            // A one-line entry per job; the header is written only when this
                            // summary file was freshly created in this process.
                            StringBuilder sb2 = new StringBuilder();

                            if (justCreated)
                            {
                                context.SaveToFile("Started at: " + ((DateTime)context.startTime).ToString("yyyy-MM-dd_HH-mm-ss") + "\r\n", fullFilename);
                                context.SaveToFile("ServerIDs of all finished actions\r\n\r\n", fullFilename);
                            }
                            sb2.Append("serverid{" + job.serverId + "}\r\n");
                            context.SaveToFile(sb2.ToString(), fullFilename);
                        }

                        // Report "serverid{xxx}" partially OK
                        if ((numberOfFinishedActions > 0) && (numberOfFinishedActions < numberOfActions) && context.createFileIfNecessary(ARCCommonData.DestFilePath, ARCCommonData.FinalReportFileName(ARCCommonData.DestFileNameSomeOk, (DateTime)context.startTime), out fullFilename, out justCreated))
                        {
                            StringBuilder sb3 = new StringBuilder();

                            if (justCreated)
                            {
                                context.SaveToFile("Started at: " + ((DateTime)context.startTime).ToString("yyyy-MM-dd_HH-mm-ss") + "\r\n", fullFilename);
                                context.SaveToFile("ServerIDs of partially finished action\r\n\r\n", fullFilename);
                            }
                            sb3.Append("serverid{" + job.serverId + "}\r\n");
                            context.SaveToFile(sb3.ToString(), fullFilename);
                        }

                        // Report "serverid{xxx}" NOK
                        if ((numberOfFinishedActions == 0) && (numberOfFinishedActions < numberOfActions) && context.createFileIfNecessary(ARCCommonData.DestFilePath, ARCCommonData.FinalReportFileName(ARCCommonData.DestFileNameAllNotOk, (DateTime)context.startTime), out fullFilename, out justCreated))
                        {
                            StringBuilder sb2 = new StringBuilder();

                            if (justCreated)
                            {
                                context.SaveToFile("Started at: " + ((DateTime)context.startTime).ToString("yyyy-MM-dd_HH-mm-ss") + "\r\n", fullFilename);
                                context.SaveToFile("ServerIDs of non finished actions\r\n\r\n", fullFilename);
                            }
                            sb2.Append("serverid{" + job.serverId + "}\r\n");
                            context.SaveToFile(sb2.ToString(), fullFilename);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Two groups of commands: start and next-job commands request a disconnect; timeout and
        /// not-connected notices then pick the next work item.
        /// </summary>
        public override bool Process(ARCCtrlStateContext context, MsgNodeHandler.ARCMsg msg)
        {
            bool retval = true;
            this.context = context;

            switch (msg.CommandID)
            {
                // Both notices lead into the same selection code once the device is no longer
                // connected.
                case MsgNodeHandler.eARCCommandID.Cmd_Timeout:
                case MsgNodeHandler.eARCCommandID.Cmd_NotConnected:
                    {
                        // While still connected, arm a 15 s watchdog and ask the OW side to
                        // disconnect; selection waits for a later notice that arrives while
                        // disconnected.
                        if (CommonResources.Device_Connected == true)
                        {
                            context.watchdog.EnableWatchdog(15000);
                            MsgNodeHandler.ARCMsg msg1 = new MsgNodeHandler.ARCMsg(eARCCommandID.OWCmd_Disconnect);
                            context.SendARCMsgToOW(msg1);
                            break;
                        }
                        else
                        {
                            // Only the first notice after a start or next-job command proceeds;
                            // clearing the flag makes repeats return early.
                            if (wantsToWork == false)
                                break;
                            else
                                wantsToWork = false;
                        }

                        // Stops any pending timed start so it cannot fire while a new selection
                        // runs.
                        ClockTimer_Stop();
                        int hDelay;
                        // Every command currently gets a 5000 ms pause.
                        switch (msg.CommandID)
                        {
                            case MsgNodeHandler.eARCCommandID.Cmd_Timeout:
                            default:
                                hDelay = 5000;
                                break;
                        }

                        // The watchdog is off during the pause and re-armed with 15 s right after
                        // it.
                        context.watchdog.DisableWatchdog();

                        MsgNodeHandler.ARCMsg msg1s = new MsgNodeHandler.ARCMsg(eARCCommandID.Cmd_ResetProgressBarTimeout);
                        msg1s.iData1 = 0;
                        // 5000 / 1000 = 5, the pause in whole seconds for the progress bar.
                        msg1s.iData2 = hDelay / 1000;
                        context.SendARCMsgToARCWindow(msg1s, true);

                        // Blocks this thread while holding the context lock, so messages from
                        // other threads wait out the 5 s.
                        System.Threading.Thread.Sleep(hDelay);

                        context.watchdog.EnableWatchdog(15000);

                        msg1s = new MsgNodeHandler.ARCMsg(eARCCommandID.Cmd_NextJobStartTimer);
                        msg1s.obj = null;
                        // Sent with no timepoint; the timed-job branch below sends the same
                        // command carrying nextTimepoint.
                        context.SendARCMsgToARCWindow(msg1s, false);


                        bool nextJobFound = false;
                        bool ClockTimerStarted = false;
                        job = context.currentJob;


                        // job still there ? yes
                        //  do JOB again
                        if (job != null && job.current_action != null)
                        {
                            bool jobHasMoreRetries = false;
                            if (job.current_action.Status != Job.eStatus.Ready && job.current_action.Status != Job.eStatus.Finished && job.current_action.Status != Job.eStatus.ErrorByImport)
                            {
                                if (job.current_action.maxRetries > 0 && job.current_action.maxRetries > job.current_action.currentRetries)
                                {
                                    jobHasMoreRetries = true;
                                }
                            }
                            else
                            {
                                if (job.current_action.maxRetries > 0 && job.current_action.currentRetries > 0 && job.current_action.maxRetries > job.current_action.currentRetries)
                                {
                                    jobHasMoreRetries = true;
                                }
                            }

                            if (jobHasMoreRetries)
                            {
                                // A negative counter is clamped so the first recorded retry is 1.
                                if (job.current_action.currentRetries < 0)
                                    job.current_action.currentRetries = 0;
                                job.current_action.currentRetries++;
                                // Resetting both the action and the job lets the same job run
                                // again through the hand-off below.
                                job.current_action.resetStatus();
                                
                                job.resetStatus(false);
                                
                                nextJobFound = true;
                            }
                        }

                        // Defaults to dropping the job; only a Ready action with connect retries
                        // left keeps it.
                        bool disconnectJob = true;

                        // no: search next job with status READY
                        if (nextJobFound == false)
                        {
                            // The sum of all positive action maxRetries caps total connects.
                            // Example: actions with 2 and 3 give 5; allConnectRetries 6 drops the
                            // job even when an action is still Ready.
                            if (job != null && job.currentConnectRetries < job.maxConnectRetries)
                            {
                                int retries = 0;
                                foreach (Job.Action action in job.actions.Values)
                                {
                                    if (action.maxRetries > 0)
                                    {
                                        retries += action.maxRetries;
                                    }

                                    if (action.Status == Job.eStatus.Ready)
                                    {
                                        disconnectJob = false;
                                        nextJobFound = true;
                                    }
                                }
                                if(job.allConnectRetries > retries)
                                {
                                    disconnectJob = true;
                                    nextJobFound = false;
                                }
                            }

                            if (disconnectJob == true)
                            {
                                // report last status in individual file
                                if (job != null && job.Status != Job.eStatus.Ready)
                                {
                                    logStatus(context, msg, job, job.Status);
                                }

                                job = null;
                                foreach (Job hJob in context.jobs.Values)
                                {
                                    if (hJob.starttimes.Count == 0)
                                    {
                                        // a unprocessed job found ?
                                        if (hJob.Status == Job.eStatus.Ready)
                                        {
                                            job = hJob;
                                            nextJobFound = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // no: search next job with starttime and STATUS==READY
                        if (nextJobFound == false)
                        {
                            Job.TimePoint nextTimepoint = null;
                            foreach (Job hJob in context.jobs.Values)
                            {
                                if (hJob.Status == Job.eStatus.ErrorByImport)
                                {
                                    logStatus(context, msg, hJob, hJob.Status);
                                    continue;
                                }

                                if (hJob.starttimes.Count > 0)
                                {
                                    // find a timepoint with READY
                                    foreach (Job.TimePoint hTimePoint in hJob.starttimes)
                                    {
                                        hJob.Status = hTimePoint.Status;
                                        hJob.current_timePoint = hTimePoint;
                                        // a unprocessed timepoint found and the starttime is not already expired
                                        if (hTimePoint.Status == Job.eStatus.Ready)
                                        {
                                            // A lifted comparison with a null on either side gives
                                            // false, so a timepoint without a start, or a run
                                            // without startTime, goes to the expired branch.
                                            if (hTimePoint.startTime >= context.startTime)
                                            {
                                                if (nextTimepoint == null)
                                                {
                                                    nextTimepoint = hTimePoint;
                                                }
                                                else
                                                {
                                                    // Strict comparison keeps the first timepoint found
                                                    // when two share the earliest start.
                                                    if (nextTimepoint.startTime > hTimePoint.startTime)
                                                    {
                                                        nextTimepoint = hTimePoint;
                                                    }
                                                }
                                            }
                                            else // IGNORED (time in past)
                                            {
                                                if (hTimePoint.statusAlreadyLoged == false)
                                                {
                                                    hTimePoint.statusAlreadyLoged = true;
                                                    hTimePoint.Status = Job.eStatus.IgnoredTimepast;
                                                    hJob.Status = hTimePoint.Status;

                                                    // The connection report is copied to the job and
                                                    // then cleared before logStatus runs, so this
                                                    // timepoint's report line has an empty
                                                    // LastConnectionStatus column.
                                                    if (CommonResources.LastconnectionReport_EN != null && CommonResources.LastconnectionReport_DE.Length > 0)
                                                        hJob.lastConnectionString = CommonResources.LastconnectionReport_EN;
                                                    CommonResources.LastconnectionReport_DE = "";
                                                    CommonResources.LastconnectionReport_EN = "";
                                                    
                                                    logStatus(context, msg, hJob, hTimePoint.Status);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Timepoints in any other status are logged once each,
                                            // guarded by their own flag.
                                            if (hTimePoint.statusAlreadyLoged == false)
                                            {
                                                hTimePoint.statusAlreadyLoged = true;
                                                hJob.Status = hTimePoint.Status;
                                                logStatus(context, msg, hJob, hTimePoint.Status);
                                            }
                                        }
                                    }
                                }
                            }
                            if (nextTimepoint != null)
                            {
                                // The job is reset before its timepoint is marked Working, so the
                                // timepoint's Working status is not undone by the reset.
                                nextTimepoint.parentJob.resetStatus(true);

                                nextTimepoint.Status = Job.eStatus.Working;
                                job = nextTimepoint.parentJob;
                                job.current_timePoint = nextTimepoint;

                                // Example: a timepoint 90 s ahead gives 90000 ms for the clock
                                // timer and 105000 ms for the watchdog. A start that is already
                                // due runs at once through nextJobFound.
                                TimeSpan ts = (TimeSpan)(nextTimepoint.startTime - DateTime.Now);

                                if (ts.TotalMilliseconds > 0)
                                {
                                    msg = new MsgNodeHandler.ARCMsg(eARCCommandID.Cmd_NextJobStartTimer);
                                    msg.obj = nextTimepoint;
                                    context.SendARCMsgToARCWindow(msg, false);

                                    context.currentJob = job;

                                    ClockTimer_Start((int)ts.TotalMilliseconds);

                                    context.watchdog.EnableWatchdog((int)ts.TotalMilliseconds + 15000);

                                    ClockTimerStarted = true;
                                }
                                else
                                    nextJobFound = true;
                            }
                        }

                        // Clearing the static report strings keeps one job's connection result out
                        // of the next job's log.
                        CommonResources.LastconnectionReport_DE = "";
                        CommonResources.LastconnectionReport_EN = "";

                        if (nextJobFound == true)
                        {
                            // An existing startTime is kept, so a retried job reports its first
                            // start.
                            if (!job.startTime.HasValue)
                                job.startTime = System.DateTime.Now;
                            // The state changes before Cmd_GotNextJob is posted, so the re-entrant
                            // Process call delivers it to CtrlStateSetConnectPars.
                            context.CurrentState = new CtrlStateSetConnectPars();

                            context.currentJob = job;

                            // start new
                            msg = new MsgNodeHandler.ARCMsg(eARCCommandID.Cmd_GotNextJob);
                            msg.obj = job;
                            context.Process(msg);

                            break;
                        }
                        else
                        {
                            // A timed job is waiting: stay in this state and let
                            // ClockTimer_Elapsed continue the hand-off.
                            if (ClockTimerStarted == true)
                                break;

                            // all done
                            context.watchdog.DisableWatchdog();
                            msg = new MsgNodeHandler.ARCMsg(eARCCommandID.Cmd_AllDone);
                            context.SendARCMsgToARCWindow(msg, true);
                            break;
                        }
                    }
                case MsgNodeHandler.eARCCommandID.Cmd_Start:
                case MsgNodeHandler.eARCCommandID.Cmd_NotOkGoToNextJob:
                case MsgNodeHandler.eARCCommandID.Cmd_ProcessNextJobs:
                    {
                        bool jobHasMoreRetries = false;
                        // Allows exactly one later disconnect notice to run the selection code.
                        wantsToWork = true;
                        if (msg.CommandID == MsgNodeHandler.eARCCommandID.Cmd_Start)
                        {
                            // A new run takes its start time from the message and clears the
                            // FileCreated flags of UC_FW_Management and UC_GPRS.
                            context.startTime = msg.jobStartTime;
                            {
                                UC_FW_Management.FileCreated = false;
                                UC_GPRS.FileCreated = false;
                            }
                        }
                        else if (msg.CommandID == MsgNodeHandler.eARCCommandID.Cmd_NotOkGoToNextJob)
                        {
                            // An unfinished action with action retries left counts one more
                            // connect attempt. Otherwise an unfinished job with connect retries
                            // left is reset and counted.
                            if (context.currentJob != null)
                            {
                                Job xJob = (Job)context.currentJob;

                                if (xJob.current_action != null && xJob.current_action.Status != Job.eStatus.Finished)
                                {
                                    if (xJob.current_action.maxRetries > 0 && xJob.current_action.maxRetries > xJob.current_action.currentRetries)
                                    {
                                        xJob.currentConnectRetries++;
                                        xJob.allConnectRetries++;
                                        jobHasMoreRetries = true;
                                    }
                                }
                                else
                                {
                                    if (xJob.Status != Job.eStatus.Finished && xJob.maxConnectRetries > xJob.currentConnectRetries)
                                    {
                                        xJob.resetStatus(false);
                                        xJob.currentConnectRetries++;
                                        xJob.allConnectRetries++;

                                        jobHasMoreRetries = true;
                                    }
                                }
                            }
                        }
                        else if (msg.CommandID == MsgNodeHandler.eARCCommandID.Cmd_ProcessNextJobs)
                        {
                            // Same counting as for Cmd_NotOkGoToNextJob.
                            if (context.currentJob != null)
                            {
                                Job xJob = (Job)context.currentJob;

                                if (xJob.current_action != null && xJob.current_action.Status != Job.eStatus.Finished)
                                {
                                    if (xJob.current_action.maxRetries > 0 && xJob.current_action.maxRetries > xJob.current_action.currentRetries)
                                    {
                                        xJob.currentConnectRetries++;
                                        xJob.allConnectRetries++;
                                        jobHasMoreRetries = true;
                                    }
                                }
                                else
                                {
                                    if (xJob.Status != Job.eStatus.Finished && xJob.maxConnectRetries > xJob.currentConnectRetries)
                                    {
                                        xJob.resetStatus(false);
                                        xJob.currentConnectRetries++;
                                        xJob.allConnectRetries++;

                                        jobHasMoreRetries = true;
                                    }
                                }
                            }
                        }

                        // Every command in this group ends by asking the OW side to disconnect;
                        // the resulting not-connected notice drives the selection above.
                        context.watchdog.EnableWatchdog(15000);
                        MsgNodeHandler.ARCMsg msg2 = new MsgNodeHandler.ARCMsg(eARCCommandID.OWCmd_Disconnect);
                        context.SendARCMsgToOW(msg2);





                        break;
                    }
                // Pings are accepted without any change.
                case MsgNodeHandler.eARCCommandID.Cmd_Ping:
                    break;

                default:
                    // Commands not listed here are reported as unhandled.
                    retval = false;
                    break;
            }

            return retval;
        }
    }
}
