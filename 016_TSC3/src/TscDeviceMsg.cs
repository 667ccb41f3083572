/*
 * Parameter objects passed with device messages, plus two single-shot timeout timers. Each
 * MsgParam class names the TscDevice that a request, response or timeout belongs to, and carries
 * that message's fields. Most of the Ipt classes add a byte seq, so a response can carry the same
 * sequence number as its request. ResponseTimer captures device, job ID, sequence number and
 * itself when started, and hands all four to OnTimeOut; these are the same four fields
 * MsgParam_ResponseTimerTimeOut holds. NodeRspTimer times out in the same way but passes no
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Timers;
using TSC3.lib.io;
using TscTypes;
using TSC3.Device;


namespace TSC3
{
    class MsgParam_IptPushTargetNameListRequest
    {
        public TscDevice device;
        /// <summary>
        /// String fields start as empty strings, so an unassigned one reads as empty rather than
        /// null; device and other reference fields still default to null.
        /// </summary>
        public string sTargetName="";
        public string sAccount="";
        public string sNumber="";
        public string sVersion="";
        public string sDeviceID="";
        public byte seq;

    }

    class MsgParam_IptPushTargetRegisterRequest
    {
 
        public TscDevice device;
        public string targetName=""; 
        public int maxPacketSize;
        public int maxWindowSize;

    }

    class MsgParam_IptPushTargetDeregisterRequest
    {
        public TscDevice device;
        public string targetName="";
    }

    class MsgParam_IptPushChannelCloseResponse
    {
        public TscDevice device;
        public int response;
        public long PushChannelNumber;
    }

    class MsgParam_IptPushChannelCloseRequest
    {
        public TscDevice device;
        public long PushChannelNumber;
    }

    class MsgParam_OnIptPushDataTransferResponse
    {
        public TscDevice device;
        public int response;
        public int status;
        public int blockNumber;
        public long channelNumber;
        public int dataSourceId;


    }

    class MsgParam_OnIptPushDataTransferRequest
    {
        public TscDevice device;
        public int status;
        public int blockNumber;
        public long channelNumber;
        public int dataSourceId;

        /// <summary>
        /// ArraySize is a separate field from dataBlock; nothing in this class keeps it equal to
        /// dataBlock.Length.
        /// </summary>
        public int ArraySize;
        public byte[] dataBlock;

    }
    class MsgParam_IptPushChannelOpenRequest
    {
        public TscDevice device;
        public PushTargetNameReq target;
        public int ackTimeout;
    }

    class MsgParam_LOGOUTRQU
    {
        public TscDevice device;
        public int Reason;

    }

 
    /// <summary>
    /// TimerRef identifies the timer that fired, matching the last argument of
    /// ResponseTimer.OnTimeOut.
    /// </summary>
    class MsgParam_ResponseTimerTimeOut
    {
        public TscDevice device;
        public ulong JobId;
        public byte SequenceNr;
        public ResponseTimer TimerRef;
    }

    /// <summary>
    /// Identifies its device by name and OldNodeName rather than by a TscDevice reference, unlike
    /// the other timeout parameters.
    /// </summary>
    class MsgParam_DevCutResponseTimerTimeOut
    {
        public string devicename;
        public string OldNodeName;
        public DevCutResponseTimer TimerRef;
    }

    class MsgParam_DataWdtTimeout
    {
        public TscDevice device;
    }

    class MsgParam_WatchdogTimeout
    {
        public TscDevice device;
    }

    class MsgParam_Watchdog
    {
        public TscDevice device;
    }
    class MsgParam_DEVIDRSP
    {
        public TscDevice device;
        public string DeviceID;
    }

    class MsgParam_IptDeviceIdentifierResponse
    {
        public TscDevice device;
        public string deviceID;
        public byte seq;
    }

    class MsgParam_TERMRQU
    {
        public TscDevice device;
    }
    class MsgParam_TERMRSP
    {
        public TscDevice device;
        public int response;
    }

    class MsgParam_CONNRSP
    {
        public TscDevice device;
        public int response;
    }

    class MsgParam_CONNRQU
    {
        public TscDevice device;
        public string PhoneNumber;
    }

    class MsgParam_Close
    {
        public TscDevice device;
    }

    class MsgParam_Login
    {
        public TscDevice device;
        public string user;
        public string passwd;
        public string ip;
        public byte sequence;
    }

	class MsgParam_CUT_SingleCS
	{
		public TscDevice device;
	}
    
    class MsgParam_IptConnectionCloseResponse
    {
        public TscDevice device;
        public int response;
        public byte seq;
    }

    class MsgParam_IptConnectionCloseRequest
    {
        public TscDevice device;
        public byte seq;

    }

    class MsgParam_IptConnectionOpenResponse
    {
        public TscDevice device;
        public int response;
        public byte seq;

    }

    class MsgParam_IptConnectionOpenRequest
    {
        public TscDevice device;
        public byte seq;
        public string number="";
    }


    /// <summary>
    /// Single-shot timeout without context: Start arms it, and the first elapse disarms it and
    /// raises OnTimeOut with no arguments.
    /// </summary>
    public class NodeRspTimer
    {
        /// <summary>
        /// The value is in milliseconds because Start passes its interval straight to
        /// Timer.Interval.
        /// </summary>
        public const int defaultintervall = 60000; // 60 sec.

        private System.Timers.Timer ResponseTimeoutTimer;
        public delegate void OnTimeOutDelegate();
        public event OnTimeOutDelegate OnTimeOut;

     
        public NodeRspTimer()
        {
        }

        /// <summary>
        /// Each call disposes any earlier timer and builds a new one, so restarting replaces the
        /// pending timeout instead of adding a second. The interval is in milliseconds and must be
        /// positive, since Timer.Interval throws ArgumentException otherwise.
        /// </summary>
        public void Start(int interval)
        {
            if (ResponseTimeoutTimer != null)
                ResponseTimeoutTimer.Dispose();
            ResponseTimeoutTimer = new System.Timers.Timer();
            ResponseTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(ResponseTimeoutTimer_Elapsed);
            ResponseTimeoutTimer.Interval = interval;
            ResponseTimeoutTimer.Enabled = true;
        }

        /// <summary>
        /// Only disables the timer; the timer object stays allocated until the next Start disposes
        /// it.
        /// </summary>
        public void Stop()
        {
            ResponseTimeoutTimer.Enabled = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread, because no SynchronizingObject is set. Disabling the timer
        /// first turns the auto-resetting timer into a single shot. The null check skips raising
        /// the event when nobody has subscribed.
        /// </summary>
        void ResponseTimeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ResponseTimeoutTimer.Enabled = false;
            if (OnTimeOut != null)
                OnTimeOut();
        }
    }

    

 
    /// <summary>
    /// Single-shot timeout bound to one request: Start records device, job ID and sequence number,
    /// and OnTimeOut passes them back together with the timer itself.
    /// </summary>
    public class ResponseTimer
    {
        private TscDevice device_ref;
        private UInt64 JobId;
        private byte SequenceNr;
        private ResponseTimer TimerRef;
        private System.Timers.Timer ResponseTimeoutTimer;

        public delegate void OnTimeOutDelegate(TscDevice device, UInt64 JobId, byte SequenceNr, ResponseTimer TimerRef);
        public event OnTimeOutDelegate OnTimeOut;

        public ResponseTimer()
        {
        }

        /// <summary>
        /// Like NodeRspTimer.Start, it replaces any earlier timer, and it also overwrites the
        /// stored device, job and sequence, so a restart reports only the latest request. Example:
        /// Start(dev, 7, 3, 30000) raises OnTimeOut(dev, 7, 3, this) once after 30000 ms, unless
        /// Stop is called first.
        /// </summary>
        public void Start(TscDevice device, UInt64 JobId_, byte seq_, int interval)
        {
            if (ResponseTimeoutTimer != null)
                ResponseTimeoutTimer.Dispose();
            device_ref = device;
            JobId = JobId_; SequenceNr = seq_;
            // Stored so the elapsed handler can pass the timer itself to subscribers, who can
            // compare it with the timer they started.
            TimerRef = this;
            ResponseTimeoutTimer = new System.Timers.Timer();
            ResponseTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(ResponseTimeoutTimer_Elapsed);
            ResponseTimeoutTimer.Interval = interval;
            ResponseTimeoutTimer.Enabled = true;

        }

        public void Stop()
        {
            ResponseTimeoutTimer.Enabled = false;
        }

        /// <summary>
        /// Same single-shot pattern as NodeRspTimer; the four values passed are the ones saved by
        /// the latest Start.
        /// </summary>
        void ResponseTimeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ResponseTimeoutTimer.Enabled = false;
            if (OnTimeOut != null)
                OnTimeOut(device_ref, JobId, SequenceNr, TimerRef);
        }





    }



    public class MsgParam_SingleMaintWindow
    {
        public TscDevice device;
        public int window;
        public string newAddress="";
    }

	public class MsgParam_IptMaintenanceResponse
	{
        public TscDevice device;
		public int response;
        public byte seq;
	}

    /// <summary>
    /// The counters arrive here as four separate ints, while MsgParam_IptIPStatisticResponse holds
    /// each direction in a single long.
    /// </summary>
    public class MsgParam_IPSTATRSP
    {
        public TscDevice device;
        public int IP_RX_HB;
        public int IP_RX_LB;
        public int IP_TX_HB;
        public int IP_TX_LB;
    }

    public class MsgParam_PVERRSP
    {
        public TscDevice device;
        public int version;
    }

    public class MsgParam_FWVERRSP
    {
        public TscDevice device;
        public string version;
    }

    public class MsgParam_IptIPStatisticResponse
    {
        public TscDevice device;
        public int response;
        public long IP_RX;
        public long IP_TX;
        public byte seq;
    }

    public class MsgParam_IptProtocolVersionResponse
    {
        public TscDevice device;
        public int response;
        public byte seq;
    }

    public class MsgParam_IptDeviceFirmwareResponse
    {
        public TscDevice device;
        public string version;
        public byte seq;
    }


    /// <summary>
    /// Pairs one node name with the names of the gates on it; GateList starts as an empty list, not
    /// null.
    /// </summary>
    public class GatesOnNode
    {
        public string NodeName="";
        public List<string> GateList = new List<string>();
    }

    public class MsgParam_IptProtocolVersionRequest
    {
        public TscDevice device;
        public byte seq;
    }



    public class MsgParam_IptWtgRequest
    {
        public TscDevice device;
        public byte seq;
    }



    

    class MsgParam_DevIdTimeout
    {
        public TscDevice device;
    }

    class MsgParam_IptIPStatisticRequest
    {
        public TscDevice device;
        public int cmd;
        public byte seq;
    }

    class MsgParam_IptDeviceIdentifierRequest
    {
        public TscDevice device;
        public byte seq;
    }

    class MsgParam_IptDeviceTimeRequest
    {
        public TscDevice device;
        public byte seq;
    }
    class MsgParam_IptDeviceFirmwareRequest
    {
        public TscDevice device;
        public byte seq;
    }

    class MsgParam_IptTracerouteRequest
    {
        public TscDevice device;
        public int IPTLink;
        public int TracerouteIndex;
        public int HopCounter;
        public int PushChannelNumber;
        public byte seq;
    }

    class MsgParam_IptDeviceAuthenticationRequest
    {
        public TscDevice device;
        public int cmd;
        public byte seq;
    }

    class MsgParam_IptNetworkStatusRequest
    {
        public TscDevice device;
        public int cmd;
        public byte seq;
    }




    class MsgParam_IptTracerouteResponse
    {
        public TscDevice device;
        public int TracerouteIndex;
        public int HopCounter;
        public byte seq;
    }
    
 
    class MsgParam_IptUnknownCommandResponse
    {
        public TscDevice device;
        public int ukncmd;
        public byte seq;
    }
}
