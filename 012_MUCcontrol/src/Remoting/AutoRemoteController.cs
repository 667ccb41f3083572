using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;
using MUCcontrol.Remoting.MsgNodeHandler;

namespace MUCcontrol.Remoting
{
    /// <summary>
    /// <p>Beschreibung:
    /// Diese Klasse stellt eine Knoten des ARC-Systems dar. Sie stellt Schnittstellen zum verteilten System bereit.
    /// </p>
    /// </summary>
    public class AutoRemoteController : ARCMsgNode
    {
        /// <summary>
        /// GUID
        /// </summary>
        public const string ID = "ARCCtrl";

        /// <summary>
        /// Referenz auf den Nachrichtenkontroller.
        /// </summary>
        private ARCMsgController msgCtrl;

        /// <summary>
        /// Neue Nachricht für die GUI
        /// </summary>
        /// <param name="context">Controller-Kontext</param>
        /// <param name="msg">Nachricht</param>
        public delegate void OnCtrlToGUIDelegate(ARCCtrlStateContext context, ARCMsg msg);
        /// <summary>
        /// Inverser Aufruf.
        /// </summary>
        public static event OnCtrlToGUIDelegate onCtrlToGUIDelegate;

        /// <summary>
        /// Delegateobjekt.
        /// </summary>
        internal class delRefOnSendAsyncMsgToARCCtrl_ResponseObj { 
            public ARCMsg msg; 
        }
        /// <summary>
        /// Handle für Multithreading-fähiges Anlegen von Threads.
        /// </summary>
        /// <param name="state">Status</param>
        private delegate void delRefOnSendAsyncMsgToARCCtrl_InvokeRequired(object state);

        /// <summary>
        /// Referenz auf den Controller-Kontext.
        /// </summary>
        private ARCCtrlStateContext context;
        /// <summary>
        /// Referenz auf den Watchdog.
        /// </summary>
        private ARCWatchdog watchdog;

        /// <summary>
        /// Referenz auf die Jobliste.
        /// </summary>
        public Dictionary<string, Job> jobs;

        /// <summary>
        /// Referenz auf Form MSCfg = SingleInstanceReference
        /// </summary>
        public FormMSCfg refBigForm = FormMSCfg.SingleInstanceReference;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="_addr">Adresse des ARC-Knotens.</param>
        /// <param name="msgCtrl">Kontroller.</param>
        /// <param name="jobs">Jobliste</param>
        public AutoRemoteController(string _addr, ARCMsgController msgCtrl, Dictionary<string, Job> jobs)
            : base(_addr)
        {
            this.msgCtrl = msgCtrl;

            this.jobs = jobs;

            watchdog = new ARCWatchdog();
            watchdog.ARCCtrl = this;

            // The state machine starts in the idle state and shares the watchdog and job list with
            // this controller.
            context = new ARCCtrlStateContext(new CtrlStateIdle(), this, watchdog, this.jobs);
            // The watchdog needs the context to report timeouts into the same state machine.
            watchdog.context = context;

            // Three static events feed this node, so every instance created stays subscribed until
            // its handlers are removed.
            FormMSCfg.OnSendAsyncMsgToARCCtrl += new FormMSCfg.OnSendAsyncMsgToARCCtrlDelegate(onSendAsyncMsgToARCCtrlDelegate_Invoker);
            ARCWatchdog.OnSendAsyncMsgToARCCtrl += new ARCWatchdog.OnSendAsyncMsgToARCCtrlDelegate(onSendAsyncMsgToARCCtrlDelegate_Invoker);
            Job.OnSendAsyncMsgToARCCtrl += new Job.OnSendAsyncMsgToARCCtrlDelegate(onSendAsyncMsgToARCCtrlDelegate_Invoker);
        }

        ~AutoRemoteController()
        {
            // Only two of the three subscriptions are removed here; the Job event keeps its
            // handler.
            FormMSCfg.OnSendAsyncMsgToARCCtrl -= new FormMSCfg.OnSendAsyncMsgToARCCtrlDelegate(onSendAsyncMsgToARCCtrlDelegate_Invoker);
            ARCWatchdog.OnSendAsyncMsgToARCCtrl -= new ARCWatchdog.OnSendAsyncMsgToARCCtrlDelegate(onSendAsyncMsgToARCCtrlDelegate_Invoker);
        }

