/*
 * Routes controller messages through a state machine keyed on the connection phase.
 * CtrlStateContext holds the current state and hands each message to its Process. A state returns
 * false for commands it does not handle, and the context then applies a small default routing.
 * States change by assigning a fresh instance to CurrentState; several states then call
 * context.Process again so the new state handles the same message. Connection commands generally
 * go to the message handler's address, device work goes to "DevHandler", and results go to the GUI
 * through Controller.OnCtrlToGUI, while the initialisedByTSC flag is handed from one state
 * instance to the next and copied into bData1 on some connection losses.
 */
using System;
using System.Linq;

using CommonData;
using MUCcontrol_DeviceHandler;
using DrateNex;

namespace MUCCfgController
{
    #region State
    /// <summary>
    /// Base for every state. ID returns the runtime class name, e.g. "CtrlStateIdle", which the
    /// context writes to the console on each transition.
    /// </summary>
    public abstract class CtrlState
    {
        public string ID()
        {
            return this.GetType().Name;
        }

        /// <summary>
        /// Returns true when the state consumed the message; false hands it to the default routing
        /// in CtrlStateContext.Process.
        /// </summary>
        public abstract bool Process(CtrlStateContext context, Msg msg);
    }
    #endregion State

    #region States
    /// <summary>
    /// Owns the current state and gives states access to the controller, for GUI output, and to the
    /// message handler's address, for posting.
    /// </summary>
    public class CtrlStateContext
    {
        private CtrlState currentState = null;
        private CtrlState previousState = null;
        public DrateNex.MessageHandler msgHandler = null;
        public Controller controller = null;

        public CtrlStateContext(CtrlState currentState, Controller controller,
                                DrateNex.MessageHandler msgHandler)
        {
            // Going through the property means the initial state is logged too, and previousState
            // starts as null.
            this.CurrentState = currentState;
            this.controller = controller;
            this.msgHandler = msgHandler;
        }

