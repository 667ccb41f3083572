/*
 * Carries messages between nodes in one process. Each MsgNode registers with a MsgController under
 * its address. Posting looks up the destination node under a lock and pushes the Msg into that
 * node's queue. Each node's background worker pops queued messages and hands them to the node's
 * OnRecvMsg. A node can only post after RegisterMsgNode has set its mctrl, and it only receives
 * after Start has been called. Job ties an id to a node, and JobIDgenerator hands out nonzero ids.
 */
using System;
using System.Collections.Generic;
using TscTypes;

namespace TSC3.lib.io
{
    /// <summary>
    /// Access to Core Message Transfer Service
    /// </summary>
    public abstract class Job
    {
        /// <summary>
        /// TSC-Job-ID
        /// </summary>
        public ulong JobID;
        /// <summary>
        /// Node the job was created for, set by the constructor; derived jobs can post replies
        /// through it.
        /// </summary>
        protected MsgNode Env;
        public string SrcAddr;
        public ulong JobSrcId;

        /// <summary>
        /// Receive Msg from LogicController
        /// </summary>
        /// <param name="msg"></param>
        /// <returns>False, if Job is completed and can be deleted</returns>
        public abstract bool ProcessMsg(Msg msg);

        /// <summary>
        /// Called if job is aborted by caller thread
        /// </summary>
        /// <returns>False, if Job is completed and can be deleted</returns>
        public abstract bool Cancel();


        /// <summary>
        /// Stores only the id and the node; SrcAddr and JobSrcId stay at their defaults until a
        /// caller sets them.
        /// </summary>
        public Job(ulong id, MsgNode env)
        {
            this.JobID = id;
            this.Env = env;
        }

    }

    /// <summary>
    /// Each instance keeps its own counter, so two generators hand out the same sequence.
    /// </summary>
    public class JobIDgenerator
    {
        private ulong id = 0;

        /// <summary>
        /// Increments before returning, so the first call yields 1. When the counter reaches
        /// ulong.MaxValue it is reset to 1, so neither 0 nor MaxValue is ever returned. For
        /// example, with id at MaxValue-1 the next call returns 1.
        /// </summary>
        public ulong getID()
        {
            // 0 kennt der Sender nicht als Maessage-Source
            id++;
            if (id == ulong.MaxValue)
                id = 1;
            return id;
        }

    }

    /// <summary>
    /// Msg to send in MsgController (Message Transfer Service)
    /// </summary>
    public class Msg
    {
        /// <summary>
        /// Both addresses start empty; MsgNode.PostMsg fills in SourceAddr, and
        /// MsgController.PostMsg fills in DestinationAddr before queueing.
        /// </summary>
        public string DestinationAddr = "";
        public string SourceAddr = "";
        public eCommandID CommandID;
        public ulong JobId;

        //Supply some generical variables
        public object obj;
        public string data = "";
        public string data2 = "";

        public int iData1;
        public int iData2;
        public int iData3;
        public int iData4;
        public int iData5;

        public string sData = "";
        public string sData1 = "";
        public string sData2 = "";
        public string sData3 = "";
        public string sData4 = "";

        /// <summary>
        /// The array reference is stored as passed, so later changes by the sender are visible to
        /// the receiver.
        /// </summary>
        public byte[] dataBlock;

        public byte seq;

        //String constructors
        public Msg(string _data )
        {
             
            // CommandID keeps the enum's default value here, as it does in every constructor
            // without a command argument.
            data = _data;
        }
       
        public Msg(eCommandID _cmd)
        {
            CommandID = _cmd;
        }

        public Msg(eCommandID _cmd, object _obj)
        {
            CommandID = _cmd;
            obj = _obj;
        }

        public Msg(eCommandID _cmd, ulong _JobId, object _obj)
        {
            CommandID = _cmd;
            obj = _obj;
            JobId = _JobId;
        }

        // cmd + string data
        public Msg(eCommandID _cmd, string _data, string _data2)
        {
            CommandID = _cmd;
            data = _data;
            data2 = _data2;
        }

        // only string data
        public Msg(string _data, string _data2)
        {
            data = _data;
            data2 = _data2;
        }

