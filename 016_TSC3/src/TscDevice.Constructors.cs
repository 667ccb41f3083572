using System;
using System.Collections.Generic;
using System.Threading;
using xSocket;
using TSC3;
using TSC3.Device;
using System.Timers;
using TscTypes;




namespace TSC3
{
    public partial class TscDevice : xClientTCP
    {
#if TSCDEVICE_REPEATED_EVENTS // these delegates and events repeat TscDevice.Send.cs and TscDevice.cs, which are built
        #region DELEGATE_DEFS

        public delegate void OnIptScrambledLoginResult_Delegate(TscDevice Device);
        public delegate void OnIptPublicLoginResult_Delegate(TscDevice Device);
        public delegate void OnIptDeviceIdentifierResponse_Delegate(TscDevice Device);
        public delegate void OnIptDeviceFirmwareResponse_Delegate(TscDevice Device);
        public delegate void OnIptProtocolVersionResponse_Delegate(TscDevice Device);
        public delegate void OnIptIPStatisticResponse_Delegate(TscDevice Device);
        public delegate void OnIptPushTargetRegisterResponseDelegate(TscDevice Device);
        public delegate void OnIptPushChannelOpenRequestDelegate(TscDevice Device);
        public delegate void OnIptPushChannelOpenResponseDelegate(TscDevice Device);
        public delegate void OnIptLogoutResponse_Delegate(TscDevice Device);
        public delegate void OnIptWtgRequest_Delegate(TscDevice Device);
        public delegate void OnTscDeviceLog_Delegate(string msg);
        public delegate void OnIptUnknownCommandResponse_Delegate(TscDevice Device);
        public delegate void OnIptNetworkStatusRequest_Delegate(TscDevice Device);
        public delegate void OnIptDeviceAuthenticationRequest_Delegate(TscDevice Device);
        public delegate void OnIptDeviceTimeRequest_Delegate(TscDevice Device);
        public delegate void OnIptTracerouteRequest_Delegate(TscDevice Device);
        public delegate void OnIptTracerouteResponse_Delegate(TscDevice Device);
        
        #endregion

        #region EVENTS