        public CtrlState CurrentState
        {
            get
            {
                return this.currentState;
            }

            set
            {
                // Runs on every assignment, even one to a new instance of the same state class, so
                // previousState always holds the instance that was just replaced. A null value
                // would throw when ID() is called for the log line.
                this.previousState = this.currentState;
                this.currentState = value;
                Console.WriteLine("State: " + this.currentState.ID() + " " + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
            }
        }

        /// <summary>
        /// The setter ignores its value; previousState changes only as a side effect of setting
        /// CurrentState.
        /// </summary>
        public CtrlState PreviousState
        {
            get
            {
                return this.previousState;
            }
            set
            {
            }
        }

        /// <summary>
        /// Entry point for each message, including re-entrant calls from states that switch state
        /// and re-dispatch the same message.
        /// </summary>
        public void Process(Msg msg)
        {
            // Any exception from a state, a cast or a post is caught below and discarded, so
            // callers never see it. A state change made before the failing step stays in effect.
            try
            {
                // A null message is ignored without touching the state.
                if (msg == null)
                    return;

                bool isProcessed = currentState.Process(this, msg);

                // Defaults apply only to unhandled messages. READ_SERIAL_RESPONSE stops here in
                // every state except idle, which handles it itself and forwards it to the message
                // handler.
                if (isProcessed == false)
                {
                    // message is default handled
                    eCommandID cmdID = msg.CommandID;
                    switch (cmdID)
                    {
                        // An unhandled serial response is dropped here; only serial read requests
                        // and a job cancelled in the job grid (in any state) go on to the device
                        // handler.
                        case eCommandID.READ_SERIAL_RESPONSE:
                            break;
                        case eCommandID.Cmd_UC_Api_Cancel:
                        case eCommandID.READ_SERIAL:
                            PostMsg(msg, "DevHandler");
                            return;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Posts to the node registered under dest and returns the result of the controller's
        /// mctrl.PostMsg.
        /// </summary>
        public bool PostMsg(Msg msg, string dest)
        {
            return controller.mctrl.PostMsg(msg, dest);
        }
    }

    /// <summary>
    /// Starting state with no connection. Connect requests move to the matching connecting state
    /// before the command is posted, and a few device and ping messages are forwarded as they are.
    /// </summary>
    public class CtrlStateIdle : CtrlState
    {
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // Answers a GUI-generated message directly, without going through a handler. The
                // wizard and page are copied into fmsg before sData is built, because sData reads
                // them from fmsg.
                case eCommandID.UI_GENERATED_MSG:
                    {
                        Msg fmsg = new Msg(eCommandID.MUC_DATA);
                        fmsg.SourceAddr = Controller.ID;
                        fmsg.wizard = msg.wizard;
                        fmsg.userCtrlPage = msg.userCtrlPage;
                        fmsg.sData = "Antwort vom Controller ConcreteStateA, zu:\n" + fmsg.wizard + "->" + fmsg.userCtrlPage + "\n";
                        context.controller.OnCtrlToGUI(fmsg, null);
                    }
                    break;
                // Serial save and byte reads are sent to the device handler even while
                // unconnected.
                case eCommandID.READBYTE:
                case eCommandID.SAVE_SERIAL:
                    {
                        // messages to DevHandler...
                        context.PostMsg(msg, "DevHandler");
                    }
                    break;
                // Prepares a read request before it goes to the device handler. msg.deviceJob must
                // be a DeviceJob, otherwise the cast throws and the context swallows the
                // exception. Seeking is reset first so the walk starts from the first unhandled
                // job, and the loop ends when getNextUnhandledMsgJob returns null. Each job whose
                // source is not IMPORT is set to MUC; for example, jobs with sources IMPORT and
                // another value end up as IMPORT and MUC. Delivery modes are refreshed only after
                // all sources are set.
                case eCommandID.CMD_MSGS_IN_READ_SML_REQ:
                    {
                        DeviceJob deviceJob = (DeviceJob)msg.deviceJob;
                        deviceJob.resetSeeking_NextUnhandledIMsgJob();
                        MsgJob msgJob;
                        while ((msgJob = deviceJob.getNextUnhandledMsgJob()) != null)
                        {
                            if (msgJob.ReadSource != eReadSource.IMPORT)
                            {
                                msgJob.ReadSource = eReadSource.MUC;
                            }
                        }
                        deviceJob.refreshDeliveryModes();
                        context.PostMsg(msg, "DevHandler");
                    }
                    break;
                // The state changes before the post so that Rsp_ConnectToIPTMaster, the reply, is
                // handled by the connecting state rather than by idle.
                case eCommandID.Cmd_ConnectToIPTMaster:
                    {
                        context.CurrentState = new CtrlStateConnectingToIPTMaster();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.Cmd_ConnectToLan:
                    {
                        context.CurrentState = new CtrlStateConnectingToLan();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.Cmd_ConnectToSerialModem:
                    {
                        context.CurrentState = new CtrlStateConnectingToSerialModem();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // Pings and serial responses go to the message handler without a state change.
                case eCommandID.Cmd_Ping:
                case eCommandID.READ_SERIAL_RESPONSE:
                case eCommandID.Rsp_Ping:
                    {
                        // messages to MsgHandler...
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // Log output goes unchanged to the GUI.
                case eCommandID.Cmd_PrintLog:
                    {
                        context.controller.OnCtrlToGUI(msg, null);
                        break;
                    }
                // On connection loss in idle, the GUI gets a new AVAILABLE_COMPORTS_RESPONSE from
                // Controller.ID instead of the lost-connection message.
                case eCommandID.CONNECTION_LOST:
                    {
                        Msg newMsg = new Msg(eCommandID.AVAILABLE_COMPORTS_RESPONSE);
                        newMsg.SourceAddr = Controller.ID;
                        context.controller.OnCtrlToGUI(newMsg, null);
                        break;
                    }
                // Consumed with no action, which keeps the context defaults from running.
                case eCommandID.DLL_VERSION_QUERY:
                    break;
                // Returning false sends READ_SERIAL and Cmd_UC_Api_Cancel to the device handler
                // through the context; any other command is ignored.
                default:
                    isProcessed = false;
                    break;
            }

            return isProcessed;
        }
    }

    /// <summary>
    /// Waits for the message handler's answer to an IPT master connect request.
    /// </summary>
    public class CtrlStateConnectingToIPTMaster : CtrlState
    {
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // bData carries the outcome: true moves to IPTMasterConnected, false back to Idle.
                // The response is passed to the GUI in both cases, after the state has changed.
                case eCommandID.Rsp_ConnectToIPTMaster:
                    {
                        bool isComEstablished = msg.bData;
                        if (isComEstablished)
                        {
                            context.CurrentState = new CtrlStateIPTMasterConnected();
                        }
                        else
                        {
                            context.CurrentState = new CtrlStateIdle();
                        }
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                // A repeated IPT connect is posted again with no state change.
                case eCommandID.Cmd_ConnectToIPTMaster:
                    {
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // A different connect aborts this attempt by way of idle. For example,
                // Cmd_ConnectToLan sets Idle, and the re-dispatch makes Idle switch to
                // CtrlStateConnectingToLan and post the command.
                case eCommandID.Cmd_ConnectToLan:
                case eCommandID.Cmd_ConnectToSerialModem:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.Process(msg);
                    }
                    break;
                // The state stays the same; only a port list response is raised to the GUI.
                case eCommandID.CONNECTION_LOST:
                    {
                        Msg fmsg = new Msg(eCommandID.AVAILABLE_COMPORTS_RESPONSE);
                        fmsg.SourceAddr = Controller.ID;
                        context.controller.OnCtrlToGUI(fmsg, null);
                    }
                    break;
                // Every disconnect variant moves to Disconnecting and is posted to the message
                // handler, which ends the attempt.
                case eCommandID.Cmd_DisconnectTCP: case eCommandID.Cmd_DisconnectIPT: case eCommandID.Cmd_DisconnectSerialModem:
                case eCommandID.Cmd_Disconnect:
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                default:
                    isProcessed = false;
                    break;
            }

            return isProcessed;
        }
    }

    /// <summary>
    /// Connected to the IPT master but not yet to a client. The next step is a client connect or a
    /// disconnect.
    /// </summary>
    public class CtrlStateIPTMasterConnected : CtrlState
    {
        /// <summary>
        /// False on a fresh instance. Only DisconnectingFromIPTClient sets it when returning here,
        /// and disconnects and connection losses then pass it on.
        /// </summary>
        public bool initialisedByTSC = false;
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // The flag is copied into the Disconnecting instance so that a later
                // CONNECTION_LOST there reports it in bData1. A further disconnect command in that
                // state overwrites it from msg.bData.
                case eCommandID.Cmd_DisconnectTCP: case eCommandID.Cmd_DisconnectIPT: case eCommandID.Cmd_DisconnectSerialModem:
                case eCommandID.Cmd_Disconnect: // or reset connection
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        (context.CurrentState as CtrlStateDisconnecting).initialisedByTSC = this.initialisedByTSC;
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // A version query ends the connection as well. The new Disconnecting instance
                // keeps its default flag of false.
                case eCommandID.DLL_VERSION_QUERY:
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.TERMINATE_SENDER:
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // The GUI gets the original message, with bData1 set from this state's flag, and
                // the context moves to ConnectionLost.
                case eCommandID.CONNECTION_LOST: //<- comming from MsgHandler
                    {
                        context.CurrentState = new CtrlStateConnectionLost();
                        msg.bData1 = this.initialisedByTSC; //Passing of background-flag to GUI
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                // Client connect: the state changes first so Rsp_ConnectToIPTClient reaches the
                // matching state.
                case eCommandID.Cmd_ConnectToIPTClient:
                    {
                        context.CurrentState = new CtrlStateConnectingToIPTClient();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                default:
                    {
                        isProcessed = false;
                    }
                    break;
            }

            return isProcessed;
        }
    }

    /// <summary>
    /// Waits for an IPT client connect result. A failure returns to the master-connected state as a
    /// new instance, so its initialisedByTSC is false.
    /// </summary>
    public class CtrlStateConnectingToIPTClient : CtrlState
    {
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;
            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // The state moves to ConnectionLost, and the message goes to the GUI with bData1
                // as received.
                case eCommandID.CONNECTION_LOST: //<- comming from MsgHandler
                    {
                        context.CurrentState = new CtrlStateConnectionLost();
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                case eCommandID.Cmd_DisconnectTCP: case eCommandID.Cmd_DisconnectIPT: case eCommandID.Cmd_DisconnectSerialModem:
                case eCommandID.Cmd_Disconnect: // or reset connection
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // bData true means the client link is up, giving Connected; false falls back to
                // IPTMasterConnected. The GUI gets the response either way.
                case eCommandID.Rsp_ConnectToIPTClient:
                    {
                        bool isComEstablished = msg.bData;
                        if (isComEstablished)
                        {
                            context.CurrentState = new CtrlStateConnected();
                        }
                        else
                        {
                            context.CurrentState = new CtrlStateIPTMasterConnected();
                        }
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                default:
                    {
                        isProcessed = false;
                    }
                    break;
            }

            return isProcessed;
        }
    }

    public class CtrlStateConnectingToLan : CtrlState
    {
        /// <summary>
        /// Waits for the LAN connect result. Repeated or other connect requests restart through
        /// idle.
        /// </summary>
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // A successful LAN connect goes straight to Connected; a failure returns to Idle.
                // The response goes to the GUI after the state change.
                case eCommandID.Rsp_ConnectToLan:
                    {
                        bool isComEstablished = msg.bData;
                        if (isComEstablished)
                        {
                            context.CurrentState = new CtrlStateConnected();
                        }
                        else
                        {
                            context.CurrentState = new CtrlStateIdle();
                        }
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                // A new connect goes through idle; a disconnect (Stopp) ends the attempt.
                case eCommandID.Cmd_ConnectToLan: case eCommandID.Cmd_ConnectToIPTMaster: case eCommandID.Cmd_ConnectToSerialModem:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.Process(msg);
                    }
                    break;
                // Disconnects and a version query both cancel the attempt through Disconnecting
                // and are posted to the message handler.
                case eCommandID.Cmd_DisconnectTCP: case eCommandID.Cmd_DisconnectIPT: case eCommandID.Cmd_DisconnectSerialModem:
                case eCommandID.Cmd_Disconnect:
                case eCommandID.DLL_VERSION_QUERY:
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                default:
                    isProcessed = false;
                    break;
            }

            return isProcessed;
        }
    }

    /// <summary>
    /// Other connect requests abort the modem attempt through idle; repeated modem requests, the
    /// modem's disconnect and sender terminations go to the message handler.
    /// </summary>
    public class CtrlStateConnectingToSerialModem : CtrlState
    {
        /// <summary>
        /// Only Cmd_DisconnectSerialModem is listed among the disconnect commands. Cmd_Disconnect,
        /// Cmd_DisconnectTCP and Cmd_DisconnectIPT reach the context defaults, which post nothing
        /// for them, and the state does not change.
        /// </summary>
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // The new connect request goes through idle, which moves on to the matching
                // connecting state and posts it.
                case eCommandID.Cmd_ConnectToIPTMaster:
                case eCommandID.Cmd_ConnectToLan:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.Process(msg);
                    }
                    break;
                // Success moves to Connected, failure to Idle. The GUI then receives the response.
                case eCommandID.Rsp_ConnectToSerialModem:
                    {
                        bool isComEstablished = msg.bData;
                        if (isComEstablished)
                        {
                            context.CurrentState = new CtrlStateConnected();
                        }
                        else
                        {
                            context.CurrentState = new CtrlStateIdle();
                        }
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                // Both are posted without a state change, so the modem attempt remains the current
                // state.
                case eCommandID.Cmd_ConnectToSerialModem:
                case eCommandID.Cmd_DisconnectSerialModem:
                    {
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.TERMINATE_SENDER:
                    {
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // A busy failure drops back to Idle and is shown to the GUI as it is.
                case eCommandID.DISCONNECT_FAILED_BUSY:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                default:
                    isProcessed = false;
                    break;
            }

            return isProcessed;
        }
    }

    /// <summary>
    /// A link to the device is up: device-level traffic flows and every exit path is handled.
    /// </summary>
    public class CtrlStateConnected : CtrlState
    {
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // Device commands go to the device handler. SAVEBYTE, READBYTE_RESPONSE, the set
                // request and the hw messages are forwarded only in this state. Here the read
                // request is forwarded without the ReadSource marking that idle applies.
                case eCommandID.SAVE_SERIAL:
                case eCommandID.READBYTE:
                case eCommandID.READBYTE_RESPONSE:
                case eCommandID.SAVEBYTE:
                case eCommandID.CMD_MSGS_IN_SET_SML_REQ:
                case eCommandID.CMD_MSGS_IN_READ_SML_REQ:
                case eCommandID.hwCmdIncomming:
                case eCommandID.hwMsgReqSilenceTimer:
                    {
                        context.PostMsg(msg, "DevHandler");
                    }
                    break;
                // Loss while connected returns to Idle rather than ConnectionLost, and bData1 is
                // always true here.
                case eCommandID.CONNECTION_LOST: //<- comming from MsgHandler
                    {
                        context.CurrentState = new CtrlStateIdle();
                        msg.bData1 = true; //Handling of background-flag to GUI
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                // Disconnect, version query and termination each move to Disconnecting before the
                // message handler receives the command.
                case eCommandID.Cmd_DisconnectTCP: case eCommandID.Cmd_DisconnectIPT: case eCommandID.Cmd_DisconnectSerialModem:
                case eCommandID.Cmd_Disconnect:
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.DLL_VERSION_QUERY:
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.TERMINATE_SENDER:
                    {
                        context.CurrentState = new CtrlStateDisconnecting();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // Uploading a boot image first steps back from the IPT client. The new state's
                // initialisedByTSC stays false.
                case eCommandID.UPLOAD_BOOTLOAD_IMAGE:
                    {
                        context.CurrentState = new CtrlStateDisconnectingFromIPTClient();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // An unsolicited client disconnect response is re-dispatched into
                // DisconnectingFromIPTClient with the flag set to true. With bData true, the
                // context ends in IPTMasterConnected with initialisedByTSC true, and a later
                // disconnect and connection loss then report bData1 as true.
                case eCommandID.Rsp_DisconnectFromIPTClient:
                    {
                        context.CurrentState = new CtrlStateDisconnectingFromIPTClient();
                        (context.CurrentState as CtrlStateDisconnectingFromIPTClient).initialisedByTSC = true;
                        context.Process(msg);
                    }
                    break;
                // The response itself is not forwarded. The GUI gets DEVICE_JOB_FINISHED with the
                // response's destination address, and the state returns to Idle.
                case eCommandID.DLL_VERSION_RESPONSE:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        Msg nMsg = new Msg(eCommandID.DEVICE_JOB_FINISHED);
                        nMsg.SourceAddr = Controller.ID;
                        nMsg.DestinationAddr = msg.DestinationAddr;
                        context.controller.OnCtrlToGUI(nMsg, null);
                    }
                    break;
                // As with the version response, the GUI receives a new DEVICE_JOB_FAILED message
                // instead of the busy failure.
                case eCommandID.DISCONNECT_FAILED_BUSY:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        Msg nMsg = new Msg(eCommandID.DEVICE_JOB_FAILED);
                        nMsg.SourceAddr = Controller.ID;
                        nMsg.DestinationAddr = msg.DestinationAddr;
                        context.controller.OnCtrlToGUI(nMsg, null);
                    }
                    break;
                default:
                    isProcessed = false;
                    break;
            }

            return isProcessed;
        }
    }

    /// <summary>
    /// Handles only the client disconnect response; every other message goes to the context
    /// defaults.
    /// </summary>
    public class CtrlStateDisconnectingFromIPTClient : CtrlState
    {
        public bool initialisedByTSC = false;
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;
            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // bData true returns to IPTMasterConnected, carrying initialisedByTSC into it;
                // false moves to CtrlStateError. The response is passed to the GUI afterwards.
                case eCommandID.Rsp_DisconnectFromIPTClient:
                    {
                        bool isComEstablished = msg.bData;
                        if (isComEstablished)
                        {
                            context.CurrentState = new CtrlStateIPTMasterConnected();
                            (context.CurrentState as CtrlStateIPTMasterConnected).initialisedByTSC = this.initialisedByTSC;
                        }
                        else
                        {
                            context.CurrentState = new CtrlStateError();
                        }
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                default:
                    {
                        isProcessed = false;
                    }
                    break;
            }


            return isProcessed;
        }
    }

    /// <summary>
    /// Entered after a loss from the IPT states. Only reconnecting to the IPT master or the
    /// shutdown commands are accepted.
    /// </summary>
    public class CtrlStateConnectionLost : CtrlState
    {
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // The message is re-dispatched to the new state, which posts it to the message
                // handler.
                case eCommandID.Cmd_ConnectToIPTMaster:
                    {
                        context.CurrentState = new CtrlStateConnectingToIPTMaster();
                        context.Process(msg);
                    }
                    break;
                // Idle has no case for these commands, so the re-dispatch only switches the state,
                // and the single PostMsg below delivers the message. Net effect: state Idle, one
                // post to the message handler.
                case eCommandID.Cmd_DisconnectTCP: case eCommandID.Cmd_DisconnectIPT: case eCommandID.Cmd_DisconnectSerialModem:
                case eCommandID.Cmd_Disconnect:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.Process(msg);
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // Idle consumes the query with no action during the re-dispatch, so again the only
                // effect is Idle plus one post.
                case eCommandID.DLL_VERSION_QUERY:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.Process(msg);
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // Same pattern: Idle and the context defaults ignore it, and the explicit post
                // forwards it once.
                case eCommandID.TERMINATE_SENDER:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.Process(msg);
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                default:
                    isProcessed = false;
                    break;
            }

            return isProcessed;
        }
    }