        // integer constructor
        public Msg(int _iData1, int _iData2, int _iData3, int _iData4, int _iData5, byte[] _dataBlock)
        {
            // This constructor leaves CommandID, the addresses and all string fields at their
            // defaults.
            iData1 = _iData1;
            iData2 = _iData2;
            iData3 = _iData3;
            iData4 = _iData4;
            iData5 = _iData5;

            dataBlock = _dataBlock; 
        }


        public Msg(string _sData, int _iData1, int _iData2)
        {
            sData = _sData;
            iData1 = _iData1;
            iData2 = _iData2;
        }


        /// <summary>
        /// Produces a one-line description for logging, picking the fields to show from CommandID.
        /// For the login request and response, obj must be a result whose obj is a
        /// DeviceInformation. For the channel-info request, obj must be a boxed long, because an
        /// unboxing cast to long fails on any other boxed type. Unlisted commands print only the
        /// command.
        /// </summary>
        public override string ToString()
        {
            DeviceInformation di;

            switch ( CommandID)
            {
                //String Constructors
                case eCommandID.EV_QUERY_LOGIN_REQUEST:
                    di = (DeviceInformation)((result)obj).obj;
                    return "cmd=" + CommandID.ToString() + ", user=" +di.devicename;

                case eCommandID.EV_QUERY_LOGIN_RESPONSE:
                    di = (DeviceInformation)((result)obj).obj;
                    return "cmd=" + CommandID.ToString() + ", user=" + di.devicename;

                case eCommandID.EV_GETCHANNELINFO_REQUEST:
                    return "cmd=" + CommandID.ToString() + ", Chn=" + (long)obj;

                case eCommandID.EV_GETCHANNELINFO_RESPONSE:
                    return "cmd=" + CommandID.ToString() + ", G1=" + data + " G2=" + data2;

                case eCommandID.EV_INITIALIZEGATE_REQUEST:
                    return "cmd=" + CommandID.ToString() + ", GateName=" + data;

                case eCommandID.EV_GETGATESTATUS_REQUEST:
                    return "cmd=" + CommandID.ToString() + ", GateName=" + data;

                case eCommandID.EV_GETGATESTATUS_RESPONSE:
                    return "cmd=" + CommandID.ToString() + ", GateName=" + data;

                default: 
                    return "cmd=" + CommandID.ToString();
            }
        }
    }

    /// <summary>
    /// Message Controller
    /// </summary>
    public class MsgController
    {
        /// <summary>
        /// Maps each address to its node. The dictionary also serves as the lock for registration,
        /// removal and posting.
        /// </summary>
        private Dictionary<String, MsgNode> MsgNodes = new Dictionary<String, MsgNode>();

        public MsgController()
        {

        }

        /// <summary>
        /// Registering an address that is already present replaces the earlier node in the map, and
        /// that node keeps its mctrl. The method returns true in every case.
        /// </summary>
        public bool RegisterMsgNode(MsgNode node)
        {

            lock (MsgNodes)
            { 
                MsgNodes[node.Address] = node;
                node.mctrl = this;
                return true;
            }
        }

        /// <summary>
        /// Removes by the node's current address. Clearing mctrl makes the node's own PostMsg
        /// return false from then on.
        /// </summary>
        public void UnregisterMsgNode(MsgNode node)
        {
            lock (MsgNodes)
            {
  
            MsgNodes.Remove(node.Address);
               node.mctrl = null;
            }
        }

        /// <summary>
        /// The lookup and the push happen under one lock, so a node cannot be unregistered between
        /// finding it and queueing to it. For an unknown destination nothing is changed and false
        /// is returned.
        /// </summary>
        private bool PostMsg(Msg msg, string destination, bool fast)
        {
            lock (MsgNodes)
            {
                MsgNode node;
                if (MsgNodes.TryGetValue(destination, out node))
                {
                    msg.DestinationAddr = destination;
                    node.PushMsg(msg, fast);
                    return true;
                }
                else
                    return false;
            }
        }

        public bool PostMsg(Msg msg, string destination)
        {
            return PostMsg(msg, destination, false);
        }