        /// <summary>
        /// Each add and remove accessor swaps the whole invocation list with
        /// Interlocked.CompareExchange instead of taking a lock. Delegates are immutable, so a
        /// subscriber racing with another subscriber or with a raiser never sees a half-built list.
        /// A lost race only costs another pass through the loop.
        /// </summary>
        public event OnIptPushTargetRegisterResponseDelegate OnIptPushTargetRegisterResponse
        {
            add
            {
                // The list is read once before the loop. After that, each retry reuses the value
                // CompareExchange returned, so no extra field read is needed to pick up a
                // concurrent change.
                OnIptPushTargetRegisterResponseDelegate handler = be;
                OnIptPushTargetRegisterResponseDelegate now;

                // Delegate.Combine with a null current list returns the value itself, so the first
                // subscriber needs no special case. Subscribing the same handler twice puts it in
                // the list twice, and it will then run twice per event.
                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptPushTargetRegisterResponseDelegate updated = (OnIptPushTargetRegisterResponseDelegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref be, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Remove mirrors add with the same compare-and-swap retry. If the handler is not in
            // the list, Delegate.Remove returns the list unchanged, so the swap succeeds and
            // nothing happens. If the handler was added twice, only its last occurrence is removed
            // per call.
            remove
            {
                // As in add, this is the only direct read of be. A concurrent change is noticed
                // because CompareExchange returns something other than the cached value, which
                // forces another pass.
                OnIptPushTargetRegisterResponseDelegate handler = be;
                OnIptPushTargetRegisterResponseDelegate now;

                do
                {
                    now = handler;
                    // When the last handler is removed, Delegate.Remove yields null. Code that
                    // raises the event must copy the list to a local and test it for null before
                    // invoking it.
                    OnIptPushTargetRegisterResponseDelegate updated = (OnIptPushTargetRegisterResponseDelegate)System.Delegate.Remove(now, value);
                    // The swap only lands if be still equals the cached list. Otherwise the
                    // returned value becomes the new starting point and the loop rebuilds the list
                    // from it. For example, if another thread adds B while this one removes A from
                    // {A}, the first swap fails. The second pass then removes A from {A,B} and
                    // stores {B}.
                    handler = System.Threading.Interlocked.CompareExchange(ref be, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptPushChannelOpenRequestDelegate OnIptPushChannelOpenRequest
        {
            add
            {
                OnIptPushChannelOpenRequestDelegate handler = bf;
                OnIptPushChannelOpenRequestDelegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptPushChannelOpenRequestDelegate updated = (OnIptPushChannelOpenRequestDelegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bf, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal as the other events. Here the compare-and-swap target is bf.
            remove
            {
                OnIptPushChannelOpenRequestDelegate handler = bf;
                OnIptPushChannelOpenRequestDelegate now;

                do
                {
                    now = handler;
                    OnIptPushChannelOpenRequestDelegate updated = (OnIptPushChannelOpenRequestDelegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bf, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptPushChannelOpenResponseDelegate OnIptPushChannelOpenResponse
        {
            add
            {
                OnIptPushChannelOpenResponseDelegate handler = bg;
                OnIptPushChannelOpenResponseDelegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptPushChannelOpenResponseDelegate updated = (OnIptPushChannelOpenResponseDelegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bg, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bg. If the handler is absent, the list is
            // stored back unchanged.
            remove
            {
                OnIptPushChannelOpenResponseDelegate handler = bg;
                OnIptPushChannelOpenResponseDelegate now;

                do
                {
                    now = handler;
                    OnIptPushChannelOpenResponseDelegate updated = (OnIptPushChannelOpenResponseDelegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bg, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptLogoutResponse_Delegate OnIptLogoutResponse
        {
            add
            {
                OnIptLogoutResponse_Delegate handler = bh;
                OnIptLogoutResponse_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptLogoutResponse_Delegate updated = (OnIptLogoutResponse_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bh, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bh.
            remove
            {
                OnIptLogoutResponse_Delegate handler = bh;
                OnIptLogoutResponse_Delegate now;

                do
                {
                    now = handler;
                    OnIptLogoutResponse_Delegate updated = (OnIptLogoutResponse_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bh, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptWtgRequest_Delegate OnIptWtgRequest
        {
            add
            {
                OnIptWtgRequest_Delegate handler = bi;
                OnIptWtgRequest_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptWtgRequest_Delegate updated = (OnIptWtgRequest_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bi, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bi.
            remove
            {
                OnIptWtgRequest_Delegate handler = bi;
                OnIptWtgRequest_Delegate now;

                do
                {
                    now = handler;
                    OnIptWtgRequest_Delegate updated = (OnIptWtgRequest_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bi, updated, now);
                }
                while (handler != now);
            }
        }

        /// <summary>
        /// Log subscribers get plain strings rather than the device. The list is kept with the same
        /// compare-and-swap loop, so subscribing from several threads is allowed.
        /// </summary>
        public event OnTscDeviceLog_Delegate OnTscDeviceLog
        {
            add
            {
                OnTscDeviceLog_Delegate handler = bj;
                OnTscDeviceLog_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnTscDeviceLog_Delegate updated = (OnTscDeviceLog_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bj, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bj.
            remove
            {
                OnTscDeviceLog_Delegate handler = bj;
                OnTscDeviceLog_Delegate now;

                do
                {
                    now = handler;
                    OnTscDeviceLog_Delegate updated = (OnTscDeviceLog_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bj, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptUnknownCommandResponse_Delegate OnIptUnknownCommandResponse
        {
            add
            {
                OnIptUnknownCommandResponse_Delegate handler = bk;
                OnIptUnknownCommandResponse_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptUnknownCommandResponse_Delegate updated = (OnIptUnknownCommandResponse_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bk, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bk.
            remove
            {
                OnIptUnknownCommandResponse_Delegate handler = bk;
                OnIptUnknownCommandResponse_Delegate now;

                do
                {
                    now = handler;
                    OnIptUnknownCommandResponse_Delegate updated = (OnIptUnknownCommandResponse_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bk, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptNetworkStatusRequest_Delegate OnIptNetworkStatusRequest
        {
            add
            {
                OnIptNetworkStatusRequest_Delegate handler = bl;
                OnIptNetworkStatusRequest_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptNetworkStatusRequest_Delegate updated = (OnIptNetworkStatusRequest_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bl, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bl.
            remove
            {
                OnIptNetworkStatusRequest_Delegate handler = bl;
                OnIptNetworkStatusRequest_Delegate now;

                do
                {
                    now = handler;
                    OnIptNetworkStatusRequest_Delegate updated = (OnIptNetworkStatusRequest_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bl, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptDeviceAuthenticationRequest_Delegate OnIptDeviceAuthenticationRequest
        {
            add
            {
                OnIptDeviceAuthenticationRequest_Delegate handler = bm;
                OnIptDeviceAuthenticationRequest_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptDeviceAuthenticationRequest_Delegate updated = (OnIptDeviceAuthenticationRequest_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bm, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bm.
            remove
            {
                OnIptDeviceAuthenticationRequest_Delegate handler = bm;
                OnIptDeviceAuthenticationRequest_Delegate now;

                do
                {
                    now = handler;
                    OnIptDeviceAuthenticationRequest_Delegate updated = (OnIptDeviceAuthenticationRequest_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bm, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptDeviceTimeRequest_Delegate OnIptDeviceTimeRequest
        {
            add
            {
                OnIptDeviceTimeRequest_Delegate handler = bn;
                OnIptDeviceTimeRequest_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptDeviceTimeRequest_Delegate updated = (OnIptDeviceTimeRequest_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bn, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bn.
            remove
            {
                OnIptDeviceTimeRequest_Delegate handler = bn;
                OnIptDeviceTimeRequest_Delegate now;

                do
                {
                    now = handler;
                    OnIptDeviceTimeRequest_Delegate updated = (OnIptDeviceTimeRequest_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bn, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptTracerouteRequest_Delegate OnIptTracerouteRequest
        {
            add
            {
                OnIptTracerouteRequest_Delegate handler = bo;
                OnIptTracerouteRequest_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptTracerouteRequest_Delegate updated = (OnIptTracerouteRequest_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bo, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bo.
            remove
            {
                OnIptTracerouteRequest_Delegate handler = bo;
                OnIptTracerouteRequest_Delegate now;

                do
                {
                    now = handler;
                    OnIptTracerouteRequest_Delegate updated = (OnIptTracerouteRequest_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bo, updated, now);
                }
                while (handler != now);
            }
        }

        public event OnIptTracerouteResponse_Delegate OnIptTracerouteResponse
        {
            add
            {
                OnIptTracerouteResponse_Delegate handler = bp;
                OnIptTracerouteResponse_Delegate now;

                do
                {
                    // local cache of the current handler ("location critical zone")
                    now = handler;

                    // handling of the new delegate: first combine the current handler 
                    // with the new event handler and then put it in a 3th delegate
                    OnIptTracerouteResponse_Delegate updated = (OnIptTracerouteResponse_Delegate)System.Delegate.Combine(now, value);

                    // compare whether the local copy equals the current delegate (should be, since we are 
                    // handling it ("within the location critical zone")), if so then give the local cached 
                    // variable the value of the 3th delegate. The value returned (by CompareExchange) is 
                    // the old value and it is used to see whether nothing has changed (and is the thread 
                    // not interrupted).
                    handler = System.Threading.Interlocked.CompareExchange(ref bp, updated, now);

                    // repeat for as long the handler is not the described "now"-variable
                }
                while (handler != now);
            }

            // Same lock-free removal pattern, applied to bp.
            remove
            {
                OnIptTracerouteResponse_Delegate handler = bp;
                OnIptTracerouteResponse_Delegate now;

                do
                {
                    now = handler;
                    OnIptTracerouteResponse_Delegate updated = (OnIptTracerouteResponse_Delegate)System.Delegate.Remove(now, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref bp, updated, now);
                }
                while (handler != now);
            }
        }

        #endregion
#endif
        

        #region FIELDS

        /// <summary>
        /// Starts as true, so incoming data is handed to the message dispatcher unless something
        /// turns parsing off.
        /// </summary>
        bool ParserEnabled = true;
        /// <summary>
        /// Separate lock objects let sequence handling and watchdog handling run without blocking
        /// each other. Code that needs both must always take them in the same order, or it can
        /// deadlock.
        /// </summary>
        object SequenceLock = new object();

        object WdtLock = new object();

        /// <summary>
        /// One dispatcher per device. Its handlers are attached in the parameterless constructor,
        /// so it lives as long as this device does.
        /// </summary>
        TscMsgDispatcher MsgDispatcher = new TscMsgDispatcher();

        /// <summary>
        /// These two are public fields, not properties, so callers can replace them outright. Code
        /// in this class must not assume they keep the instances created here.
        /// </summary>
        public DeviceInformation device_properties = new DeviceInformation();
        public DeviceStatus device_status = new DeviceStatus();

        /// <summary>
        /// Closed and Raised each have their own lock. A reader of one never waits on a writer of
        /// the other. However, reading both is not atomic as a pair.
        /// </summary>
        object closed_lock = new object();

        object raised_lock = new object();

        #endregion

        #region CONSTUCTOR_DESTRUCTOR

        /// <summary>
        /// The parameterless constructor does all its own wiring: a device name, the write-queue
        /// callback, every dispatcher handler, and the three timers. A handler added to the
        /// dispatcher has to be attached here to ever be called through this constructor.
        /// </summary>
        public TscDevice()
        {
            // The default name is built from id, so two devices get different names only if their
            // id values differ.
            device_properties.devicename = "TscDevice-" + id.ToString();

            // The write-queue callback is attached before any dispatcher handler. Anything this
            // device sends through the queue is therefore reported from the first message on.
            OnDataSentFromWriteQueue += new OnDataSentFromWriteQueueDelegate(TscDevice_OnDataSentFromWriteQueue);

            // These subscriptions cover messages that arrive from the remote side and are parsed
            // by the dispatcher. Each one routes to a matching MsgDispatcher_ handler on this
            // class.
            MsgDispatcher.OnDATA += new TSC3.Device.TscMsgDispatcher.OnDATA_Delegate(MsgDispatcher_OnDATA);
            MsgDispatcher.OnUNKNOWN += new TSC3.Device.TscMsgDispatcher.OnUNKNOWN_Delegate(MsgDispatcher_OnUNKNOWN);
            MsgDispatcher.OnWDT += new TSC3.Device.TscMsgDispatcher.OnWDT_Delegate(MsgDispatcher_OnWDT);
            MsgDispatcher.OnLOGINRQU += new TSC3.Device.TscMsgDispatcher.OnLOGINRQU_Delegate(MsgDispatcher_OnLOGINRQU);
            MsgDispatcher.OnLOGINRQU_CPS += new TSC3.Device.TscMsgDispatcher.OnLOGINRQU_CPS_Delegate(MsgDispatcher_OnLOGINRQU_CPS);
            MsgDispatcher.OnLOGOUTRQU += new TSC3.Device.TscMsgDispatcher.OnLOGOUTRQU_Delegate(MsgDispatcher_OnLOGOUTRQU);
            MsgDispatcher.OnCONNRQU += new TSC3.Device.TscMsgDispatcher.OnCONNRQU_Delegate(MsgDispatcher_OnCONNRQU);
            MsgDispatcher.OnCONNRSP += new TSC3.Device.TscMsgDispatcher.OnCONNRSP_Delegate(MsgDispatcher_OnCONNRSP);
            MsgDispatcher.OnTERMRSP += new TSC3.Device.TscMsgDispatcher.OnTERMRSP_Delegate(MsgDispatcher_OnTERMRSP);
            MsgDispatcher.OnDEVIDRSP += new TSC3.Device.TscMsgDispatcher.OnDEVIDRSP_Delegate(MsgDispatcher_OnDEVIDRSP);
            MsgDispatcher.OnFWVERRSP += new TSC3.Device.TscMsgDispatcher.OnFWVERRSP_Delegate(MsgDispatcher_OnFWVERRSP);
            MsgDispatcher.OnPVERRSP += new TSC3.Device.TscMsgDispatcher.OnPVERRSP_Delegate(MsgDispatcher_OnPVERRSP);
            MsgDispatcher.OnIPSTATRSP += new TSC3.Device.TscMsgDispatcher.OnIPSTATRSP_Delegate(MsgDispatcher_OnIPSTATRSP);
            MsgDispatcher.OnIptPublicLoginRequest += new TSC3.Device.TscMsgDispatcher.OnIptPublicLoginRequest_Delegate(MsgDispatcher_OnIptPublicLoginRequest);
            MsgDispatcher.OnIptScrambledLoginRequest += new TSC3.Device.TscMsgDispatcher.OnIptScrambledLoginRequest_Delegate(MsgDispatcher_OnIptScrambledLoginRequest);
            MsgDispatcher.OnIptWtgResponse += new TSC3.Device.TscMsgDispatcher.OnIptWtgResponse_Delegate(MsgDispatcher_OnIptWtgResponse);
            MsgDispatcher.OnIptDeviceIdentifierResponse += new TSC3.Device.TscMsgDispatcher.OnIptDeviceIdentifierResponse_Delegate(MsgDispatcher_OnIptDeviceIdentifierResponse);
            MsgDispatcher.OnIptDeviceFirmwareResponse += new TSC3.Device.TscMsgDispatcher.OnIptDeviceFirmwareResponse_Delegate(MsgDispatcher_OnIptDeviceFirmwareResponse);
            MsgDispatcher.OnIptProtocolVersionResponse += new TSC3.Device.TscMsgDispatcher.OnIptProtocolVersionResponse_Delegate(MsgDispatcher_OnIptProtocolVersionResponse);
            MsgDispatcher.OnIptIPStatisticResponse += new TSC3.Device.TscMsgDispatcher.OnIptIPStatisticResponse_Delegate(MsgDispatcher_OnIptIPStatisticResponse);
            MsgDispatcher.OnIptPushTargetRegisterRequest += new TSC3.Device.TscMsgDispatcher.OnIptPushTargetRegisterRequest_Delegate(MsgDispatcher_OnIptPushTargetRegisterRequest);
            MsgDispatcher.OnIptPushTargetRegisterResponse += new TscMsgDispatcher.OnIptPushTargetRegisterResponse_Delegate(MsgDispatcher_OnIptPushTargetRegisterResponse);
            MsgDispatcher.OnIptPushTargetDeregisterRequest += new TscMsgDispatcher.OnIptPushTargetDeregisterRequest_Delegate(MsgDispatcher_OnIptPushTargetDeregisterRequest);
            MsgDispatcher.OnIptPushTargetDeregisterResponse += new TscMsgDispatcher.OnIptPushTargetDeregisterResponse_Delegate(MsgDispatcher_OnIptPushTargetDeregisterResponse);
            MsgDispatcher.OnIptPushChannelOpenRequest += new TscMsgDispatcher.OnIptPushChannelOpenRequest_Delegate(MsgDispatcher_OnIptPushChannelOpenRequest);
            MsgDispatcher.OnIptPushChannelOpenResponse += new TscMsgDispatcher.OnIptPushChannelOpenResponse_Delegate(MsgDispatcher_OnIptPushChannelOpenResponse);
            MsgDispatcher.OnIptPushChannelCloseRequest += new TscMsgDispatcher.OnIptPushChannelCloseRequest_Delegate(MsgDispatcher_OnIptPushChannelCloseRequest);
            MsgDispatcher.OnIptPushChannelCloseResponse += new TscMsgDispatcher.OnIptPushChannelCloseResponse_Delegate(MsgDispatcher_OnIptPushChannelCloseResponse);
            MsgDispatcher.OnIptPushDataTransferRequest += new TscMsgDispatcher.OnIptPushDataTransferRequest_Delegate(MsgDispatcher_OnIptPushDataTransferRequest);
            MsgDispatcher.OnIptPushTargetNamelistRequest += new TscMsgDispatcher.OnIptPushTargetNameListRequest_Delegate(MsgDispatcher_OnIptPushTargetNameListRequest);
            MsgDispatcher.OnIptPushTargetNamelistResponse += new TscMsgDispatcher.OnIptPushTargetNamelistResponse_Delegate(MsgDispatcher_OnIptPushTargetNameListResponse);
            MsgDispatcher.OnIptPushDataTransferResponse += new TscMsgDispatcher.OnIptPushDataTransferResponse_Delegate(MsgDispatcher_OnIptPushDataTransferResponse);
            MsgDispatcher.OnIptMaintenanceResponse += new TscMsgDispatcher.OnIptMaintenanceResponse_Delegate(MsgDispatcher_OnIptMaintenanceResponse);
            MsgDispatcher.OnIptLogoutResponse += new TscMsgDispatcher.OnIptLogoutResponse_Delegate(MsgDispatcher_OnIptLogoutResponse);
            MsgDispatcher.OnIptConnectionOpenRequest += new TscMsgDispatcher.OnIptConnectionOpenRequest_Delegate(MsgDispatcher_OnIptConnectionOpenRequest);
            MsgDispatcher.OnIptConnectionOpenResponse += new TSC3.Device.TscMsgDispatcher.OnIptConnectionOpenResponse_Delegate(MsgDispatcher_OnIptConnectionOpenResponse);
            MsgDispatcher.OnIptConnectionCloseRequest += new TSC3.Device.TscMsgDispatcher.OnIptConnectionCloseRequest_Delegate(MsgDispatcher_OnIptConnectionCloseRequest);
            MsgDispatcher.OnIptConnectionCloseResponse += new TSC3.Device.TscMsgDispatcher.OnIptConnectionCloseResponse_Delegate(MsgDispatcher_OnIptConnectionCloseResponse);
            MsgDispatcher.OnIptWtgRequest += new TSC3.Device.TscMsgDispatcher.OnIptWtgRequest_Delegate(MsgDispatcher_OnIptWtgRequest);
            MsgDispatcher.OnIptUnknownCommandResponse += new TSC3.Device.TscMsgDispatcher.OnIptUnknownCommandResponse_Delegate(MsgDispatcher_OnIptUnknownCommandResponse);
            MsgDispatcher.OnIptNetworkStatusRequest += new TSC3.Device.TscMsgDispatcher.OnIptNetworkStatusRequest_Delegate(MsgDispatcher_OnIptNetworkStatusRequest);
            MsgDispatcher.OnIptDeviceAuthenticationRequest += new TSC3.Device.TscMsgDispatcher.OnIptDeviceAuthenticationRequest_Delegate(MsgDispatcher_OnIptDeviceAuthenticationRequest);
            MsgDispatcher.OnIptDeviceTimeRequest += new TSC3.Device.TscMsgDispatcher.OnIptDeviceTimeRequest_Delegate(MsgDispatcher_OnIptDeviceTimeRequest);
            MsgDispatcher.OnIptTracerouteRequest += new TscMsgDispatcher.OnIptTracerouteRequest_Delegate(MsgDispatcher_OnIptTracerouteRequest);
            MsgDispatcher.OnIptTracerouteResponse += new TscMsgDispatcher.OnIptTracerouteResponse_Delegate(MsgDispatcher_OnIptTracerouteResponse);
            
            //send parser messages
            MsgDispatcher.OnDEVIDRQU += new TSC3.Device.TscMsgDispatcher.OnDEVIDRQU_Delegate(MsgDispatcher_OnDEVIDRQU);
            MsgDispatcher.OnLOGINRSP += new TSC3.Device.TscMsgDispatcher.OnLOGINRSP_Delegate(MsgDispatcher_OnLOGINRSP);
            MsgDispatcher.OnFWVERRQU += new TSC3.Device.TscMsgDispatcher.OnFWVERRQU_Delegate(MsgDispatcher_OnFWVERRQU);
            MsgDispatcher.OnPVERRQU += new TSC3.Device.TscMsgDispatcher.OnPVERRQU_Delegate(MsgDispatcher_OnPVERRQU);
            MsgDispatcher.OnIPSTATRQU += new TSC3.Device.TscMsgDispatcher.OnIPSTATRQU_Delegate(MsgDispatcher_OnIPSTATRQU);
            MsgDispatcher.OnTERMRQU += new TSC3.Device.TscMsgDispatcher.OnTERMRQU_Delegate(MsgDispatcher_OnTERMRQU);
            MsgDispatcher.OnIptPublicLoginResponse += new TSC3.Device.TscMsgDispatcher.OnIptPublicLoginResponse_Delegate(MsgDispatcher_OnIptPublicLoginResponse);
            MsgDispatcher.OnIptScrambledLoginResponse += new TSC3.Device.TscMsgDispatcher.OnIptScrambledLoginResponse_Delegate(MsgDispatcher_OnIptScrambledLoginResponse);
            MsgDispatcher.OnIptDeviceIdentifierRequest += new TSC3.Device.TscMsgDispatcher.OnIptDeviceIdentifierRequest_Delegate(MsgDispatcher_OnIptDeviceIdentifierRequest);
            MsgDispatcher.OnIptDeviceFirmwareRequest += new TSC3.Device.TscMsgDispatcher.OnIptDeviceFirmwareRequest_Delegate(MsgDispatcher_OnIptDeviceFirmwareRequest);
            MsgDispatcher.OnIptProtocolVersionRequest += new TSC3.Device.TscMsgDispatcher.OnIptProtocolVersionRequest_Delegate(MsgDispatcher_OnIptProtocolVersionRequest);
            MsgDispatcher.OnIptIPStatisticRequest += new TSC3.Device.TscMsgDispatcher.OnIptIPStatisticRequest_Delegate(MsgDispatcher_OnIptIPStatisticRequest);
            MsgDispatcher.OnIptMaintenanceRequest += new TSC3.Device.TscMsgDispatcher.OnIptMaintenanceRequest_Delegate(MsgDispatcher_OnIptMaintenanceRequest);
            
            // The timers are only created here, with no interval set and not started. A
            // System.Timers.Timer starts disabled with a 100 ms default interval, so code
            // elsewhere must set Interval and start them.
            DevIdTimer = new System.Timers.Timer();
            // Elapsed runs on a thread-pool thread, not on the socket thread. These handlers can
            // therefore overlap with message handling and with each other, which is why shared
            // state here is guarded by locks.
            DevIdTimer.Elapsed += new ElapsedEventHandler(DevIdTimer_Elapsed);

            // The watchdog timer has the same threading rules as the device-id timer. Its handler
            // may run while a watchdog message is being processed, which is what WdtLock is there
            // to serialise.
            WDT_Timer = new System.Timers.Timer();
            WDT_Timer.Elapsed += new ElapsedEventHandler(WDT_Timer_Elapsed);

            // This timer belongs to received data. Restarting it whenever data arrives keeps it
            // from elapsing while the link is active.
            LastDataReceivedTimer = new System.Timers.Timer();
            LastDataReceivedTimer.Elapsed += new ElapsedEventHandler(LastDataReceivedTimer_Elapsed);
        }

        /// <summary>
        /// Closed is read and written under closed_lock, so a value set on one thread is seen on
        /// another. A check followed by a set is still two separate locked steps, not one atomic
        /// operation.
        /// </summary>
        public bool Closed
        {
            get
            {
                // The lock makes the read of closed visible across threads. The value may change
                // right after the lock is released.
                lock (closed_lock)
                {
                    return closed;
                }
            }
            set
            {
                lock (closed_lock)
                {
                    closed = value;
                }
            }
        }

        /// <summary>
        /// Raised follows the same locking rule as Closed, with its own lock. Setting it and then
        /// acting on it is not atomic.
        /// </summary>
        public bool Raised
        {
            get
            {
                lock (raised_lock)
                {
                    return raised;
                }
            }
            set
            {
                lock (raised_lock)
                {
                    raised = value;
                }
            }
        }

        /// <summary>
        /// This constructor and the next leave all setup to SetupTscDevice. They do not run the
        /// wiring in the parameterless constructor, because C# runs only one constructor body
        /// unless it is chained with this().
        /// </summary>
        public TscDevice(bool needs_parser)
        {
            SetupTscDevice(needs_parser);
        }

        /// <summary>
        /// The buffer size is handed to the xClientTCP base before SetupTscDevice runs, so setup
        /// already sees the base built with that size.
        /// </summary>
        public TscDevice(bool needs_parser, int buffersize) : base(buffersize)
        {
            SetupTscDevice(needs_parser);
        }
        #endregion
    }
}
