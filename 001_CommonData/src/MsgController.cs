/*
 * Routes Msg objects between MsgNode instances that are registered by address. Immediate posting
 * looks up the destination under a lock, stamps DestinationAddr and pushes the message onto that
 * node's queue, at the back or, for the fast variant, at the front. Delayed posting hands the
 * message to a nested messenger that has a FIFO queue and one timer. When the timer fires, the
 * messenger sends the head message through the ordinary immediate path and then arms the timer for
 * the next message. A post to an unregistered address returns false, and a delayed one is dropped
 * silently.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System.Threading;

namespace CommonData
{
    /// <summary>
    /// メッセージコントローラクラス
    /// 
    ///  * メッセージに伴うコントローラ機能を持つクラス
    ///  * 遅延メッセージ送信機能
    /// 
    /// </summary>
    public class MsgController
    {
        /// <summary>
        /// 
        /// </summary>
        public AsynchDelayedMessenger asynchDelayedMessenger;

        /// <summary>
        /// Keyed by MsgNode.Address. It is shared by registration and posting threads, so every
        /// access goes through lock (MsgNodes).
        /// </summary>
        private Dictionary<string, MsgNode> MsgNodes = new Dictionary<string, MsgNode>();

        /// <summary>
        /// 
        /// </summary>
        public MsgController()
        {
            asynchDelayedMessenger = new AsynchDelayedMessenger(this);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="node"></param>
        public void RegisterMsgNode(MsgNode node)
        {
            // The indexer replaces any node already registered under the same address but leaves
            // that node's mctrl set, so the old node can still post while the new node receives
            // its messages.
            lock (MsgNodes)
            {
                MsgNodes[node.Address] = node;
                node.mctrl = this;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="node"></param>
        public void DeregisterMsgNode(MsgNode node)
        {
            // Removes whatever node is registered under this address, even if it is a different
            // node, and detaches the argument so its own PostMsg calls return false from then on.
            lock (MsgNodes)
            {
                MsgNodes.Remove(node.Address);
                node.mctrl = null;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="destination"></param>
        /// <param name="fast"></param>
        private bool PostMsg(Msg msg, string destination, bool fast)
        {
            try
            {
                MsgNode destinationNode = null;

                // Only the lookup is locked, and PushMsg runs outside the lock under the queue's
                // own lock. A null or unknown destination returns false, as does any exception
                // thrown while pushing.
                lock (MsgNodes)
                {
                    if (destination != null)
                        MsgNodes.TryGetValue(destination, out destinationNode);
                }

                if (destinationNode != null)
                {
                    msg.DestinationAddr = destination;
                    destinationNode.PushMsg(msg, fast);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="destination"></param>
        public bool PostMsg(Msg msg, string destination)
        {
            return PostMsg(msg, destination, false);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="destination"></param>
        public bool PostMsgFast(Msg msg, string destination)
        {
            return PostMsg(msg, destination, true);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="destination"></param>
        public void PostMsg(Msg msg, string destination, int delay)
        {
            // Returns nothing because delivery happens later on the timer thread through
            // PostMsg(msg, destination); if the destination is unknown by then, the message is
            // dropped. The delay is in milliseconds because it becomes the timer interval.
            try
            {
                if (asynchDelayedMessenger != null)
                {
                    msg.DestinationAddr = destination;
                    asynchDelayedMessenger.AddMessage(msg, delay);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public class AsynchDelayedMessenger {
            /// <summary>
            /// A single timer serves the whole queue, so delays are chained rather than absolute:
            /// each message waits its own SendDelay after the previous message is sent. For
            /// example, A with 500 and B with 100, queued together, go out at about 500 ms and 600
            /// ms.
            /// </summary>
            private System.Timers.Timer timer;
            private int TimerValue = 1000;

            private Queue msgQueue;

            private object LockObjQueue = new object();
            private object LockObjTimer = new object();
            private MsgController msgCtrl;

            /// <summary>
            /// 
            /// </summary>
            /// <param name="msgCtrl"></param>
            public AsynchDelayedMessenger(MsgController msgCtrl) {
                this.msgCtrl = msgCtrl;
                msgQueue = new Queue();

                timer = new System.Timers.Timer();
                timer.Elapsed += new ElapsedEventHandler(OnTimerHandler);
            }
            /// <summary>
            /// 
            /// </summary>
            ~AsynchDelayedMessenger()
            {
                timer.Elapsed -= new ElapsedEventHandler(OnTimerHandler);
            }
            /// <summary>
            /// 
            /// </summary>
            /// <param name="msg"></param>
            /// <param name="delay"></param>
            public void AddMessage(Msg msg, int delay) {
                // Zero and negative delays become 1 ms, since a System.Timers.Timer interval must
                // be positive.
                if (delay <= 0)
                    delay = 1;
                msg.SendDelay = delay;
                enqueueMessage(msg);
            }

            private void enqueueMessage(Msg msg)
            {
                lock (LockObjQueue)
                {
                    msgQueue.Enqueue(msg);
                    // The timer is armed only when this message is alone in the queue. Otherwise
                    // it is already counting for an earlier message, and the handler arms it for
                    // this one later.
                    if (msgQueue.Count==1)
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

            private void enableTimer(int timerValue)
            {
                lock (LockObjTimer)
                {
                    // Disabling the timer, setting Interval and enabling it again restarts the
                    // countdown from zero with the new value.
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

            /// <summary>
            /// 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnTimerHandler(object sender, ElapsedEventArgs e)
            {
                //メッセージの送信
                try
                {
                    // Runs on a thread-pool thread. The timer auto-resets by default, so it is
                    // switched off first to keep it from firing again at the old interval.
                    disableTimer();
                    Msg msg = dequeueMessage();
                    if (msg != null)
                    {
                        if (msgCtrl != null)
                            msgCtrl.PostMsg(msg, msg.DestinationAddr);
                    }
                }
                catch
                {
                }
                //次メッセージの確認（タイマ起動）
                Msg nextmsg = peekMessage();
                // Arms the timer for the new head with that message's own delay. AddMessage
                // already keeps SendDelay at 1 or more, so the 10 ms fallback applies only if
                // SendDelay changed after queuing. When the queue is empty, the timer stays off
                // until the next enqueue.
                if (nextmsg != null)
                {
                    if (nextmsg.SendDelay <= 0)
                        nextmsg.SendDelay = 10;
                    enableTimer(nextmsg.SendDelay);
                }
            }
        } 
    }

}
