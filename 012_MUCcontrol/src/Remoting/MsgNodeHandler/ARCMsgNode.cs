using System;
using System.ComponentModel;


namespace MUCcontrol.Remoting.MsgNodeHandler
{
    /// <summary>
    /// <p>Beschreibung:
    /// Abstrakte Klasse zur Behandlung von Nachrichteneingangsereignissen
    /// </p>
    /// </summary>
    public abstract class ARCMsgNode
    {
        /// <summary>
        /// Kontroller des ARC zum Verteilen der Nachrichten.
        /// </summary>
        public ARCMsgController mctrl;
        /// <summary>
        /// Adresse des ARC-Knotens.
        /// </summary>
        private string addr = "";
        /// <summary>
        /// Eingangsnachrichtenwarteschlange.
        /// </summary>
        public SyncQueue<ARCMsg> recvQ = new SyncQueue<ARCMsg>("ARCMsgNode");
        /// <summary>
        /// Thread bearbeitet die Warteschlange.
        /// </summary>
        private BackgroundWorker recvQ_Worker = new BackgroundWorker();
        /// <summary>
        /// Debug-Logging-Flag.
        /// </summary>
        public int LogMode = 1;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="_addr">Adresse des ARC-Knotens</param>
        public ARCMsgNode(string _addr)
        {
            // The address also names the receive queue, which makes its log output traceable per
            // node.
            addr = _addr;
            recvQ.SetName(addr);
            recvQ_Worker.DoWork += new DoWorkEventHandler(recvQ_Worker_DoWork);
            recvQ_Worker.WorkerSupportsCancellation = true;
            recvQ_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Erneuert die Instanzen um den User zu tauschen.
        /// </summary>
        public void Renew()
        {
            // Cancel and clear first so the old worker has nothing left to process before its
            // handlers are detached.
            Stop();
            recvQ_Worker.DoWork -= new DoWorkEventHandler(recvQ_Worker_DoWork);
            recvQ_Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);

            // A fresh worker is needed because a BackgroundWorker cannot be restarted while its
            // previous run is still busy; the queue is renewed with it so no message from the
            // previous user is handed to the new worker.
            recvQ.Renew();
            recvQ_Worker = new BackgroundWorker();
            recvQ_Worker.DoWork += new DoWorkEventHandler(recvQ_Worker_DoWork);
            recvQ_Worker.WorkerSupportsCancellation = true;
            recvQ_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Bearbeitungsthread beendet.
        /// </summary>
        /// <param name="sender">Referenz auf die Instanz</param>
        /// <param name="e">Referenz auf die Nachricht</param>
        private void recvQ_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            System.Console.WriteLine(recvQ.ToString() + "  THREAD END");
            // e.Error is null when the worker ends without an exception.
            System.Console.WriteLine("E" + (e.Error == null ? "" : e.Error.StackTrace));
            System.Console.WriteLine("C" + e.Cancelled);
        }
        
        /// <summary>
        /// Liest die Adresse des ARC-Knotens.
        /// </summary>
        public string Address
        {
            get { return addr; }
        }

        /// <summary>
        /// Empfängt die Nachricht.
        /// </summary>
        /// <param name="msg">Nachricht</param>
        /// <param name="fast">true für ein schnelles Einfügen</param>
        public void PushMsg(ARCMsg msg, bool fast)
        {
            recvQ.Push(msg, fast);
        }

        /// <summary>
        /// Holt die Nachricht aus der Warteschlange.
        /// </summary>
        /// <returns>Nachricht.</returns>
        public ARCMsg PopMsg()
        {
            return recvQ.Pop();
        }

        /// <summary>
        /// Starten.
        /// </summary>
        public virtual void Start()
        {
            // RunWorkerAsync throws if the worker is still busy, so Start must not be called twice
            // without a Renew in between.
            recvQ_Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Stoppen.
        /// </summary>
        public virtual void Stop()
        {
            // CancelAsync only sets a flag; the receive loop checks CancellationPending and ends
            // once it is set.
            recvQ_Worker.CancelAsync();
            recvQ.Clear();
        }

        /// <summary>
        /// Sendet die Nachricht weiter.
        /// </summary>
        /// <param name="msg">Nachricht</param>
        /// <param name="destination">Zieladresse</param>
        /// <returns>true bei Erfolg</returns>
        public bool PostMsg(ARCMsg msg, string destination)
        {
            if (mctrl != null)
            {
                // Source and destination are stamped on the message itself, so a message object
                // posted twice carries only the last addresses.
                msg.SourceAddr = Address;
                msg.DestinationAddr = destination;
                return mctrl.PostMsg(msg, destination);
            }
            else return false;
        }

        /// <summary>
        /// Sendet die Nachricht weiter.
        /// </summary>
        /// <param name="msg">Nachricht</param>
        /// <param name="destination">Zieladresse</param>
        /// <returns>true bei Erfolg</returns>
        public bool PostMsgFast(ARCMsg msg, string destination)
        {
            // Same as PostMsg but through the controller's fast path; without a controller nothing
            // is sent and false is returned.
            if (mctrl != null)
            {
                msg.SourceAddr = Address;
                msg.DestinationAddr = destination;
                return mctrl.PostMsgFast(msg, destination);
            }
            else return false;
        }

        /// <summary>
        /// Bearbeitungsthread für Eingangswarteschlange.
        /// </summary>
        /// <param name="sender">Referenz auf Instanz.</param>
        /// <param name="e">Referenz auf Nachricht.</param>
        private void recvQ_Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            while (!worker.CancellationPending)
            {
                // Pop is expected to block until a message arrives; the loop ends when this
                // worker has been cancelled.
                ARCMsg msg = PopMsg();
                if (worker.CancellationPending)
                {
                    recvQ.Push(msg, true);
                    break;
                }
                RecvMsg(msg);
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Empfängt die Nachricht.
        /// </summary>
        /// <param name="msg">Nachricht</param>
        private void RecvMsg(ARCMsg msg)
        {
            OnRecvMsg(msg);
        }

        /// <summary>
        /// Aktion nach Empfang.
        /// </summary>
        /// <param name="msg">Nachricht</param>
        public abstract void OnRecvMsg(ARCMsg msg);
    }
}
