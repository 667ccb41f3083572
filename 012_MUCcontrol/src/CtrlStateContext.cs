/*
 * Runs the template state machine: it holds the current CtrlState and forwards each message to
 * that state's Process, either at once through Process(msg), after a delay through the nested
 * timer-driven messenger, or from the watchdog callback. Switching CurrentState disables the
 * shared watchdog, remembers the old state and passes MUC_ref and the watchdog to the new one.
 * Messages tied to a device job owned by a different state are dropped, both when queued and when
 * delivered. Output files are created at most once per process through a static list of names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CommonData;
using System.Xml;
using SMLInteropt;
using System.Timers;
using MUCcontrol.Template;

namespace MUCcontrol
{
    public class CtrlStateContext
    {
        public DateTime? startTime = null;

        public AsynchDelayedMessenger asynchDelayedMessenger;

        public List<Device> IgnoredDevices = null;

        public List<CtrlState.eTemplateTags> TemplateTagList = null;

        /// <summary>
        /// Static, so it is shared by every context: a file named here is not deleted again by
        /// CreateFileIfNecessary until the process restarts.
        /// </summary>
        public static List<String> CreatedFilenames = new List<string>();

        private CtrlState currentState = null;
        /// <summary>
        /// The assigned value must not be null, since the setter writes into it; the new state gets
        /// MUC_ref and watchdog before any message reaches it.
        /// </summary>
        public CtrlState CurrentState
        {
            get
            {
                return currentState;
            }
            set
            {
                watchdog.DisableWatchdog();
                previousState = currentState;
                currentState = value;
                currentState.MUC_ref = MUC_ref;
                currentState.watchdog = watchdog;
                Console.WriteLine("Template-State: " + currentState.ID() + " (" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ")");
            }
        }

        private CtrlState previousState = null;
        public CtrlState PreviousState
        {
            get
            {
                return previousState;
            }
            set { }
        }

        public MUC_Device MUC_ref = null;

        public bool AddActionActivation = false;

        public bool Allowed_Activation = true;
        public bool Allowed_Rights = true;
        public bool Allowed_Mirror = true;
        public bool Allowed_Push = true;
        public bool Allowed_SwitchingPrg = true;

        public MUCcontrol.Template.Watchdog watchdog;

        /// <summary>
        /// Order matters: the watchdog must exist before CurrentState is assigned, because the
        /// setter calls DisableWatchdog, and MUC_ref must be set first so the setter hands it to
        /// the initial state.
        /// </summary>
        public CtrlStateContext(CtrlState currentState, MUC_Device MUC_ref)
        {
            watchdog = new Watchdog(this);
            watchdog.OnSendMsgToFSM += new Watchdog.OnSendMsgToFSMDelegate(OnRcvMsgFromWatchdog);

            this.MUC_ref = MUC_ref;
            IgnoredDevices = new List<Device>();
            asynchDelayedMessenger = new AsynchDelayedMessenger(this);
            CurrentState = currentState;
        }
        #region DTOR
        ~CtrlStateContext()
        {
            watchdog.OnSendMsgToFSM -= new Watchdog.OnSendMsgToFSMDelegate(OnRcvMsgFromWatchdog);
        }
        #endregion
        #region CALLBACKS
        /// <summary>
        /// Runs on the watchdog's thread and handles the message synchronously; the event is set
        /// even when Process throws, so the waiting thread is released in every case.
        /// </summary>
        private void OnRcvMsgFromWatchdog(Msg msg)
        {
            try
            {
                Process(msg);
            }
            catch
            {
            }

            try
            {
                //set set event to continue Watchdog thread
                if (msg.eventHandle != null)
                    msg.eventHandle.Set();
            }
            catch
            {
            }
        }
        #endregion
        #region Class AsynchDelayedEvent
        /// <summary>
        /// Delivers queued messages one at a time on the timer's thread pool thread. Each message's
        /// delay counts from when the previous one finished, not from when it was queued: adding A
        /// with 500 and B with 200 together delivers A after 500, then B 200 after A's processing
        /// returns.
        /// </summary>
        public class AsynchDelayedMessenger
        {
            private Timer timer;
            CtrlStateContext context;
            Queue msgQueue;
            int TimerValue = 1000;

            private object LockObjQueue = new object();
            private object LockObjTimer = new object();
            /// <summary>
            /// True from dequeue until the handler finishes; while set, the queue can be empty yet
            /// a timer restart is still coming from the handler.
            /// </summary>
            private bool isProcessing = false;

            #region CONSTRUCT
            public AsynchDelayedMessenger(CtrlStateContext context)
            {
                this.context = context;
                msgQueue = new Queue();
                timer = new System.Timers.Timer();
                timer.Elapsed += new ElapsedEventHandler(OnTimerHandler);
            }
            #endregion
            #region DESTRUCT
            ~AsynchDelayedMessenger()
            {
                timer.Elapsed -= new ElapsedEventHandler(OnTimerHandler);
            }
            #endregion
            #region PUBLIC INTERFACE
            public void AddMessage(Msg msg, int delay)
            {
                msg.SendDelay = delay;
                enqueueMessage(msg);
            }
            #endregion
            #region QUEUE (PRIVATE)
            private void enqueueMessage(Msg msg)
            {
                lock (LockObjQueue)
                {
                    msgQueue.Enqueue(msg);

                    //Since the queue can be empty without stopping the timer
                    //must queue be checked with more than 1 element.
                    if (msgQueue.Count == 1 && !isProcessing)
                    {
                        enableTimer(msg.SendDelay);
                    }
                }
            }
            private Msg dequeueMessage()
            {
                Msg msg = null;
                lock (LockObjQueue)
                {
                    if (msgQueue.Count > 0)
                    {
                        msg = (Msg)msgQueue.Dequeue();
                        isProcessing = true;
                    }
                }
                return msg;
            }
            private Msg peekMessage()
            {
                Msg msg = null;
                lock (LockObjQueue)
                {
                    if (msgQueue.Count > 0)
                    {
                        msg = (Msg)msgQueue.Peek();
                    }
                }
                return msg;
            }
            #endregion
            #region TIMER (PRIVATE)
            /// <summary>
            /// Where both locks are held, the queue lock is always taken before this timer lock.
            /// </summary>
            private void enableTimer(int timerValue)
            {
                lock (LockObjTimer)
                {
                    timer.Enabled = false;
                    TimerValue = timerValue;
                    timer.Interval = TimerValue;
                    timer.Enabled = true;
                }
            }
            private void disableTimer()
            {
                lock (LockObjTimer)
                {
                    timer.Enabled = false;
                }
            }
            private void resetTimer()
            {
                lock (LockObjTimer)
                {
                    timer.Enabled = false;
                    timer.Interval = TimerValue;
                    timer.Enabled = true;
                }
            }
            #endregion
            #region CALLBACKS
            /// <summary>
            /// Stopping the timer first matters because System.Timers.Timer repeats by default; the
            /// next message's delay is armed only after Process returns.
            /// </summary>
            private void OnTimerHandler(object sender, ElapsedEventArgs e)
            {
                Msg msg;

                try
                {
                    disableTimer();
                    if (context != null)
                    {
                        msg = dequeueMessage();
                        if (msg != null)
                        {
                            context.Process(msg);
                        }
                    }
                }
                catch
                {
                }

                lock (LockObjQueue)
                {
                    isProcessing = false;
                    msg = peekMessage();
                    if (msg != null)
                    {
                        // Timer intervals must be positive, so a zero or negative delay is raised
                        // to 10.
                        if (msg.SendDelay <= 0)
                            msg.SendDelay = 10;

                        enableTimer(msg.SendDelay);
                    }
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Rejects null and any message whose DeviceJob belongs to a state other than the current
        /// one, which drops replies meant for a state already left; jobs with no owner or of other
        /// types pass.
        /// </summary>
        private bool IsValidMsg(Msg msg)
        {
            if (msg == null)
            {
                return false;
            }

            if (msg.deviceJob != null)
            {
                if (msg.deviceJob is MUCcontrol_DeviceHandler.DeviceJob)
                {
                    MUCcontrol_DeviceHandler.DeviceJob djob = (MUCcontrol_DeviceHandler.DeviceJob)msg.deviceJob;
                    if ((djob.OwnerReference != null) && (djob.OwnerReference != currentState))
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        #region PUBLIC INTERFACE
        /// <summary>
        /// The check here drops stale messages before queueing; Process(msg) checks again on
        /// delivery, so a message queued for a state that is left before the delay ends is also
        /// dropped.
        /// </summary>
        public void Process(Msg msg, int delay)
        {
            if (IsValidMsg(msg) == false)
                return;

            if (asynchDelayedMessenger != null)
            {
                asynchDelayedMessenger.AddMessage(msg, delay);
            }
        }
        public void Process(Msg msg)
        {
            try
            {
                if (IsValidMsg(msg) == false)
                    return;

                // States are built with only the page control, so the context is attached here
                // before every call; the state's return value and any exception are discarded.
                currentState.context = this;
                bool isHandled = currentState.Process(msg);
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Returns false only when an exception is thrown. If CreateDirectory reports failure, it
        /// returns true with justCreated false and creates nothing. The first call for a name in
        /// this process deletes any existing file and leaves an empty one; later calls with the
        /// same name keep its content.
        /// </summary>
        public bool CreateFileIfNecessary(String dirPath, string filename, out String fullFilename, out bool justCreated)
        {
            bool retValue = true;
            justCreated = false;
            fullFilename = null;

            try
            {
                fullFilename = Path.Combine(dirPath, filename);

                if (CommonData.CommonResources.CreateDirectory(dirPath))
                {
                    if (CreatedFilenames.Contains(fullFilename) == false)
                    {
                        File.Delete(fullFilename);
                        StreamWriter SW = new StreamWriter(fullFilename, true); SW.Close();
                        justCreated = true;
                        CreatedFilenames.Add(fullFilename);
                    }
                }
            }
            catch
            {
                retValue = false;
            }

            return retValue;
        }
        #region SAVE (PRIVATE)
        private void SaveToFile(object source, String sourceFile)
        {
            try
            {
                if (File.Exists(sourceFile) == true)
                {
                    String theString = "";
                    XmlNode xmlNode;

                    if (source is XmlNode)
                    {
                        xmlNode = (XmlNode)source;
                        theString = SML.PrettyPrintXML(xmlNode, Encoding.Unicode);
                    }
                    if (source is String)
                    {
                        theString = (String)source;
                    }

                    StreamWriter SW = new StreamWriter(sourceFile, true, Encoding.Default);

                    SW.Write(theString);
                    SW.Close();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
