/*
 * Loads job definitions from a source directory into the upper grid, hands them to an
 * AutoRemoteController through an ARCMsgController message node named "ARCCtrl", and starts them
 * either at once or when the date picker's time is reached. The controller reports back through a
 * static callback; delRefOnCtrlToGUI_Invoker moves each message onto the UI thread, where
 * OnCtrlToGUI_MsgDispatcher refreshes the job grid, the action grid, the next-start display and
 * the watchdog bar, then signals the message's eventHandle. The watchdog bar is driven by a
 * System.Timers.Timer whose counters the controller resets or stops through messages, guarded by
 * TimerLockObj. A run needs a successful import first, because jobsImported gates both start
 * paths. While the window is open, configuration reading and saving are suppressed;
 * connection-lost notification is switched off for a run and restored when all jobs finish or the
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using System.Timers;

using CommonData;

using MUCcontrol.Remoting.MsgNodeHandler;
using MUCcontrol.Remoting.FileHandler;
using static CommonData.Languages;




namespace MUCcontrol.Remoting
{
    public partial class ARCWindow : Form
    {
        /// <summary>
        /// Registry subkey under the current user that holds the two directory paths below; the
        /// constructor reads them and the path handlers write them back.
        /// </summary>
        public const string SUBKEY_PATH = "SOFTWARE\\DNT\\MUCset";
        public const string REGKEY_ARC_DESTINATION_DIR_PATH = "ARC_DESTINATION_DIR_PATH";
        public const string REGKEY_ARC_SOURCE_DIR_PATH = "ARC_SOURCE_DIR_PATH";
        /// <summary>
        /// Interval in milliseconds handed to ClockTimer_Start by the constructor.
        /// </summary>
        private const int ClockTimerCount = 1000;

        /// <summary>
        /// Sender address stamped into the SourceAddr of every ARCMsg this window posts.
        /// </summary>
        private string Address = "ARCWindow";

        /// <summary>
        /// When true, watchdog lock entry and release and exceptions caught in the controller
        /// callback are written to the console.
        /// </summary>
        private static bool DEBUG = false;

        /// <summary>
        /// destFilePath and sourceFilePath mirror the two text boxes; every TextChanged writes them
        /// to the registry and to ARCCommonData.
        /// </summary>
        string destFilePath;
        string sourceFilePath;
        /// <summary>
        /// Counter for the "Nr." column, reset to 0 on each import and incremented before use, so
        /// the first imported job shows 1.
        /// </summary>
        int runningNumber;
        /// <summary>
        /// Background given to a path text box whose non-empty text names no existing directory.
        /// </summary>
        Color ErrorColor = Color.Orange;

        /// <summary>
        /// Start time sent with Cmd_Start; start() reads .Value, so each caller sets it first: the
        /// Start button to the current time, the timed path to the picker value.
        /// </summary>
        private DateTime? startTime = null;
        /// <summary>
        /// Shared with arcController through its constructor; import clears and refills this same
        /// instance rather than replacing it, so the controller keeps seeing the current jobs.
        /// </summary>
        Dictionary<string, Job> jobs = new Dictionary<string, Job>();
        
        /// <summary>
        /// CommonResources.NotifyByConnectionLost as it was at construction;
        /// restoreDefaultToolStates writes it back after start() has switched it off.
        /// </summary>
        private bool defaultNotifyByConnectionLost;
        /// <summary>
        /// Becomes true only after an import that passed checkFiles and produced at least one job;
        /// both start paths do nothing while it is false.
        /// </summary>
        bool jobsImported;

        /// <summary>
        /// Arms the timed start; the setter also shows or hides the global timer icon, so the icon
        /// always matches the flag. timerClock_Tick starts the run when this is set and the picker
        /// time has passed, then clears it.
        /// </summary>
        public bool timerStartInitialized
        {
            get
            {
                return this._timerStartInitialized;
            }
            set
            {
                this._timerStartInitialized = value;
                if (this._timerStartInitialized)
                {
                    pictureBoxGlobalTimerOn.Visible = true;
                }
                else
                {
                    pictureBoxGlobalTimerOn.Visible = false;
                }
            }
        }

        private bool _timerStartInitialized = false;

        /// <summary>
        /// Routes messages between this window and arcController, which is registered as node
        /// "ARCCtrl", the target of every PostMsg here.
        /// </summary>
        private MsgNodeHandler.ARCMsgController msgCtrl;
        private AutoRemoteController arcController;

        /// <summary>
        /// Watchdog timer; its Elapsed runs on a thread-pool thread, which is why the handler
        /// marshals UI work through Invoke.
        /// </summary>
        System.Timers.Timer progressBarTimeoutTimer = new System.Timers.Timer();

        /// <summary>
        /// Serialises enabling, disabling and resetting of the watchdog timer together with its
        /// counters.
        /// </summary>
        private object TimerLockObj = new object();

        /// <summary>
        /// Stores the start count and maximum, applies the tick interval and switches the timer on
        /// if it is off; unlike the reset variant it leaves the bar's current position alone.
        /// Exceptions are swallowed.
        /// </summary>
        private void enableProgressBarTimeoutTimer(int progressBarTimeoutTimerValue, int progressBarTimeoutTimerValueMax)
        {
            if (DEBUG) Console.WriteLine("TimerLockObj Enter");
            
            lock (TimerLockObj)
            {
                try
                {
                    this.progressBarTimeoutTimerValue = progressBarTimeoutTimerValue;
                    this.progressBarTimeoutTimerValueMax = progressBarTimeoutTimerValueMax;
                    progressBarTimeoutTimer.Interval = progressTimeoutTimerIntervalValue;

                    if (!progressBarTimeoutTimer.Enabled)
                        progressBarTimeoutTimer.Enabled = true;
                }
                catch { }
            }

            if (DEBUG) Console.WriteLine("TimerLockObj Release");

        }

        /// <summary>
        /// Stops the watchdog and empties its bar; any exception is swallowed.
        /// </summary>
        private void disableProgressBarTimeoutTimer()
        {
            if (DEBUG) Console.WriteLine("TimerLockObj Enter");
            
            lock (TimerLockObj)
            {
                try
                {
                    progressBarTimeoutTimer.Enabled = false;

                    progressBarReset(progressBarTimeout);
                    // Must follow progressBarReset, which writes ": max" into the label; ":" alone
                    // shows that no countdown is running.
                    labelRemainTime.Text = ":";

                }
                catch { }
            }

            if (DEBUG) Console.WriteLine("TimerLockObj Release");


        }

        /// <summary>
        /// Called for Cmd_ResetProgressBarTimeout. Switching the timer off before switching it on
        /// again restarts the interval, so the first tick comes a full interval after the reset;
        /// the bar is then zeroed and the label shows the maximum. Example: reset(0, 30) with a
        /// 1000 ms interval shows ": 30" and counts one step per second.
        /// </summary>
        private void resetProgressBarTimeoutTimer(int progressBarTimeoutTimerValue, int progressBarTimeoutTimerValueMax)
        {
            if (DEBUG) Console.WriteLine("TimerLockObj Enter");
            
            lock (TimerLockObj)
            {
                try
                {
                    this.progressBarTimeoutTimerValue = progressBarTimeoutTimerValue;
                    this.progressBarTimeoutTimerValueMax = progressBarTimeoutTimerValueMax;

                    progressBarTimeoutTimer.Enabled = false;
                    progressBarTimeoutTimer.Interval = progressTimeoutTimerIntervalValue;

                    // The timer was just switched off, so this condition always holds and the
                    // timer is always re-enabled.
                    if (!progressBarTimeoutTimer.Enabled)
                        progressBarTimeoutTimer.Enabled = true;

                    progressBarReset(progressBarTimeout);
                }
                catch
                {
                }
            }

            if (DEBUG) Console.WriteLine("TimerLockObj Release");
        }

        /// <summary>
        /// Watchdog tick period in milliseconds; each tick advances the count by one.
        /// </summary>
        int progressTimeoutTimerIntervalValue = 1000;
        /// <summary>
        /// Current count and limit; ticks stop advancing the count once it reaches the limit.
        /// </summary>
        int progressBarTimeoutTimerValue = 1;
        int progressBarTimeoutTimerValueMax = 100;

        /// <summary>
        /// Advances the count only while it is below the maximum and only when called off the UI
        /// thread, then hands a snapshot of the numbers to the UI thread so the update uses this
        /// tick's values. Example: count 9, maximum 10 becomes 10 with 0 remaining; later ticks
        /// change nothing until a reset lowers the count.
        /// </summary>
        private void ProgressBarTimeoutTimerHandler(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (progressBarTimeoutTimerValue < progressBarTimeoutTimerValueMax)
                {
                    if (this.InvokeRequired)
                    {
                        delRefProgressCtrlToInvoker_helperDel obj = new delRefProgressCtrlToInvoker_helperDel(progressBarIncrement_helper);

                        delRefProgressCtrlToInvokerResponseObj rObj = new delRefProgressCtrlToInvokerResponseObj();
                        rObj.progressBarTimeout = progressBarTimeout;
                        ++progressBarTimeoutTimerValue; rObj.progressBarTimeoutTimerValue = progressBarTimeoutTimerValue;
                        rObj.progressBarTimeoutTimerValueMax = progressBarTimeoutTimerValueMax;
                        rObj.progressBarTimeoutRemainTimeValue = progressBarTimeoutTimerValueMax - progressBarTimeoutTimerValue;

                        // Invoke blocks this timer thread until the UI update has run; exceptions
                        // thrown once the form's handle is gone are swallowed by the catch.
                        this.Invoke(obj, rObj);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread with the snapshot from the timer handler: writes the remaining
        /// count into the label and moves the bar.
        /// </summary>
        private void progressBarIncrement_helper(object obj)
        {
            delRefProgressCtrlToInvokerResponseObj o = (delRefProgressCtrlToInvokerResponseObj)obj;
            
            labelRemainTime.Text = ": " + o.progressBarTimeoutRemainTimeValue.ToString();
            progressBarIncrement(o.progressBarTimeout, ++o.progressBarTimeoutTimerValue, o.progressBarTimeoutTimerValueMax);
        }

        /// <summary>
        /// Carries the bar reference and the tick's numbers across the Invoke boundary.
        /// </summary>
        internal class delRefProgressCtrlToInvokerResponseObj
        {
            public ProgressBar progressBarTimeout = null;
            public int progressBarTimeoutTimerValue;
            public int progressBarTimeoutTimerValueMax;
            public int progressBarTimeoutRemainTimeValue;
        };

        private delegate void delRefProgressCtrlToInvoker_helperDel(object state);

        /// <summary>
        /// Maps increment / incrementBase onto the bar's Maximum; float parameters keep the
        /// division from truncating. Example: 25 of 100 on a bar with Maximum 100 gives 25. When
        /// the new position is below the current one, the bar is shown full for 100 ms on the UI
        /// thread and then emptied before the new position is set.
        /// </summary>
        private void progressBarIncrement(ProgressBar progBar, float increment, float incrementBase)
        {
            try
            {
                int cur = progBar.Value;
                int next = (int)((increment / incrementBase) * progBar.Maximum);
                if (cur > next)
                {
                    // The literal 100 matches the bar's default Maximum, which the designer leaves
                    // unchanged for the watchdog bar.
                    progBar.Value = 100;
                    Thread.Sleep(100);
                    progBar.Value = 0;
                }

                // Positions above the bar's Maximum are clamped to full.
                if (next > progBar.Maximum)
                {
                    progBar.Value = 100;
                }
                else
                {
                    progBar.Value = next;
                }


            }
            catch
            { 
            }
        }

        /// <summary>
        /// Zeroes any bar; for the watchdog bar the label also shows the full maximum as remaining
        /// count.
        /// </summary>
        private void progressBarReset(ProgressBar progBar)
        {
            if (progBar == progressBarTimeout)
            {
                labelRemainTime.Text = ": " + progressBarTimeoutTimerValueMax;
            }
         
            progBar.Value = 0;
        }


        


        System.Timers.Timer ClockTimer;
        /// <summary>
        /// Switching the timer off before changing Interval and switching it on again restarts the
        /// countdown from the new interval.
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

        private void ClockTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                MethodInvoker invoker = delegate
                {

                };
            }
            catch
            {
            }
        }


        /// <summary>
        /// prevJob and currJob hold the last two distinct jobs reported by the controller; they
        /// change only when a different job arrives.
        /// </summary>
        private Job prevJob = null;
        private Job currJob = null;
        /// <summary>
        /// Job whose actions fill the lower grid; insertDataGridViewActions rebuilds that grid only
        /// when a different job comes in, so setting this to null forces a rebuild.
        /// </summary>
        private Job currentJob = null;
       
        /// <summary>
        /// Controls are created before the stored paths are written into the text boxes, and the
        /// controller callback is subscribed before the controller is started, so no early message
        /// is dropped.
        /// </summary>
        public ARCWindow()
        {
            InitializeComponent();
            // Placeholders until the first countdown or job selection replaces them.
            this.labelRemainTime.Text = ":";
            this.labelCurrentJobServerId.Text = ":";

            this.destFilePath = CommonResources.GetCURegistryKey(
                    SUBKEY_PATH,
                    REGKEY_ARC_DESTINATION_DIR_PATH);

            this.sourceFilePath = CommonResources.GetCURegistryKey(
                    SUBKEY_PATH,
                    REGKEY_ARC_SOURCE_DIR_PATH);

            this.defaultNotifyByConnectionLost = CommonResources.NotifyByConnectionLost;

            // Setting Text raises textBoxDestDir_TextChanged, which writes the path back to the
            // registry, publishes it to ARCCommonData and colours the box; moving the caret to the
            // end keeps the tail of a long path visible.
            this.textBoxDestDir.Text = destFilePath;
            this.textBoxDestDir.SelectionStart = this.textBoxDestDir.TextLength;
            this.textBoxDestDir.ScrollToCaret();

            this.textBoxSourceDir.Text = sourceFilePath;
            this.textBoxSourceDir.SelectionStart = this.textBoxSourceDir.TextLength;
            this.textBoxSourceDir.ScrollToCaret();

            // The handler is attached to a static event, so it stays attached beyond this instance
            // until it is removed when the window closes.
            AutoRemoteController.onCtrlToGUIDelegate += new AutoRemoteController.OnCtrlToGUIDelegate(delRefOnCtrlToGUI_Invoker);

            // The controller receives the shared jobs dictionary and is registered under the node
            // name that PostMsg targets.
            msgCtrl = new MsgNodeHandler.ARCMsgController();
            arcController = new AutoRemoteController("ARCCtrl", msgCtrl, jobs);
            msgCtrl.RegisterMsgNode(arcController);
            arcController.Start();


            // Configuration reading and saving stay suppressed for as long as this window is open.
            // Closing the window lifts the suppression again.
            CommonData.Configuration.DoNotSaveConfig = true;
            CommonData.Configuration.DoNotReadConfig = true;

            ClockTimer = new System.Timers.Timer();
            ClockTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.ClockTimer_Elapsed);
            ClockTimer_Start(ClockTimerCount);

            // Wired once here; the watchdog only runs after a reset or enable call.
            progressBarTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.ProgressBarTimeoutTimerHandler);

            // This handler undoes the global changes made by the constructor and by start().
            this.FormClosed += new FormClosedEventHandler(this.ARCWindow_FormClosed);

            // The designer sets a marquee style; switching to a static empty bar here means
            // nothing animates before a run starts.
            disableProgressBarWorking();
        }

        /// <summary>
        /// Repeats the global resets of ARCWindow_FormClosed. Removing a freshly created delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        ~ARCWindow()
        {
            CommonData.Configuration.DoNotSaveConfig = false;
            CommonData.Configuration.DoNotReadConfig = false;

            AutoRemoteController.onCtrlToGUIDelegate -= new AutoRemoteController.OnCtrlToGUIDelegate(this.delRefOnCtrlToGUI_Invoker);
            ClockTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.ClockTimer_Elapsed);
            restoreDefaultToolStates();
        }

        /// <summary>
        /// Lifts the configuration suppression, unsubscribes from the static controller callback so
        /// it no longer reaches this window, stops both timers and restores the connection-lost
        /// notification flag.
        /// </summary>
        private void ARCWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            CommonData.Configuration.DoNotSaveConfig = false;
            CommonData.Configuration.DoNotReadConfig = false;

            AutoRemoteController.onCtrlToGUIDelegate -= new AutoRemoteController.OnCtrlToGUIDelegate(this.delRefOnCtrlToGUI_Invoker);
            ClockTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.ClockTimer_Elapsed);
            ClockTimer_Stop();
            progressBarTimeoutTimer.Enabled = false;
            restoreDefaultToolStates();
        }

        /// <summary>
        /// Bundles the controller's context and message so both pass through a single Invoke
        /// argument.
        /// </summary>
        internal class delRefOnCtrlToGUI_ResponseObj
        {
            public ARCCtrlStateContext context;
            public ARCMsg msg;
        }

        private delegate void delRefOnCtrlToGUI_InvokeRequired(object state);

        /// <summary>
        /// Called from the controller's thread. Calls made off the UI thread are dispatched through
        /// Invoke, which holds the caller until the dispatcher has returned.
        /// </summary>
        private void delRefOnCtrlToGUI_Invoker(ARCCtrlStateContext context, ARCMsg msg)
        {
            try
            {
                delRefOnCtrlToGUI_ResponseObj obj = new delRefOnCtrlToGUI_ResponseObj();
                obj.context = context;
                obj.msg = msg;

                // Three cases: off the UI thread the message is dispatched through a blocking
                // Invoke; on the UI thread with a handle it is dispatched directly; without a
                // handle it is not shown, but its eventHandle is still signalled so a controller
                // waiting on it is released.
                if (this.InvokeRequired)
                {
                    delRefOnCtrlToGUI_InvokeRequired del = new delRefOnCtrlToGUI_InvokeRequired(this.OnCtrlToGUI_MsgDispatcher);
                    this.Invoke(del, obj);
                }
                else if (this.IsHandleCreated)
                {
                    this.OnCtrlToGUI_MsgDispatcher(obj);
                }
                else if (msg != null && msg.eventHandle != null)
                {
                    msg.eventHandle.Set();
                }
            }
            catch (Exception ex)
            {
                // Invoke can throw, for example when the handle is being destroyed; the handle is
                // signalled here too so the waiting side is not left blocked.
                if (DEBUG) Console.WriteLine(ex.ToString());
                try
                {
                    if (msg != null && msg.eventHandle != null)
                        msg.eventHandle.Set();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Acts on the message's command ID and, in a separate try, always signals the eventHandle
        /// afterwards, so a waiting controller is released even when handling threw.
        /// </summary>
        private void OnCtrlToGUI_MsgDispatcher(object obj)
        {
            delRefOnCtrlToGUI_ResponseObj o = (delRefOnCtrlToGUI_ResponseObj)obj;
            ARCMsg msg = o.msg;

            try
            {
                switch (msg.CommandID)
                {
                    // A status change may concern a Job, one of its actions or one of its start
                    // time points; the latter two are resolved to their parent job, whose row is
                    // refreshed before the action grid.
                    case eARCCommandID.Cmd_StatusChanged:

                        if (msg.obj != null && msg.obj is Job)
                        {
                            Job job = (Job)msg.obj;

                            updateDataGridViewJobs(job);
                            // A null action means: rebuild the action grid if this job is not the
                            // one shown, otherwise refresh the job's current action.
                            insertDataGridViewActions(job, null);
                        }
                        else if (msg.obj != null && msg.obj is Job.Action)
                        {
                            Job.Action action = (Job.Action)msg.obj;
                            Job job = action.parentJob;

                            updateDataGridViewJobs(job);
                            insertDataGridViewActions(job, action);
                        }
                        else if (msg.obj != null && msg.obj is Job.TimePoint)
                        {
                            Job.TimePoint timePoint = (Job.TimePoint)msg.obj;
                            Job job = timePoint.parentJob;

                            updateDataGridViewJobs(job);
                            insertDataGridViewActions(job, null);

                        }
                        break;

                    // A time point fills the next-start fields and shows the timer icon; any other
                    // object, including null, clears them.
                    case eARCCommandID.Cmd_NextJobStartTimer:

                        if (msg.obj != null && msg.obj is Job.TimePoint)
                        {
                            Job.TimePoint timePoint = (Job.TimePoint)msg.obj;

                            // The quoted parts of the pattern are literal text around the day,
                            // date and time fields.
                            this.textBoxNextJobStarttime.Text = timePoint.startTime.ToString(" ddd'  'dd'- 'MMM' -'yyyy' / 'HH:mm:ss");

                            if (timePoint.parentJob != null)
                            {
                                this.textBoxNextJob.Text = " " + timePoint.parentJob.id + " / " + timePoint.parentJob.serverId;
                            }

                            this.pictureBoxTimerOn.Visible = true;
                        }
                        else
                        {
                            this.textBoxNextJobStarttime.Text = "";
                            this.textBoxNextJob.Text = "";
                            this.pictureBoxTimerOn.Visible = false;
                        }

                        break;

                    // iData1 is the count the watchdog restarts from, iData2 its maximum.
                    case eARCCommandID.Cmd_ResetProgressBarTimeout:
                        resetProgressBarTimeoutTimer(msg.iData1, msg.iData2);
                        break;

                    case eARCCommandID.Cmd_DisableProgressBarTimeout:
                        disableProgressBarTimeoutTimer();
                        break;

                    // End of the run: stops the watchdog and the marquee, restores the
                    // notification flag and clears the scripting flag that start() set.
                    case eARCCommandID.Cmd_AllDone:
                        disableProgressBarTimeoutTimer();
                        disableProgressBarWorking();
                        restoreDefaultToolStates();
                        CommonResources.ISCurrentlyARC_Scripting = false;
                        break;

                    case eARCCommandID.Cmd_Ping:
                        break;

                }
            }
            catch
            {
            }

            try
            {
                if (msg.eventHandle != null)
                    msg.eventHandle.Set();
            }
            catch
            {
            }

        }

       

        /// <summary>
        /// Puts back the connection-lost notification setting captured in the constructor.
        /// </summary>
        private void restoreDefaultToolStates()
        {
            CommonResources.NotifyByConnectionLost = this.defaultNotifyByConnectionLost;
        }

        private void enableProgressBarWorking()
        {
            // Lower values animate faster; the default is 100 and 0 stops the animation.
            this.progressBarWorking.MarqueeAnimationSpeed = 50; // defaults to 100. Set to 0 to stop animation.
            this.progressBarWorking.Style = ProgressBarStyle.Marquee; 
        }

        private void disableProgressBarWorking()
        {
            // Blocks style with value 0 shows an empty, static bar.
            this.progressBarWorking.Value = 0;
            this.progressBarWorking.Style = ProgressBarStyle.Blocks; 
        }

        /// <summary>
        /// A null or empty choice leaves the path unchanged; otherwise it is stored in the
        /// registry, and setting the text box raises TextChanged, which writes the same key again
        /// and publishes the path.
        /// </summary>
        private void buttonSelectSourceDir_Click(object sender, EventArgs e)
        {
            try
            {
                string destPath = CommonResources.chooseFolder(REGKEY_ARC_SOURCE_DIR_PATH, SUBKEY_PATH,
                                                               DirectoryType.IMPORTANT_DIRECTORY);
                if (destPath != null && destPath.Length > 0)
                {
                    this.sourceFilePath = destPath;
                    CommonResources.creatCURegKey(
                        SUBKEY_PATH,
                        REGKEY_ARC_SOURCE_DIR_PATH,
                        this.sourceFilePath);

                    this.textBoxSourceDir.Text = sourceFilePath;
                    this.textBoxSourceDir.SelectionStart = this.textBoxSourceDir.TextLength;
                    this.textBoxSourceDir.ScrollToCaret();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow as the source button, storing the choice as the destination path.
        /// </summary>
        private void buttonSelectDestDir_Click(object sender, EventArgs e)
        {
            try
            {
                string destPath = CommonResources.chooseFolder(REGKEY_ARC_SOURCE_DIR_PATH, SUBKEY_PATH,
                                                               DirectoryType.IMPORTANT_DIRECTORY);

                if (destPath != null && destPath.Length > 0)
                {
                    this.destFilePath = destPath;
                    CommonResources.creatCURegKey(
                        SUBKEY_PATH,
                        REGKEY_ARC_DESTINATION_DIR_PATH,
                        this.destFilePath);

                    textBoxDestDir.Text = destFilePath;
                    this.textBoxDestDir.SelectionStart = this.textBoxDestDir.TextLength;
                    this.textBoxDestDir.ScrollToCaret();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing until an import has succeeded. Marks scripting as active, optionally
        /// scrolls to the first job, disables connection-lost notification for the run and posts
        /// Cmd_Start with startTime to "ARCCtrl"; both callers set startTime beforehand because
        /// .Value is read here.
        /// </summary>
        private void start()
        {
            if (this.jobsImported)
            {
                CommonResources.ISCurrentlyARC_Scripting = true;

                // scroll to begin
                if (checkBoxAutoScroll.Checked)
                {
                    dataGridViewJobs.FirstDisplayedScrollingRowIndex = 0;
                }

                CommonResources.NotifyByConnectionLost = false;
                ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_Start);
                msg.SourceAddr = Address;
                msg.jobStartTime = this.startTime.Value;
                msgCtrl.PostMsg(msg, "ARCCtrl");

                enableProgressBarWorking();
            }
        }

        /// <summary>
        /// Clears the shared list of created file names, disarms any pending timed start so it
        /// cannot fire a second run, and starts now.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            ARCCtrlStateContext.CreatedFilenames.Clear();
            this.timerStartInitialized = false;
            this.startTime = DateTime.Now;
            start();
        }

        /// <summary>
        /// Public entry point; it always tracks the previous and current job.
        /// </summary>
        public void updateDataGridViewJobs(Job job)
        {
            updateDataGridViewJobs(job, true);
        }

        /// <summary>
        /// Does nothing for a null job or one whose gridIndex is negative, having no row yet. The
        /// cell numbers follow the designer's column order: 3 status, 4 current action, 5 finished
        /// actions, 7 connection retries, 9 start times, 10 start time, 11 duration.
        /// </summary>
        private void updateDataGridViewJobs(Job job, bool setJobChain)
        {
            try
            {

                if (job != null && job.gridIndex >= 0)
                {
                    if (setJobChain && this.currJob != job)
                    {
                        prevJob = this.currJob;
                        this.currJob = job;
                    }

                    DataGridViewRowCollection rows = dataGridViewJobs.Rows;
                    DataGridViewRow row = rows[job.gridIndex];

                    // scroll to row
                    if (checkBoxAutoScroll.Checked)
                    {
                        // Keeps five rows above the job visible; example: gridIndex 8 puts row 3
                        // at the top, while rows 0 to 5 cause no scrolling.
                        if (job.gridIndex > 5)
                        {
                            dataGridViewJobs.FirstDisplayedScrollingRowIndex = job.gridIndex - 5;
                        }
                    }

                    if (this.checkBoxAutoFocus.Checked)
                    {
                        bool change = true;

                        // Reselecting only when another row is selected avoids raising
                        // SelectionChanged on every status update, whose handler rebuilds the
                        // action grid.
                        if (dataGridViewJobs.SelectedRows.Count > 0)
                        {
                            DataGridViewRow selectedRow = dataGridViewJobs.SelectedRows[0];
                            if (row == selectedRow)
                                change = false;
                        }

                        if (change)
                        {
                            // focus selected row
                            dataGridViewJobs.ClearSelection();
                            row.Selected = true;
                        }
                    }

                    string status = ARCCommonData.StatusToPlaintext(job.Status);

                    row.Cells[3].Value = status;

                    Job.Action current_action = job.current_action;
                    if (current_action != null)
                    {
                        // occuredActions + 1 is the ordinal of the running action; example: action
                        // "A3" after two finished actions shows "A3 | Nr. 3".
                        row.Cells[4].Value = current_action.id + " | Nr. " + (job.occuredActions + 1);
                    }
                    else
                    {
                        row.Cells[4].Value = "";
                    }

                    // Finished against total actions, e.g. "2/5".
                    row.Cells[5].Value = "" + job.occuredActions + '/' + job.actions.Count;


                    try
                    {
                        String tooltip = "Actions: \n";
                        // Lists each action with its current status for the hover text of the
                        // action-count cell.
                        foreach (Job.Action action in job.actions.Values)
                        {
                            tooltip += action.id + ", Status=\"" + action.Status.ToString() + "\"" + '\n';

                        }

                        row.Cells[5].ToolTipText = tooltip;
                    }
                    catch { }


                    // Consecutive retries against the maximum; the tooltip adds the total of all
                    // retries made.
                    row.Cells[7].Value = job.currentConnectRetries + "/" + job.maxConnectRetries;

                    try
                    {
                        String tooltip = "Verb.-Wiederholungen: " + '\n';
                        tooltip += "maximal hintereinander: " + job.maxConnectRetries + '\n';
                        tooltip += "aktuell hintereinander: " + job.currentConnectRetries + '\n';
                        tooltip += "alle getätigte Wdh.: " + job.allConnectRetries + '\n';
                        row.Cells[7].ToolTipText = tooltip;
                    }
                    catch 
                    {
                    }


                    // Start times already handled against all start times of the job, e.g. "1/3".
                    row.Cells[9].Value = job.occuredStarttimes + "/" + job.starttimes.Count;

                    try
                    {
                        String tooltip = "Startzeitpunkten: " + '\n';
                        foreach (Job.TimePoint starttime in job.starttimes)
                        {
                            status = ARCCommonData.StatusToPlaintext(starttime.Status);

                            tooltip += starttime.startTime.ToString(" ddd'  'dd'- 'MMM' -'yyyy' / 'HH:mm:ss")
                                       + ", Status=\"" + status + "\"" + '\n';
                        }

                        row.Cells[9].ToolTipText = tooltip;
                    }
                    catch { }

                    // These replace the "- - - -" placeholders written at import.
                    row.Cells[10].Value = job.getStartTime();
                    row.Cells[11].Value = job.getDurationTime();

                }

            }
            catch
            { }
        }

        /// <summary>
        /// Three cases. A different job rebuilds the action grid and labels it with the job and
        /// server ID. The job already shown refreshes a single row: the given action or, if none is
        /// given, the job's current action. A null job empties the grid and forgets the shown job.
        /// currentJob is only set when the job has actions, so a job without any rebuilds the empty
        /// grid on every call.
        /// </summary>
        public void insertDataGridViewActions(Job job, Job.Action action)
        {
            try
            {
                if (job != null)
                {
                    if (currentJob != job)
                    {
                        this.labelCurrentJobServerId.Text = "(" + job.id + " / " + job.serverId + "):";

                        DataGridViewRowCollection rows = dataGridViewActions.Rows;
                        rows.Clear();

                        Dictionary<string, Job.Action> actions = job.actions;

                        if (actions != null && actions.Count > 0)
                        {
                            currentJob = job;

                            int i = 0;
                            foreach (Job.Action a in actions.Values)
                            {
                                // rows.Add returns the new row's index, stored so later updates
                                // reach the row directly; numbering here starts at 0, unlike the
                                // 1-based jobs grid.
                                a.gridIndex =
                                rows.Add(new object[] { (i++).ToString(),
                                                             a.id,
                                                             ARCCommonData.StatusToPlaintext(a.Status),
                                                             a.currentRetries + "/" + a.maxRetries       });
                            }
                        }

                        // Drops the default first-row selection of the freshly built grid.
                        dataGridViewActions.ClearSelection();
                    }
                    else
                    {
                        Job.Action cmp_action = action;

                        if (cmp_action == null)
                            cmp_action = job.current_action;

                        if (cmp_action != null)
                        {
                            if (cmp_action.gridIndex >= 0)
                            {
                                DataGridViewRowCollection rows = dataGridViewActions.Rows;
                                DataGridViewRow row = rows[cmp_action.gridIndex];

                                // focus selected row
                                dataGridViewActions.ClearSelection();
                                row.Selected = true;


                                // scroll to row
                                if (checkBoxAutoScroll.Checked)
                                {
                                    // Keeps two rows above the action visible; example: row 6 puts
                                    // row 4 at the top.
                                    if (cmp_action.gridIndex > 2)
                                    {
                                        dataGridViewActions.FirstDisplayedScrollingRowIndex = cmp_action.gridIndex - 2;
                                    }
                                }

                                // Cell 2 holds the action status, cell 3 the retries as
                                // current/maximum.
                                row.Cells[2].Value = ARCCommonData.StatusToPlaintext(cmp_action.Status);
                                row.Cells[3].Value = cmp_action.currentRetries + "/" + cmp_action.maxRetries;
                            }

                        }
                    }
                }
                else
                {
                    this.labelCurrentJobServerId.Text = "";

                    this.currentJob = null;
                    DataGridViewRowCollection rows = dataGridViewActions.Rows;
                    rows.Clear();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Resets the controller, stops the watchdog and the marquee, clears the next-start display
        /// and empties the grid before reading, so a failed or empty import leaves nothing
        /// startable. Jobs are rebuilt only when the directory exists and checkFiles reports
        /// success.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            arcController.Reset();

            this.disableProgressBarTimeoutTimer();
            this.disableProgressBarWorking();

            this.textBoxNextJobStarttime.Text = "";
            this.textBoxNextJob.Text = "";
            this.pictureBoxTimerOn.Visible = false;

            this.jobsImported = false;
            
            dataGridViewJobs.Rows.Clear();

            if (sourceFilePath != null)
            {
                DirectoryInfo srcDir = new DirectoryInfo(sourceFilePath);
                if (srcDir.Exists)
                {
                    FileImport fileImport = new FileImport();
                    CommonResult tres = fileImport.checkFiles(sourceFilePath);
                    if (tres != null && tres.success)
                    {
                        jobs.Clear();
                        fileImport.createJobs(sourceFilePath, jobs);

                        if (jobs.Count > 0)
                        {
                            runningNumber = 0;

                            foreach (Job job in jobs.Values)
                            {
                                // The row index becomes job.gridIndex, the link
                                // updateDataGridViewJobs uses later. The Com column shows
                                // "Default" for a job without communication parameters; duration
                                // and start time stay "- - - -" until the controller reports.
                                job.gridIndex =
                                dataGridViewJobs
                                .
                                Rows
                                .
                                Add(new object[] { (runningNumber = runningNumber + 1),
                                                           job.id,
                                                           job.serverId,
                                                           "",
                                                           "",
                                                           ""+job.occuredActions +'/'+job.actions.Count,
                                                           (job.ComPar == null)
                                                           ? "Default"
                                                           : job.ComPar.HEADER_ID,
                                                           job.currentConnectRetries + "/" + job.maxConnectRetries,
                                                           job.comment,
                                                           job.occuredStarttimes + "/" + job.starttimes.Count,
                                                           "- - - -",
                                                           "- - - -"
                                                         });


                                DataGridViewRowCollection rows = dataGridViewJobs.Rows;
                                DataGridViewRow row = rows[job.gridIndex];

                                try
                                {
                                    String tooltip = "Startzeitpunkten: " + '\n';
                                    foreach (Job.TimePoint starttime in job.starttimes)
                                    {
                                        // Start times that lie in the past at import are marked
                                        // IgnoredTimepast before the tooltip reads their status;
                                        // the list is attached to the comment cell.
                                        if (starttime.startTime <= DateTime.Now)
                                        {
                                            starttime.Status = Job.eStatus.IgnoredTimepast;  
                                        }

                                        string status = ARCCommonData.StatusToPlaintext(starttime.Status);


                                        tooltip += starttime.startTime.ToString(ARCCommonData.DateTimeFormat)
                                                 + ", Status=\"" + status + "\"" + '\n';
                                    }

                                    row.Cells[8].ToolTipText = tooltip;
                                }
                                catch
                                {
                                }


                                // The Server-ID cell gets a tooltip with login data plus the
                                // connection parameters for the "IPT", "MODEM" and "LAN" header
                                // IDs; other IDs get only the login part. A null ComPar throws on
                                // HEADER_ID, and the catch then leaves the cell without this
                                // tooltip.
                                try
                                {
                                    String tooltip = "Info: \n";
                                    tooltip += "Username: \"" + job.username + "\"" + '\n';
                                    tooltip += "Password: \"" + job.password + "\"" + '\n';

                                    switch (job.ComPar.HEADER_ID)
                                    {
                                        case "IPT":
                                            ComParIPT com_ipt = (ComParIPT)job.ComPar;

                                            tooltip += "\n";
                                            tooltip += "IPT-Parameter:\n\n";
                                            tooltip += "IP: \"" + ((com_ipt.ip != null) ? com_ipt.ip : "") + "\"" + '\n';
                                            tooltip += "Port: \"" + com_ipt.port + "\"" + '\n';
                                            tooltip += "Gatename: \"" + ((com_ipt.gatename != null) ? com_ipt.gatename : "") + "\"" + '\n';
                                            tooltip += "Callingid: \"" + ((com_ipt.callingid != null) ? com_ipt.callingid : "") + "\"" + '\n';
                                            tooltip += "Timeout: \"" + com_ipt.timeout + "\"" + '\n';
                                            break;

                                        case "MODEM":
                                            ComParModem com_modem = (ComParModem)job.ComPar;

                                            tooltip += "\n";
                                            tooltip += "Modem-Parameter:\n\n";
                                            tooltip += "Baudrate: \"" + com_modem.modem_baudrate + "\"" + '\n';
                                            tooltip += "Callnumber: \"" +
                                                        ((com_modem.modem_callnumber_prefix != null) ? com_modem.modem_callnumber_prefix : "") +
                                                        ((com_modem.modem_callnumber != null) ? com_modem.modem_callnumber : "") +
                                                        "\"" + '\n';

                                            tooltip += "Comport: \"" + com_modem.modem_comport + "\"" + '\n';
                                            tooltip += "Initstring: \"" + ((com_modem.modem_initstring != null) ? com_modem.modem_initstring : "") + "\"" + '\n';
                                            tooltip += "Databits: \"" + com_modem.modem_databits + "\"" + '\n';
                                            tooltip += "Parity: \"" + ((com_modem.modem_parity != null) ? com_modem.modem_parity : "") + "\"" + '\n';
                                            tooltip += "Stopbits: \"" + ((com_modem.modem_stopbits != null) ? com_modem.modem_stopbits : "") + "\"" + '\n';
                                            tooltip += "Flowcontrol: \"" + ((com_modem.modem_flowcontrol != null) ? com_modem.modem_flowcontrol : "") + "\"" + '\n';
                                            tooltip += "Timeout: \"" + com_modem.timeout + "\"" + '\n';
                                            break;

                                        case "LAN":
                                            ComParLAN com_lan = (ComParLAN)job.ComPar;

                                            tooltip += "\n";
                                            tooltip += "Lan-Parameter:\n\n";
                                            tooltip += "IP: \"" + ((com_lan.ip != null) ? com_lan.ip : "") + "\"" + '\n';
                                            tooltip += "Timeout: \"" + com_lan.timeout + "\"" + '\n';
                                            break;
                                    }

                                    row.Cells[2].ToolTipText = tooltip;
                                }
                                catch { }

                            }

                            // Set only after all rows exist; Cmd_FileImported is then posted to
                            // the controller.
                            this.jobsImported = true;
                            {
                                ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_FileImported);
                                msg.SourceAddr = Address;
                                msgCtrl.PostMsg(msg, "ARCCtrl");
                            }

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Each text change is written to the registry and to ARCCommonData at once. An existing
        /// directory or empty text restores the box's original colour; anything else colours it
        /// ErrorColor.
        /// </summary>
        private void textBoxSourceDir_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.sourceFilePath = ((TextBox)sender).Text;

                CommonResources.creatCURegKey(
                        SUBKEY_PATH,
                        REGKEY_ARC_SOURCE_DIR_PATH,
                        this.sourceFilePath);

                ARCCommonData.SourceFilePath = this.sourceFilePath;

                DirectoryInfo src = null;
                if (Directory.Exists(this.sourceFilePath))
                {
                    src = new DirectoryInfo(this.sourceFilePath);
                }

                // The original background is remembered in Tag on the first change only, so the
                // error colour never overwrites it.
                if (((TextBox)sender).Tag == null)
                    ((TextBox)sender).Tag = ((TextBox)sender).BackColor;

                if ((src != null && src.Exists) || this.sourceFilePath.Length == 0)
                {
                    if (((TextBox)sender).Tag is Color && (Color)(((TextBox)sender).Tag) != ((TextBox)sender).BackColor)
                        ((TextBox)sender).BackColor = (Color)((TextBox)sender).Tag;
                }
                else
                {
                    if (((TextBox)sender).Tag is Color && ((TextBox)sender).BackColor != ErrorColor)
                        ((TextBox)sender).BackColor = ErrorColor;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same handling as the source box, for the destination path and its registry key.
        /// </summary>
        private void textBoxDestDir_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.destFilePath = ((TextBox)sender).Text;

                CommonResources.creatCURegKey(
                        SUBKEY_PATH,
                        REGKEY_ARC_DESTINATION_DIR_PATH,
                        this.destFilePath);

                ARCCommonData.DestFilePath = this.destFilePath;

                DirectoryInfo dest = null;
                if (Directory.Exists(this.destFilePath))
                {
                    dest = new DirectoryInfo(this.destFilePath);
                }

                if (((TextBox)sender).Tag == null)
                    ((TextBox)sender).Tag = ((TextBox)sender).BackColor;

                if ((dest != null && dest.Exists) || this.destFilePath.Length == 0)
                {
                    if (((TextBox)sender).Tag is Color && (Color)(((TextBox)sender).Tag) != ((TextBox)sender).BackColor)
                        ((TextBox)sender).BackColor = (Color)((TextBox)sender).Tag;
                }
                else
                {
                    if (((TextBox)sender).Tag is Color && ((TextBox)sender).BackColor != ErrorColor)
                        ((TextBox)sender).BackColor = ErrorColor;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Without an import the click only disarms. Otherwise the flag must be set before the
        /// button is disabled, because buttonStartByTime_EnabledChanged enables the Stop button
        /// only while armed.
        /// </summary>
        private void buttonStartByTime_Click(object sender, EventArgs e)
        {
            if (this.jobsImported)
            {
                ARCCtrlStateContext.CreatedFilenames.Clear();
                this.timerStartInitialized = true;
                this.buttonStartByTime.Enabled = false;
            }
            else
            {
                this.timerStartInitialized = false;
            }

        }

        /// <summary>
        /// Disarms and disables Stop; Timer Start is offered again only if the picker time still
        /// lies ahead.
        /// </summary>
        private void buttonStartByTimeStop_Click(object sender, EventArgs e)
        {
            this.timerStartInitialized = false;

            if (DateTime.Now < this.dateTimePickerStartTime.Value)
            {
                this.buttonStartByTime.Enabled = true;
            }
            this.buttonStartByTimeStop.Enabled = false;

        }

        /// <summary>
        /// The Windows Forms timer ticks on the UI thread once per second, so Invoke runs the
        /// delegate directly. Once the picker time is reached, an armed timer starts the run with
        /// the picker value and is cleared, so it fires only once; example: picker 12:00:00 starts
        /// on the first tick at or after that time. After that time both timer buttons stay
        /// disabled.
        /// </summary>
        private void timerClock_Tick(object sender, EventArgs e)
        {
            try
            {
                MethodInvoker invoker = delegate
                {
                    this.textBoxCurrentTimeValue.Text = DateTime.Now.ToString(ARCCommonData.DateTimeFormat);

                    if (DateTime.Now >= this.dateTimePickerStartTime.Value)
                    {
                        if (this.timerStartInitialized)
                        {
                            this.startTime = this.dateTimePickerStartTime.Value;
                            start();
                            this.timerStartInitialized = false;

                        }

                        if (this.buttonStartByTime.Enabled)
                        {
                            this.buttonStartByTime.Enabled = false;
                        }

                        if (this.buttonStartByTimeStop.Enabled)
                        {
                            this.buttonStartByTimeStop.Enabled = false;
                        }
                    }
                };

                this.Invoke(invoker);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Timer Start is usable only for a time still ahead of the clock.
        /// </summary>
        private void dateTimePickerStartTime_ValueChanged(object sender, EventArgs e)
        {
            if (DateTime.Now < ((DateTimePicker)sender).Value)
            {
                this.buttonStartByTime.Enabled = true;
            }
            else
            {
                this.buttonStartByTime.Enabled = false;
            }
        }

        /// <summary>
        /// While armed, Stop is the inverse of Start, so only one of them is usable; when not
        /// armed, Stop is left as it is.
        /// </summary>
        private void buttonStartByTime_EnabledChanged(object sender, EventArgs e)
        {
            if (this.timerStartInitialized)
            {
                this.buttonStartByTimeStop.Enabled = !this.buttonStartByTime.Enabled;
            }
        }

        /// <summary>
        /// Compares the cells' string forms through CommonResources.CompareObjects and suppresses
        /// the grid's own comparison.
        /// </summary>
        private void dataGridViewDev_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Looks up the job by the Job-Id cell alone; without a match no tooltip is set, and any
        /// exception leaves it empty.
        /// </summary>
        private void dataGridViewDev_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {

            try
            {
                DataGridViewRow dgRow = dataGridViewJobs.Rows[e.RowIndex];

                string key = dgRow.Cells[1].Value.ToString(); // Job-Id

                Job rowJob;
                if (jobs.TryGetValue(key, out rowJob))
                {
                    String tooltip = "Actions: " + '\n';
                    foreach (Job.Action action in rowJob.actions.Values)
                    {
                        tooltip += action.id + '\n';

                    }
                    e.ToolTipText = tooltip; 
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// With exactly one row selected, the job is found under the key "jobId_serverId" and the
        /// action grid is forced to rebuild; no or several selected rows empty it.
        /// </summary>
        private void dataGridViewJobs_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewJobs.SelectedRows.Count == 1)
                {

                    DataGridViewRow dgRow = dataGridViewJobs.SelectedRows[0];

                    DataGridViewCell cellJobId = dgRow.Cells[1]; // Job-Id
                    DataGridViewCell cellServerId = dgRow.Cells[2]; // Server-Id

                    string key = cellJobId.Value.ToString() + "_" + cellServerId.Value.ToString();

                    Job job;

                    if (jobs != null && jobs.TryGetValue(key, out job))
                    {
                        this.currentJob = null; // force setting selected actions from grid
                        insertDataGridViewActions(job, null);
                    }
                }
                else
                {
                    insertDataGridViewActions(null, null);
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Passes the checkbox state on to the static FormMSCfg.ARCShowConnectPanel setting.
        /// </summary>
        private void checkBoxShowConnectPanel_CheckedChanged(object sender, EventArgs e)
        {
            FormMSCfg.ARCShowConnectPanel = checkBoxShowConnectPanel.Checked;
            
        }

        /// <summary>
        /// Makes CommonResources re-enable the grid's scroll bar whenever the grid's visibility
        /// changes.
        /// </summary>
        private void dataGridViewJobs_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }
    }
}
