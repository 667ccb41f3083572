/*
 * Base class for a named endpoint. It owns a receive queue and a BackgroundWorker that pops
 * messages and passes each one to the subclass's OnRecvMsg. It sends by stamping its own address
 * and forwarding to the MsgController that set its mctrl at registration, so an unregistered node
 * sends nothing. Start enables the queue and launches the loop, Stop cancels the worker and wakes
 * the blocked Pop, and Renew replaces the worker so that Start can run again. Enabled gates both
 * sending and dispatch.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonData
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class MsgNode
    {
        private string addr = "";
        public MsgController mctrl;
        public SyncQueue<Msg> recvQ = new SyncQueue<Msg>("MsgNode");
        private BackgroundWorker recvQ_Worker = new BackgroundWorker();
        
        public int LogMode = 1;

        public bool Enabled = true;

        /// <summary>
        /// クラスのコンストラクタ
        /// </summary>
        /// <param name="_addr">ノード名（アドレス）文字列</param>
        public MsgNode(string _addr)
        {
            addr = _addr;
            recvQ.SetName(addr);
            recvQ_Worker.DoWork += new DoWorkEventHandler(recvQ_Worker_DoWork);
            recvQ_Worker.WorkerSupportsCancellation = true;
            recvQ_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// A BackgroundWorker that is still busy rejects RunWorkerAsync, so Renew stops the node,
        /// unhooks the old worker and builds a new one. recvQ.Renew clears the abort flag and the
        /// items. Renew does not start the node; call Start afterwards.
        /// </summary>
        public void Renew()
        {
            Stop();
            recvQ_Worker.CancelAsync();
            recvQ_Worker.DoWork -= new DoWorkEventHandler(recvQ_Worker_DoWork);
            recvQ_Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);

            recvQ.Renew();
            recvQ_Worker = new BackgroundWorker();
            recvQ_Worker.DoWork += new DoWorkEventHandler(recvQ_Worker_DoWork);
            recvQ_Worker.WorkerSupportsCancellation = true;
            recvQ_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Logs the queue state on exit. DoWork never sets e.Cancel, so the printed Cancelled value
        /// is False even after a Stop.
        /// </summary>
        private void recvQ_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Console.WriteLine(recvQ.ToString() + " THREAD END");
            if (e != null)
            {
                if (e.Error != null)
                {
                    Console.WriteLine("E" + e.Error.StackTrace);
                }
                Console.WriteLine("C" + e.Cancelled);
            }
        }
        /// <summary>
        /// ノード名（アドレス）プロパティ
        /// </summary>
        public string Address
        {
            get
            {
                return addr;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="fast"></param>
        public void PushMsg(Msg msg, bool fast)
        {
            recvQ.Push(msg, fast);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Msg PopMsg()
        {
            return recvQ.Pop();
        }
        /// <summary>
        /// 
        /// </summary>
        public ManualResetEvent MsgNodeReadyEvent = new ManualResetEvent(false);
        /// <summary>
        /// 
        /// </summary>
        public virtual void Start()
        {
            // The abort flag must be cleared before the loop starts; otherwise Pop would return
            // default at once and the loop would spin without blocking.
            recvQ.EnableAsync();
            recvQ_Worker.RunWorkerAsync();
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual void Stop()
        {
            // CancelAsync comes first so that when AbortAsync wakes Pop and Pop returns null, the
            // loop already sees the cancellation and never passes that null to OnRecvMsg.
            recvQ_Worker.CancelAsync();
            recvQ.AbortAsync();
            recvQ.Clear();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="destination"></param>
        public bool PostMsg(Msg msg, string destination)
        {
            try
            {
                // Returns false if the node is disabled or not registered with a controller.
                if (Enabled && mctrl != null)
                {
                    msg.SourceAddr = Address;
                    msg.DestinationAddr = destination;
                    return mctrl.PostMsg(msg, destination);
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
        public bool PostMsgFast(Msg msg, string destination)
        {
            try
            {
                if (Enabled && mctrl != null)
                {
                    msg.SourceAddr = Address;
                    msg.DestinationAddr = destination;
                    return mctrl.PostMsgFast(msg, destination);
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
        void recvQ_Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Signals once the loop is running. Nothing shown resets the event, so after a Stop it
            // stays signalled.
            MsgNodeReadyEvent.Set();

            BackgroundWorker worker = sender as BackgroundWorker;
            while (worker.CancellationPending == false)
            {
                try
                {

                    Msg msg = PopMsg();

                    // Cancellation is checked again after Pop, because Pop returns default(T) when
                    // it is woken by AbortAsync.
                    if (worker.CancellationPending == false)
                        RecvMsg(msg);
                }
                catch
                {
                }
            }
        }
        private void RecvMsg(Msg msg) {
            // A message popped while the node is disabled is discarded, not kept for later.
            if (Enabled)
                OnRecvMsg(msg);
        }
        public abstract void OnRecvMsg(Msg msg);

    }
}