        /// <summary>
        /// Same as PostMsg, but passes true as the fast flag to the destination queue's Push.
        /// </summary>
        public bool PostMsgFast(Msg msg, string destination)
        {
            return PostMsg(msg, destination, true);
        }

    }



    /// <summary>
    /// Message Node
    /// </summary>
    public abstract class MsgNode
    {
        /// <summary>
        /// MsgController of this node
        /// </summary>
        public MsgController mctrl;

        public delegate void LogDelegate(MsgNode node, string txt);

        /// <summary>
        /// When no handler is attached, Log(string) writes to the console instead.
        /// </summary>
        public event LogDelegate OnLog;

        /// <summary>
        /// Fixed at construction and used as the key in the controller's map.
        /// </summary>
        private string addr = "";

        /// <summary>
        /// Box for all incoming Messages
        /// </summary>
        public xSocket.SyncQueue<Msg> recvQ = new xSocket.SyncQueue<Msg>("MsgNode");

        /// <summary>
        /// Thread that drains recvQ; it runs only after Start.
        /// </summary>
        System.ComponentModel.BackgroundWorker recvQ_Worker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// Any value above zero enables Log(string); zero or below silences it.
        /// </summary>
        public int LogMode = 1;

        /// <summary>
        /// Set once the worker thread has begun, so other threads can wait on it before posting.
        /// Nothing in this class resets it.
        /// </summary>
        public System.Threading.ManualResetEvent MsgNodeReadyEvent = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Only wires the worker's handlers; Start must be called before any queued message is
        /// handled.
        /// </summary>
        public MsgNode(string _addr)
        {
            addr = _addr;
            recvQ.SetName(addr);
            recvQ_Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(recvQ_Worker_DoWork);
            recvQ_Worker.WorkerSupportsCancellation = true;
            recvQ_Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);
        }



