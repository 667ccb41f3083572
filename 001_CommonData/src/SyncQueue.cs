/*
 * Wraps a LinkedList in a lock to form a producer/consumer queue whose Pop blocks on a
 * ManualResetEvent until an item arrives or the queue is aborted. Push adds at the tail, or at the
 * head when fast is true, and sets the event; Pop takes from the head. AbortAsync makes every Pop
 * return default(T) without waiting until EnableAsync or Renew clears the flag, which is how
 * MsgNode ends its worker loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CommonData
{
    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SyncQueue<T>
    {
        private bool asyncAborted = false;
        ManualResetEvent Evt = new ManualResetEvent(false);
        LinkedList<T> q = new LinkedList<T>();

        object thisLock = new object();

        private string name = "";

        public SyncQueue(string name)
        {
            this.name = name;
        }

        public void AbortAsync()
        {
            lock (thisLock)
            {
                asyncAborted = true;
                Evt.Set();
            }
        }

        public void EnableAsync() {
            lock (thisLock)
            {
                asyncAborted = false;
            }
        }

        /// <summary>
        /// Unlike EnableAsync, Renew also drops every queued item.
        /// </summary>
        public void Renew()
        {
            lock (thisLock)
            {
                asyncAborted = false;
            }
            this.Clear();
        }

        public int Count()
        {
            int val = 0;
            lock (thisLock)
            {
                 val = q.Count;
            }
            return val;
        }

        public void Clear()
        {
            lock (thisLock)
            {
                q.Clear();
            }
        }

        public void SetName(string name)
        {
            this.name = name;
        }

        public override string ToString() {
            return "QueueName="+name+", ItemCount=" + q.Count;
        }
        /// <summary>
        /// 要素の追加
        /// </summary>
        /// <param name="item"></param>
        public void Push(T item, bool fast)
        {
            lock (thisLock)
            {
                // Beyond 40000 items Push only logs a message; it still adds the item.
                if (q.Count > 40000)
                {
                    Console.WriteLine("SyncQueue.push " + this.ToString());
                }
                // Fast items jump the queue: pushing a and b normally and then c fast gives the
                // pop order c, a, b.
                if (fast)
                    q.AddFirst(item);
                else
                    q.AddLast(item);
                Evt.Set();
            }
        }
        /// <summary>
        /// 要素の取り出し
        /// </summary>
        /// <returns>取り出した要素データ。要素が無い場合はnullを返す。</returns>
        public T Pop()
        {
            // Checked and reset under one lock and only if not aborted, so a Set from Push or
            // AbortAsync is not wiped out.
            lock (thisLock) {
                if (q.Count == 0 && asyncAborted == false)
                    Evt.Reset();
            }
            while (true) 
            {
                // Once the queue is aborted, Pop skips the wait, and the locked check below breaks
                // out to return default(T).
                if (asyncAborted == false)
                    Evt.WaitOne();
                lock (thisLock) {

                    if (asyncAborted == false)
                    {

                        if (q.First != null)
                        {
                            T item = q.First.Value;
                            q.RemoveFirst();
                            return item;
                        }
                        else
                        {
                            // The event can be set while the list is empty, for example after
                            // another consumer has taken the item, so Pop resets it and waits
                            // again.
                            Evt.Reset();
                        }
                    }
                    else
                    {
                        break;
                    }

                }
            }

            return default(T);
        }
    }
}
