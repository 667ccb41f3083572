/*
 * Routes ARCMsg objects to registered nodes and provides a generic blocking queue.
 * ARCMsgController maps address strings to ARCMsgNode objects and locks on that dictionary to
 * register, unregister and post. Posting looks up the destination, writes it into
 * msg.DestinationAddr, and passes the message to the node's PushMsg with a fast flag. SyncQueue<T>
 * is a lock-protected linked list paired with a ManualResetEvent: Push appends, or prepends when
 * fast, and signals the event. Pop blocks until it can remove the head, so fast items come out
 * before regular ones that are already waiting.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MUCcontrol.Remoting.MsgNodeHandler
{
    // ******************************** Message Controller Class ********************************
    public class ARCMsgController
    {
        public ARCMsgController() { }

        // Register a MsgNode by adding it to MsgNodes dictionary.
        public bool RegisterMsgNode(ARCMsgNode node)
        {
            bool lockTaken = false;
            Dictionary<string, ARCMsgNode> TmpNodes = null;
            try
            {
                // The lock is the dictionary object itself; TmpNodes keeps the exact object
                // entered, so Exit releases the same monitor. The indexer replaces any node
                // already registered at that address, and mctrl links the node back to this
                // controller.
                Monitor.Enter(TmpNodes = this.MsgNodes, ref lockTaken);
                this.MsgNodes[node.Address] = node;
                node.mctrl = this;
                return true;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(TmpNodes);
            }
        }

        // Unregister a MsgNode by removing it from MsgNodes dictionary.
        public void UnregisterMsgNode(ARCMsgNode node)
        {
            bool lockTaken = false;
            Dictionary<string, ARCMsgNode> TmpNodes = null;
            try
            {
                Monitor.Enter(TmpNodes = this.MsgNodes, ref lockTaken);
                // Drops whatever node is registered under that address; an unknown address is
                // ignored, but node.mctrl is cleared either way.
                this.MsgNodes.Remove(node.Address);
                node.mctrl = null;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(TmpNodes);
            }
        }

        // Posting ARCCtrl Message - lookup destinationNode and push to input queue.
        private bool PostMsg(ARCMsg msg, string destination, bool fast)
        {
            bool lockTaken = false;
            Dictionary<string, ARCMsgNode> TmpNodes = null;
            try
            {
                Monitor.Enter(TmpNodes = this.MsgNodes, ref lockTaken);
                ARCMsgNode destinationNode;
                // A null or unregistered destination returns false and leaves msg unchanged.
                // PushMsg runs while the dictionary lock is held, so registrations wait until the
                // push finishes.
                if (destination != null && MsgNodes.TryGetValue(destination, out destinationNode))
                {
                    msg.DestinationAddr = destination;
                    destinationNode.PushMsg(msg, fast);    // PushMsg in queue which is input queue for destinationNode
                    return true;
                }
                return false;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(TmpNodes);
            }
        }

        // regular posted message
        public bool PostMsg(ARCMsg msg, string destination)
        {
            return this.PostMsg(msg, destination, false);
        }

        // fast posted message
        public bool PostMsgFast(ARCMsg msg, string destination)
        {
            return this.PostMsg(msg, destination, true);
        }

        /// <summary>
        /// Also serves as the lock object for every controller method.
        /// </summary>
        private Dictionary<string, ARCMsgNode> MsgNodes = new Dictionary<string, ARCMsgNode>();
    }
    public class SyncQueue<T>
    {
        /// <summary>
        /// Push sets this event, and Pop resets it when it finds the list empty. Both happen under
        /// thisLock, so a push cannot slip in between Pop's emptiness check and its reset.
        /// </summary>
        private ManualResetEvent Evt = new ManualResetEvent(false);
        private LinkedList<T> q = new LinkedList<T>();     // Input-Queue
        private object thisLock = new object();
        private string name = "";

        public SyncQueue(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Empties the queue under its lock, so no message is left for the next worker. The lock
        /// stays the same, so a thread inside Push, Pop or Clear still excludes the others.
        /// </summary>
        public void Renew()
        {
            this.Clear();
        }

        public int Count()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.thisLock, ref lockTaken);
                return this.q.Count;
            }
            finally
            {   
                if (lockTaken) Monitor.Exit(this.thisLock);
            }
        }

        /// <summary>
        /// Leaves the event alone; Pop resets it itself when it finds the list empty.
        /// </summary>
        public void Clear()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.thisLock, ref lockTaken);
                this.q.Clear();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.thisLock);
            }
        }

        public void SetName(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return "QueueName=" + this.name + ", ItemCount=" + this.q.Count;
        }

        public void Push(T item, bool fast)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.thisLock, ref lockTaken);
                // Above 40000 items, each push also writes the queue name and count to the
                // console; the item is still added.
                if (this.q.Count > 40000)
                {
                    Console.WriteLine("SyncQueue.push " + this.ToString());
                }
                // Fast items go to the head and are popped next, ahead of older items, so two fast
                // pushes come out in reverse order.
                if (fast) this.q.AddFirst(item);
                else this.q.AddLast(item);
                this.Evt.Set();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.thisLock);
            }
        }

        public T Pop()
        {
            T result;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.thisLock, ref lockTaken);
                // Monitor is reentrant, so Count() can take thisLock again here. Resetting an
                // event left set by an earlier push keeps the wait below from returning at once on
                // an empty queue.
                if (this.Count() == 0) this.Evt.Reset();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.thisLock);
            }

            while (true)
            {
                // Waits without holding the lock, so Push can add items in the meantime.
                this.Evt.WaitOne();

                lockTaken = false;
                try
                {
                    Monitor.Enter(this.thisLock, ref lockTaken);
                    if (this.q.Count > 0)
                    {
                        result = this.q.First.Value;
                        this.q.RemoveFirst();
                        return result;
                    }
                    // Reached when another consumer took the item first; resetting makes the next
                    // wait block instead of spinning on an empty list.
                    this.Evt.Reset();
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(this.thisLock);
                }
            }
        }
    }
}