        /// <summary>
        /// Writes the queue name, any error stack trace and the cancel flag to the console when the
        /// worker ends.
        /// </summary>
        void recvQ_Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            System.Console.WriteLine(recvQ.ToString() + "  THREAD END");
            if (e.Error != null)
                System.Console.WriteLine("E" + e.Error.StackTrace);
            System.Console.WriteLine("C" + e.Cancelled);
        }
        

        /// <summary>
        /// Address of this node
        /// </summary>
        public string Address
        {
            get { return addr; }
        }
        
        /// <summary>
        /// Put message in recvQ
        /// </summary>
        /// <param name="msg"></param>
        public void PushMsg(Msg msg, bool fast)
        {
            // Passes the fast flag straight to the queue's Push.
            recvQ.Push(msg, fast);
        }

        /// <summary>
        /// Timedelayed Pop message from recvQ
        /// </summary>
        /// <returns></returns>
        public Msg PopMsg()
        {
            // Called only from the worker loop here; whatever the queue returns goes to OnRecvMsg
            // unless cancellation is pending.
            return recvQ.Pop();
        }


        /// <summary>
        /// Starts MsgNode
        /// </summary>
        public virtual void Start()
        {
            // The queue is switched to async mode before the worker starts popping from it.
            recvQ.EnableAsync();
            recvQ_Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Stops MsgNode
        /// </summary>
        public virtual void Stop()
        {
            // The cancel flag is set first, so the worker loop exits on its next check. Clear then
            // discards messages that were still waiting, and they are never handled.
            recvQ_Worker.CancelAsync();
            recvQ.AbortAsync();
            recvQ.Clear();
        }
        

        /// <summary>
        /// Post Msg to another MsgNode using Core Message Transfer Service
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="destination"></param>
        /// <returns>True, if successfull</returns>
        public bool PostMsg(Msg msg, string destination)
        {
            // Stamps both addresses before forwarding. Returns false if the node is not registered
            // or the destination address is unknown.
            if (mctrl != null)
            {
                msg.SourceAddr = Address;
                msg.DestinationAddr = destination;
                return mctrl.PostMsg(msg, destination);
            }
            return false;
        }


        /// <summary>
        /// Post Msg to another MsgNode using Core Message Transfer Service
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="destination"></param>
        /// <returns>True, if successfull</returns>
        public bool PostMsgFast(Msg msg, string destination)
        {
            // Same as PostMsg, but the message goes through the controller's fast path.
            if (mctrl != null)
            {
                msg.SourceAddr = Address;
                msg.DestinationAddr = destination;
                return mctrl.PostMsgFast(msg, destination);
            }
            return false;
        }



        void recvQ_Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Signals readiness from the worker thread itself, before the first Pop.
            MsgNodeReadyEvent.Set();
            
            System.ComponentModel.BackgroundWorker wrk = (System.ComponentModel.BackgroundWorker)sender;

            while (!wrk.CancellationPending)
            {
                Msg msg = PopMsg();

                // Checked again after Pop, so a message obtained after Stop is dropped rather than
                // handled.
                if (!wrk.CancellationPending)
                    RecvMsg(msg);
            }
        }


        private void RecvMsg(Msg msg)
        {
            OnRecvMsg(msg);
        }

        /// <summary>
        /// Runs on the worker thread, so a derived node handles its messages one at a time.
        /// </summary>
        public abstract void OnRecvMsg(Msg msg);


        public void Log(string txt)
        {
            if (LogMode > 0)
            {
                // Prefixes the node address, for example "gate1 started" when the address is
                // "gate1" and the text is "started".
                txt = Address + " " + txt;

                if (OnLog != null)
                    OnLog(this, txt);
                else
                    Console.WriteLine(txt);
             }
        }




         // ------------ debug output ----------

        public bool Log(eTLevel iTraceLevel, int iModule, int iEventID, string sGateName, int iGateStatus, int iConnectionStatus, int iGatewayStatus, string sMessage)
        {
            String s = "";

            String sTraceLevel = "";
            
            // A fresh debug_info is created on every call, and its DebugState decides whether
            // anything is written.
            debug_info di = new debug_info();
            // The trace line is written only when the state is DebugOn. In every other case
            // nothing is written, and the method still returns true.
            switch (di.DebugState)
            {
                case debug_info.eDebug.DebugOn:
                    // A level not listed below leaves sTraceLevel empty, and the line is still
                    // written.
                    switch (iTraceLevel)
                    {
                        case eTLevel.Fatal:
                            sTraceLevel = "Fatal";
                            break;

                        case eTLevel.Error:
                            sTraceLevel = "Error";
                            break;

                        case eTLevel.Warning:
                            sTraceLevel = "Warning";
                            break;

                        case eTLevel.Info:
                            sTraceLevel = "Info";
                            break;

                        case eTLevel.Debug:
                            sTraceLevel = "Debug";
                            break;

                        case eTLevel.ProtCmd:
                            sTraceLevel = "ProtCmd";
                            break;

                        case eTLevel.DataApp:
                            sTraceLevel = "DataApp";
                            break;

                        case eTLevel.ProtInt:
                            sTraceLevel = "ProtInt";
                            break;

                        case eTLevel.DataInt:
                            sTraceLevel = "DataCmd";
                            break;
                    }

                    // For example, Error, module 2, event 5, gate "G1", statuses 1, 0 and 3, and
                    // text "x" give
                    // "Level:Error:Module:2:EventID:5:GateStatus:1:ConnectionStatus:0:GatewayStatus:3:Gatename:G1:Msg:x".
                    s = "Level:" + sTraceLevel + ":Module:" + iModule + ":EventID:" +
                        iEventID + ":GateStatus:" + iGateStatus + ":ConnectionStatus:" + iConnectionStatus + ":GatewayStatus:" +
                        iGatewayStatus + ":Gatename:" + sGateName + ":Msg:" + sMessage;

                    Console.WriteLine(s);
                    
                    break;

                case debug_info.eDebug.DebugOff:
                    break;
            }

            return true;
        }


        /// <summary>
        /// Resolves this machine's own host name through DNS and compares each address's string
        /// form for exact equality with the argument. It returns true on the first match and false
        /// if none of the addresses match.
        /// </summary>
        public Boolean PCContainsIP(String IPAdresse)
        {
            System.Net.IPHostEntry ipH = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            for (int i = 0; i < ipH.AddressList.Length; i++)
            {
                if (ipH.AddressList[i].ToString().Equals(IPAdresse))
                    return true;
            }

            return false;
        }



    }

}
