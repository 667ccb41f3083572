using System.Timers;

namespace TSC3
{
    /// <summary>
    /// A one-shot timer that raises OnTimeOut once, with the device and old node it was started
    /// with, unless Stop runs first.
    /// </summary>
    public class DevCutResponseTimer
    {
        /// <summary>
        /// The timer passes itself as TimerRef so a listener handling several timers can tell which
        /// one fired and stop or drop it.
        /// </summary>
        public delegate void OnTimeOutDelegate(string devicename, string OldNodename, DevCutResponseTimer TimerRef);

        /// <summary>
        /// TimeOutListeners would like to subscribe to the OnTimeOutEvent
        /// </summary>
        public event OnTimeOutDelegate OnTimeOut;

        /// <summary>
        /// The device name we are passing into a function
        /// </summary>
        string device_name;
        /// <summary>
        /// The old node name that we have been passed
        /// </summary>
        string old_node_name;

        DevCutResponseTimer TimerRef;

        System.Timers.Timer ResponseTimeoutTimer;

        /// <summary>
        /// Constructor
        /// </summary>
        public DevCutResponseTimer() { }

        /// <summary>
        /// Description: This start behavior will start the
        /// the timer and at the expiration time-out we will
        /// notify the subscribers about the device.
        /// 
        /// PATTERN: One to Many (Many's are the responses) This is 
        /// the other part of the observer pattern.
        /// 
        /// </summary>
        /// <param name="devicename"></param>
        /// <param name="OldNodename"></param>
        /// <param name="interval"></param>
        public void Start(string devicename, string OldNodename, int interval)
        {
            device_name = devicename;
            old_node_name = OldNodename;

            // Keeps this object as the value sent to listeners, so they get the timer that
            // expired.
            TimerRef = this;

            // Each Start makes a new timer and leaves the earlier one running, so calling Start
            // twice can fire OnTimeOut twice.
            ResponseTimeoutTimer = new System.Timers.Timer();
            ResponseTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(ResponseTimeoutTimer_Elapsed);
            ResponseTimeoutTimer.Interval = interval;
            ResponseTimeoutTimer.Enabled = true;
        }

        /// <summary>
        /// Stop the device connection timer
        /// </summary>
        public void Stop()
        {
            // Throws if Start has never been called, because the timer is only created there.
            ResponseTimeoutTimer.Enabled = false;
        }

        /// <summary>
        /// Description: This is triggered by the Timer and serves as 
        /// the subject in the observer pattern.
        /// 
        /// This tells the subscribers that no response was returned
        /// in time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResponseTimeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabling first makes the timer fire once only; otherwise it would keep raising
            // OnTimeOut at every interval.
            ((System.Timers.Timer)sender).Enabled = false;

            // The Elapsed event runs on a thread-pool thread, so listeners are called off the
            // caller's thread.
            if (OnTimeOut != null)
            {
                OnTimeOut(device_name, old_node_name, TimerRef);
            }
        }
    }
}
