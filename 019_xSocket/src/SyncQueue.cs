using System;
using System.Collections.Generic;
using System.Threading;

namespace xSocket
{
	/// <summary>
	/// thread io safe
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class SyncQueue<T>
	{
		private LinkedList<T> q = new LinkedList<T>();
		ManualResetEvent Evt = new ManualResetEvent(false);
		object thisLock = new object();
		bool asyncAborted = false;

		// for debugging
		string name = "";
		public SyncQueue(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Aborts all future pops
		/// by settings flag and calling worker io
		/// EVT.Set() so its thread gets past the EVT.wait().
		/// Then it can not even call a task function because
		/// the task function is not in the queue.
		/// To restart the q see EnableAsync()
		/// </summary>
		public void AbortAsync()
		{
			lock (thisLock)
			{
				// The flag is set before Set so a woken Pop sees it and returns default(T) instead
				// of an item.
				asyncAborted = true;
				Evt.Set();
			}
		}

		/// <summary>
		/// enables worker threads to re/start
		/// </summary>
		public void EnableAsync()
		{
			lock (thisLock)
			{
				// Only the flag is cleared; the event stays set until the next Pop finds the queue
				// empty and resets it.
				asyncAborted = false;
			}
		}

		public int Count()
		{
			lock (thisLock)
			{
				return q.Count;
			}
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

		public override string ToString()
		{
			return "name=" + name + ", count=" + q.Count;
		}
		public void Push(T item, bool fast)
		{
			lock (thisLock)
			{
				// Above 40000 entries every push logs the queue name and count, but the push still
				// goes through.
				if (q.Count > 40000)
				{
					Console.WriteLine("SyncQueue.push " + ToString());
				}
				if (fast)
				{
					// A fast item goes to the head, so it is popped before everything already
					// queued.
					q.AddFirst(item);
				}
				else
				{
					q.AddLast(item);
				}
				// Signals under the lock so a Pop that just found the queue empty and reset the
				// event cannot miss this item.
				Evt.Set();
			}
		}
        /// <summary>
        /// das popt bis was da ist und gibt dann genau das 1 mal zurueck
        /// innerhalb der eigenen Queue!!!!!!!!!!!!
        /// </summary>
        /// <returns></returns>
        public T Pop()
        {
            // Blocks until an item arrives; once AbortAsync has run it returns default(T) instead,
            // which for reference types is null.
            lock (thisLock)
            {
                if (q.Count == 0)
                    Evt.Reset();
            }
            for (;;)
            {				
				// After an abort the wait is skipped, so the lock below returns default at once.
				if (asyncAborted == false)
				{
                    Evt.WaitOne();
				}
				lock (thisLock)
				{
                    if (asyncAborted == false)
                    {
                        if (q.First != null)
                        {
                            T ret = q.First.Value;
                            q.RemoveFirst();
                            return ret;
                        }
                        else
                        {
                            // The queue drained between wake-up and lock, so the event is reset
                            // and the loop waits again.
                            Evt.Reset();
                        }
                    }
                    else
                    {
                	    return default(T);
                    }
               }
            }
        }

    }
} //end namespace xSocket