        /// <summary>
        /// Aufruf an den ARCCtrl.
        /// </summary>
        /// <param name="msg">Nachricht.</param>
        private void onSendAsyncMsgToARCCtrlDelegate_Invoker(ARCMsg msg)
        {
            try
            {
                // The message is wrapped in an object so it fits the single object parameter of
                // the dispatcher delegate.
                delRefOnSendAsyncMsgToARCCtrl_ResponseObj rspObj = new delRefOnSendAsyncMsgToARCCtrl_ResponseObj();
                rspObj.msg = msg;
                delRefOnSendAsyncMsgToARCCtrl_InvokeRequired invRequired = new delRefOnSendAsyncMsgToARCCtrl_InvokeRequired(OnSendAsyncMsgToARCCtrl_MsgDispatcher);
                // BeginInvoke runs the dispatcher on a thread pool thread, so the sender returns
                // at once and messages may be processed out of order.
                invRequired.BeginInvoke(rspObj, onSendAsyncMsgToARCCtrlComplete, "");
            }
            catch { }
        }
        /// <summary>
        /// Verteiler.
        /// </summary>
        /// <param name="obj">Verteilerobjekt.</param>
        private void OnSendAsyncMsgToARCCtrl_MsgDispatcher(object obj)
        {
            delRefOnSendAsyncMsgToARCCtrl_ResponseObj rspObj = (delRefOnSendAsyncMsgToARCCtrl_ResponseObj)obj;
            ARCMsg msg = rspObj.msg;
            try
            {
                // Commands not listed here are dropped without any effect.
                switch (msg.CommandID)
                {
                    case eARCCommandID.Cmd_Timeout:
                        // Watchdog hat ein Timeout gemeldet
                        context.Process(msg);
                        break;
                    case eARCCommandID.OWCmd_Connected:
                        // Session wurde von OW aufgebaut -> trage jetzt auch im state machine ein
                        ARCMsg tmpMsg = new ARCMsg(eARCCommandID.Cmd_Connected);
                        // The device reference is taken only when the payload really is a
                        // MUC_Device; otherwise the previous reference is kept.
                        if (msg.obj != null && msg.obj is MUC_Device)
                        {
                            context.MUC_ref = (MUC_Device)msg.obj;
                        }
                        context.Process(tmpMsg);
                        break;

                    // The connection window is hidden before the state machine is told, so the GUI
                    // is updated even if processing fails.
                    case eARCCommandID.OWCmd_NotConnected:
                        // StateMachine wurde zurückgesetzt

                        ARCMsg arcMsgOWHidePanelWindow = new ARCMsg(eARCCommandID.OWCmd_UndisplayConnectionWindow);
                        context.SendARCMsgToOW(arcMsgOWHidePanelWindow);

                        ARCMsg tmpMsg2 = new ARCMsg(eARCCommandID.Cmd_NotConnected);
                        // The notice belongs to the state current when it came (see Process).
                        tmpMsg2.obj = context.CurrentState;
                        context.Process(tmpMsg2);
                        break;
                    case eARCCommandID.OWRsp_ShowWizard:
                        // The wizard response is turned into an internal event, with its data and
                        // payload copied over.
                        ARCMsg arcEventMsg = new ARCMsg(eARCCommandID.Cmd_PanelPrepared);
                        arcEventMsg.bData = msg.bData;
                        arcEventMsg.obj = msg.obj;
                        context.Process(arcEventMsg);
                        break;

                    case eARCCommandID.Cmd_StatusChanged:
                        OnCtrlToGUI(context, msg, true);
                        break;

                    case eARCCommandID.Cmd_Ping:
                        break;

                    case eARCCommandID.OWCmd_Disconnect:
                    case eARCCommandID.OWCmd_ShowWizard:
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Wird aufgerufen wenn OnSendAsyncMsgToARCCtrl.BeginInvoke() die ausführung abgeschlossen hat.
        /// </summary>
        /// <param name="iAsyncResult">IAsyncResult von OnSendAsyncMsgToARCCtrl.BeginInvoke()</param>
        private void onSendAsyncMsgToARCCtrlComplete(IAsyncResult iAsyncResult)
        {
            // The result is only unpacked and not used; EndInvoke is never called, so exceptions
            // from the dispatcher are lost.
            AsyncResult ar = (AsyncResult)iAsyncResult;
            delRefOnSendAsyncMsgToARCCtrl_InvokeRequired del = (delRefOnSendAsyncMsgToARCCtrl_InvokeRequired)ar.AsyncDelegate;

            string _str = (string)iAsyncResult.AsyncState;
        }

        /// <summary>
        /// Wird aufgerufen, wenn der ARCCtrl einen neuen Command für die GUI hat.
        /// </summary>
        /// <param name="context">Controller-Kontext</param>
        /// <param name="msg">Nachricht</param>
        /// <param name="asynchron">false, falls auf den Rückgabewert der GUI gewartet werden soll.</param>
        public void OnCtrlToGUI(ARCCtrlStateContext context, ARCMsg msg, Boolean asynchron)
        {
            if (onCtrlToGUIDelegate != null)
            {
                if (asynchron)
                {
                    try
                    {
                        onCtrlToGUIDelegate.Invoke(context, msg);
                    }
                    catch { }
                }
                else
                {
                    // Event erstellen
                    msg.eventHandle = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);

                    // Methode aufrufen
                    try
                    {
                        onCtrlToGUIDelegate.Invoke(context, msg);
                    }
                    catch { msg.eventHandle.Set(); }


                    // Auf Rückgabe von Parameter warten.
                    msg.eventHandle.WaitOne();
                }
            }
        }

        /// <summary>
        /// Empfangener Betriebszustand.
        /// </summary>
        /// <param name="msg">Nachricht</param>
        public override void OnRecvMsg(ARCMsg msg)
        {
            context.Process(msg);
        }

        /// <summary>
        /// Zurücksetzen.
        /// </summary>
        public void Reset()
        {
            // The watchdog is stopped first so no timeout can reach the new idle state from the
            // job being dropped.
            context.watchdog.DisableWatchdog();
            context.CurrentState = new CtrlStateIdle();
            context.currentJob = null;
        }
    }
}
