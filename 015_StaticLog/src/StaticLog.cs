/*
 * Broadcasts log messages, each tagged with an event-log severity, to whatever handlers have
 * subscribed. Subscribing and unsubscribing swap the shared static delegate without a lock, using
 * compare-and-swap. LogWrite calls that delegate under a lock, so messages from different threads
 * reach the handlers one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace StaticLog
{    public static class LogConnector
    {
        /// <summary>
        /// Only LogWrite takes this lock; subscription changes never do.
        /// </summary>
        private static object thisLock = new object();

        public delegate void OnLogWriteDelegate(string text, EventLogEntryType type);

        static OnLogWriteDelegate onLogWrite;
        public static event OnLogWriteDelegate OnLogWrite
        {

            add
            {
                OnLogWriteDelegate initial;
                OnLogWriteDelegate computed;
                // Combine builds a new delegate without changing the old one; the swap only
                // succeeds if no other thread replaced onLogWrite since it was read, otherwise the
                // loop retries with the newer value.
                do
                {
                    initial = LogConnector.onLogWrite;
                    computed = (OnLogWriteDelegate)Delegate.Combine(initial, value);
                } while (initial != Interlocked.CompareExchange(ref LogConnector.onLogWrite, computed, initial));
            }
            remove
            {
                OnLogWriteDelegate initial;
                OnLogWriteDelegate computed;
                do
                {
                    initial = LogConnector.onLogWrite;
                    // Removing a handler that was never added leaves the delegate unchanged, and
                    // removing the last handler leaves null.
                    computed = (OnLogWriteDelegate)Delegate.Remove(initial, value);
                } while (initial != Interlocked.CompareExchange(ref LogConnector.onLogWrite, computed, initial));
            }
        }



        public static void LogWrite(string text, EventLogEntryType type)
        {    
            lock(thisLock)
            {
                // Null means nobody has subscribed, so the message is dropped.
                if (LogConnector.onLogWrite != null)
                {
                    // If a handler throws, later handlers are skipped and the exception reaches
                    // the caller.
                    LogConnector.onLogWrite(text, type);
                }
            }         
        }
    }
};
