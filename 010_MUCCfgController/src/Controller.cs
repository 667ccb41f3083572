/*
 * Wires the controller's message node into a shared MsgController. It creates a message handler, a
 * log handler and a device handler, registers and starts them, and then passes every message this
 * node receives to a state-machine context that begins in the idle state. All notifications meant
 * for the GUI, whether from the states or from the device handler, leave through the single
 * delOnCtrlToDelegate event.
 */
using System.Collections.Generic;

using CommonData;

namespace MUCCfgController
{
    public class Controller : MsgNode
    {
        public delegate void OnCtrlToGUIDelegate(Msg msg, CtrlStateContext context);

        public const string ID = "MUCCtrl";

        /// <summary>
        /// Backing value for ConnectionType. The setter also pushes each new value into the device
        /// handler, which the constructor creates.
        /// </summary>
        private eConnectionSource _ConnectionType = eConnectionSource.UNKNOWN;
        public eConnectionSource ConnectionType
        {
            get
            {
                return _ConnectionType;
            }
            set
            {
                _ConnectionType = value;
                if (devHandler != null)
                {
                    devHandler.ConnectionType = _ConnectionType;
                }
            }
        }

        /// <summary>
        /// Subscribers get every GUI-bound message. If no one subscribes, OnCtrlToGUI drops the
        /// message.
        /// </summary>
        public event OnCtrlToGUIDelegate delOnCtrlToDelegate = null;

        /// <summary>
        /// The constructor hands this same dictionary instance to the device handler, so jobs added
        /// here are visible to it without copying.
        /// </summary>
        public Dictionary<string, MUCcontrol_DeviceHandler.DeviceJob> deviceJobs;

        private MsgController msgCtrl = null;
        private DrateNex.MessageHandler msgHandler = null;
        private MUCcontrol_DeviceHandler.DeviceHandler devHandler = null;
        private MUCCfgLogHandler.LogHandler logHandler = null;

        //Statemachine
        private CtrlStateContext context = null;

        public Controller(string _addr, MsgController msgCtrl) : base(_addr)
        {
            this.msgCtrl = msgCtrl;

            deviceJobs = new Dictionary<string, MUCcontrol_DeviceHandler.DeviceJob>();

            msgHandler = new DrateNex.MessageHandler("MsgHandler", ID, this.msgCtrl);
            logHandler = new MUCCfgLogHandler.LogHandler("LogHandler", this.msgCtrl);
            // The device handler takes the message handler as an argument, so msgHandler must be
            // created before this line.
            devHandler = new MUCcontrol_DeviceHandler.DeviceHandler("DevHandler", this.msgCtrl, this.msgHandler);
            devHandler.deviceJobs = deviceJobs;
            devHandler.onDevHandlerToGUIDelegate += OnDevHandlerToGUI;

            // Each message to this node goes through this context, which starts in CtrlStateIdle.
            context = new CtrlStateContext(new CtrlStateIdle(), this, msgHandler);

            this.msgCtrl.RegisterMsgNode(msgHandler);
            this.msgCtrl.RegisterMsgNode(devHandler);
            this.msgCtrl.RegisterMsgNode(logHandler);
            msgHandler.Start();
            devHandler.Start();
            logHandler.Start();
        }
        /// <summary>
        /// Raises the GUI event when a subscriber exists. Every call in these files passes null for
        /// context.
        /// </summary>
        public void OnCtrlToGUI(Msg msg, CtrlStateContext context) 
        {
            if (delOnCtrlToDelegate != null)
            {
                delOnCtrlToDelegate(msg, context);
            }
        }
        /// <summary>
        /// Device-handler notifications reach the GUI through the same path as state output, with
        /// no context.
        /// </summary>
        public void OnDevHandlerToGUI(Msg msg)
        {
            OnCtrlToGUI(msg, null);
        }
        /// <summary>
        /// Delegates the whole decision to the current state via the context; cmdID is not used
        /// further.
        /// </summary>
        public override void OnRecvMsg(Msg msg)
        {
            eCommandID cmdID = msg.CommandID;

            context.Process(msg);
        }
    }

}
