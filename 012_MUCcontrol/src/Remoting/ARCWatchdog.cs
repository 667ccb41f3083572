/*
 * Runs a System.Timers.Timer as a timeout watchdog. Callers arm it with EnableWatchdog or
 * ResetWatchdog, and the int overloads also store a new interval in milliseconds. Whenever context
 * is set, each arm or disarm sends a progress-bar message to the window. When the timer expires,
 * the handler sets the static TimeoutOccured flag and stops the timer, so it fires once per
 * arming. It then raises the static OnSendAsyncMsgToARCCtrl event with a Cmd_Timeout message and
 * disables the progress bar.
 */
using System;
using System.Threading;
using System.Timers;

namespace MUCcontrol.Remoting
{
    public class ARCWatchdog
    {
        /// <summary>
        /// Interval in milliseconds (120000 = 120 s). The int overloads overwrite it, and the
        /// parameterless overloads reuse whatever value was stored last.
        /// </summary>
        public int WatchdogTimerValue = 120000;
        /// <summary>
        /// Preset intervals in milliseconds that callers can pass to the int overloads, e.g. 5000 =
        /// 5 s.
        /// </summary>
        public const int WatchdogTimerValueSetConnectPars = 5000;
        public const int WatchdogTimerValueDisconnect = 15000;
        public const int WatchdogTimerValueFSMProcessing = 15000;
        private System.Timers.Timer WatchdogTimer;
        /// <summary>
        /// The constructor overwrites this each time, so it points to the most recently created
        /// watchdog.
        /// </summary>
        public static ARCWatchdog SingleInstanceReference = null;
        public AutoRemoteController ARCCtrl;

        /// <summary>
        /// Static and shared by all instances; the handler sets it true and nothing in this class
        /// sets it back to false.
        /// </summary>
        public static bool TimeoutOccured = false;
        public delegate void OnSendAsyncMsgToARCCtrlDelegate(MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg);
        public static event OnSendAsyncMsgToARCCtrlDelegate OnSendAsyncMsgToARCCtrl;
        /// <summary>
        /// While null, no progress-bar messages go to the window, but the timer itself still works.
        /// </summary>
        public ARCCtrlStateContext context = null;

        public ARCWatchdog()
        {
            WatchdogTimer = new System.Timers.Timer();
            WatchdogTimer.Elapsed += new ElapsedEventHandler(OnWatchdogTimerHandler);
            SingleInstanceReference = this;
        }

