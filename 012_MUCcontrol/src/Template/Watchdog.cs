/*
 * Runs a one-shot countdown that, when it expires, sets a public flag and sends a WatchdogTimeout
 * message to any subscriber of OnSendMsgToFSM. The constructor builds the timer with AutoReset off
 * and attaches the elapsed handler, and the enable, reset and disable methods start, restart or
 * stop the countdown. The interval lives in WatchdogTimerValue: overloads taking a value overwrite
 * it, and parameterless overloads reuse it. Because no SynchronizingObject is set, the handler
 * runs on a thread-pool thread rather than the caller's thread.
 */
using System;
using CommonData;
using System.Threading;
using System.Timers;

namespace MUCcontrol.Template
{
    public class Watchdog
    {
        #region Events
        public bool TimeoutOccured;
        #endregion Events

        #region MemberVariables
        #region BasicTypes
        private System.Timers.Timer WatchdogTimer;
        public CtrlStateContext context;
        /// <summary>
        /// Interval in milliseconds, as Timer.Interval expects; 60000 is one minute until an
        /// overload with a parameter replaces it.
        /// </summary>
        public int WatchdogTimerValue = 60000;
        #endregion BasicTypes

        #region ComplexTypes
        public delegate void OnSendMsgToFSMDelegate(Msg msg);
        public event OnSendMsgToFSMDelegate OnSendMsgToFSM;
        #endregion ComplexTypes
        #endregion MemberVariables

        #region Constructors
            public Watchdog(CtrlStateContext context)
            {
                this.context = context;
                WatchdogTimer = new System.Timers.Timer();
                // With AutoReset off, the timer fires once per start and must be started again
                // through an enable or reset call.
                WatchdogTimer.AutoReset = false;
                WatchdogTimer.Elapsed += OnWatchdogTimerHandler;
            }
        #endregion Constructors

        #region Destructor
            /// <summary>
        /// Class destructor
        /// </summary>
        ~Watchdog()
        {
            // Detach the timer handler
            WatchdogTimer.Elapsed -= OnWatchdogTimerHandler;
        }
            #endregion Destructor

        #region Methods
        /// <summary>
        /// This function enable the watchdog
        /// </summary>
        public void EnableWatchdog(int watchdogTimerValue)
        {
            // Turning the timer off first and on again after setting Interval restarts the count
            // from zero, so 5000 gives a timeout five seconds after this call.
            WatchdogTimer.Enabled = false;

            WatchdogTimerValue = watchdogTimerValue;
            WatchdogTimer.Interval = WatchdogTimerValue;

            WatchdogTimer.Enabled = true;
            Console.WriteLine("Watchdog -> enabled " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }
             public void EnableWatchdog()
        {
            WatchdogTimer.Interval = WatchdogTimerValue;
            // Unlike the other overload, this one does not stop a timer that is already running
            // before it changes Interval.
            if (!WatchdogTimer.Enabled)
            {
                WatchdogTimer.Enabled = true;
            }

            Console.WriteLine("Watchdog -> enabled " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }

        /// <summary>
        /// This function reset the watchdog to enable or the new value in param or the last assigned value
        /// </summary>
        public void ResetWatchdog(int watchdogTimerValue)
        {
            WatchdogTimer.Enabled = false;

            WatchdogTimerValue = watchdogTimerValue;
            WatchdogTimer.Interval = WatchdogTimerValue;

            WatchdogTimer.Enabled = true;

            Console.WriteLine("Watchdog -> reseted " + WatchdogTimer.Enabled + " " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }
        public void ResetWatchdog()
        {
            // The stored value is reused, so a timer first enabled with 5000 restarts here with
            // 5000.
            WatchdogTimer.Enabled = false;

            WatchdogTimer.Interval = WatchdogTimerValue;

            WatchdogTimer.Enabled = true;

            Console.WriteLine("Watchdog -> reseted " + WatchdogTimer.Enabled + " " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }

        /// <summary>
        /// This function disables the watchdog
        /// </summary>
        public void DisableWatchdog()
        {
            WatchdogTimer.Enabled = false;
            Console.WriteLine("Watchdog -> disabled " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }

        /// <summary>
        /// This function is called if timer times out
        /// </summary>
        public void OnWatchdogTimerHandler(object sender, ElapsedEventArgs e)
        {
            Console.WriteLine("WatchdogTimeout -> occured " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));

            // Nothing in this class sets the flag back to false.
            TimeoutOccured = true; //set flag for tick thread

            System.Timers.Timer TimerTemp = (System.Timers.Timer)sender;
            // Leaves Enabled reading false, so a later parameterless EnableWatchdog starts the
            // timer again.
            TimerTemp.Enabled = false; // stop and go (autoreset = false)
            // Without a subscriber, no message is sent, but the flag above is still set.
            if (OnSendMsgToFSM != null)
            {
                Msg m = new Msg(CommonData.eCommandID.WatchdogTimeout);
                OnSendMsgToFSM(m);
            }
        }
        #endregion Methods
    }
}