    /// <summary>
    /// Waits for the message handler to finish a disconnect. A connect request here goes straight
    /// to its connecting state without the idle step.
    /// </summary>
    public class CtrlStateDisconnecting : CtrlState
    {
        /// <summary>
        /// Set by IPTMasterConnected or by the latest disconnect command. Copied into bData1 when
        /// the loss is reported.
        /// </summary>
        public bool initialisedByTSC = false;
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;
            switch (cmdID)
            {
                // Each repeated disconnect replaces the flag with the new message's bData before
                // it is posted.
                case eCommandID.Cmd_DisconnectTCP: case eCommandID.Cmd_DisconnectIPT: case eCommandID.Cmd_DisconnectSerialModem:
                case eCommandID.Cmd_Disconnect:
                    {
                        this.initialisedByTSC = msg.bData;
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.DLL_VERSION_QUERY:
                    {
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.TERMINATE_SENDER:
                    {
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.UPLOAD_BOOTLOAD_IMAGE:
                    {
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                // The expected end of a disconnect: back to Idle, with the flag sent to the GUI in
                // bData1.
                case eCommandID.CONNECTION_LOST:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        msg.bData1 = this.initialisedByTSC; //Handling of background-flag to GUI
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                // In this state the version response reaches the GUI unchanged, whereas Connected
                // turns it into DEVICE_JOB_FINISHED.
                case eCommandID.DLL_VERSION_RESPONSE:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                case eCommandID.DISCONNECT_FAILED_BUSY:
                    {
                        context.CurrentState = new CtrlStateIdle();
                        context.controller.OnCtrlToGUI(msg, null);
                    }
                    break;
                // Reconnects set the connecting state before posting, the same way idle does.
                case eCommandID.Cmd_ConnectToIPTMaster:
                    {
                        context.CurrentState = new CtrlStateConnectingToIPTMaster();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.Cmd_ConnectToLan:
                    {
                        context.CurrentState = new CtrlStateConnectingToLan();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                case eCommandID.Cmd_ConnectToSerialModem:
                    {
                        context.CurrentState = new CtrlStateConnectingToSerialModem();
                        context.PostMsg(msg, context.msgHandler.Address);
                    }
                    break;
                default:
                    isProcessed = false;
                    break;
            }


            return isProcessed;
        }
    }

    /// <summary>
    /// Handles nothing: Process always returns false, so only the context defaults route messages.
    /// Neither this state nor the defaults change state, so the context stays here until
    /// CurrentState is assigned from outside.
    /// </summary>
    public class CtrlStateError : CtrlState
    {
        public override bool Process(CtrlStateContext context, Msg msg)
        {
            bool isProcessed = true;

            eCommandID cmdID = msg.CommandID;

            isProcessed = false;

            return isProcessed;
        }
    }

    #endregion States
}