        /// <summary>
        /// The timer is stopped before the interval changes and then restarted, so the countdown
        /// starts again from the new value. iData2 carries whole seconds through integer division:
        /// 15000 gives 15, and 1500 gives 1.
        /// </summary>
        public void EnableWatchdog(int watchdogTimerValue)
        {
            WatchdogTimer.Enabled = false;
            WatchdogTimerValue = watchdogTimerValue;
            WatchdogTimer.Interval = WatchdogTimerValue;
            WatchdogTimer.Enabled = true;
            if (context != null)
            {
                MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg = new MUCcontrol.Remoting.MsgNodeHandler.ARCMsg(MUCcontrol.Remoting.MsgNodeHandler.eARCCommandID.Cmd_ResetProgressBarTimeout);
                msg.iData1 = 0;
                msg.iData2 = WatchdogTimerValue / 1000;
                context.SendARCMsgToARCWindow(msg, true);
            }
            Console.WriteLine("ARCTimeout -> enabled " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }
        /// <summary>
        /// Does not stop the timer first. Setting Interval on a running System.Timers.Timer
        /// restarts its countdown, and a stopped timer is simply started.
        /// </summary>
        public void EnableWatchdog()
        {
            WatchdogTimer.Interval = WatchdogTimerValue;
            if (WatchdogTimer.Enabled == false)
            {
                WatchdogTimer.Enabled = true;
            }
            if (context != null)
            {
                MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg = new MUCcontrol.Remoting.MsgNodeHandler.ARCMsg(MUCcontrol.Remoting.MsgNodeHandler.eARCCommandID.Cmd_ResetProgressBarTimeout);
                msg.iData1 = 0;
                msg.iData2 = WatchdogTimerValue / 1000;
                context.SendARCMsgToARCWindow(msg, true);
            }
            Console.WriteLine("ARCTimeout -> enabled " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }

        /// <summary>
        /// Same steps as EnableWatchdog(int); only the log text differs, and it also shows the
        /// timer's Enabled state.
        /// </summary>
        public void ResetWatchdog(int watchdogTimerValue)
        {
            WatchdogTimer.Enabled = false;
            WatchdogTimerValue = watchdogTimerValue;
            WatchdogTimer.Interval = WatchdogTimerValue;
            WatchdogTimer.Enabled = true;
            if (context != null)
            {
                MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg = new MUCcontrol.Remoting.MsgNodeHandler.ARCMsg(MUCcontrol.Remoting.MsgNodeHandler.eARCCommandID.Cmd_ResetProgressBarTimeout);
                msg.iData1 = 0;
                msg.iData2 = WatchdogTimerValue / 1000;
                context.SendARCMsgToARCWindow(msg, true);
            }
            Console.WriteLine("ARCTimeout -> reseted " + WatchdogTimer.Enabled + " " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }

        /// <summary>
        /// Restarts the countdown with the interval already stored in WatchdogTimerValue.
        /// </summary>
        public void ResetWatchdog()
        {
            WatchdogTimer.Enabled = false;
            WatchdogTimer.Interval = WatchdogTimerValue;
            WatchdogTimer.Enabled = true;
            if (context != null)
            {
                MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg = new MUCcontrol.Remoting.MsgNodeHandler.ARCMsg(MUCcontrol.Remoting.MsgNodeHandler.eARCCommandID.Cmd_ResetProgressBarTimeout);
                msg.iData1 = 0;
                msg.iData2 = WatchdogTimerValue / 1000;
                context.SendARCMsgToARCWindow(msg, true);
            }
            Console.WriteLine("ARCTimeout -> reseted " + WatchdogTimer.Enabled + " " + WatchdogTimerValue + " " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }

        /// <summary>
        /// Stops the countdown without touching TimeoutOccured, so a timeout that already happened
        /// stays recorded.
        /// </summary>
        public void DisableWatchdog()
        {
            WatchdogTimer.Enabled = false;
            if (context != null)
            {
                MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg = new MUCcontrol.Remoting.MsgNodeHandler.ARCMsg(MUCcontrol.Remoting.MsgNodeHandler.eARCCommandID.Cmd_DisableProgressBarTimeout);
                context.SendARCMsgToARCWindow(msg, true);
            }
            Console.WriteLine("ARCTimeout -> disabled " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }

        /// <summary>
        /// Runs on a thread-pool thread, because the timer has no SynchronizingObject; subscribers
        /// to OnSendAsyncMsgToARCCtrl are also called on that thread. Without disabling the sender,
        /// AutoReset would make the timer keep firing every interval.
        /// </summary>
        public void OnWatchdogTimerHandler(Object sender, ElapsedEventArgs e)
        {
            TimeoutOccured = true;
            ((System.Timers.Timer)sender).Enabled = false;
            // Skips raising the event when no one has subscribed, since invoking a null event
            // would throw.
            if (OnSendAsyncMsgToARCCtrl != null)
            {
                MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg = new MUCcontrol.Remoting.MsgNodeHandler.ARCMsg(MUCcontrol.Remoting.MsgNodeHandler.eARCCommandID.Cmd_Timeout);
                OnSendAsyncMsgToARCCtrl(msg);
            }
            if (context != null)
            {
                MUCcontrol.Remoting.MsgNodeHandler.ARCMsg msg = new MUCcontrol.Remoting.MsgNodeHandler.ARCMsg(MUCcontrol.Remoting.MsgNodeHandler.eARCCommandID.Cmd_DisableProgressBarTimeout);
                context.SendARCMsgToARCWindow(msg, true);
            }
            Console.WriteLine("ARCTimeout -> occured " + DateTime.Now.ToString("HH'h'mm'm'ss's'"));
        }
    }
}
