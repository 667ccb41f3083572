/*
 * Routes command messages from a controller to four kinds of link: an IPT gateway login and client
 * calls, LAN TCP servers, serial modems, and a UDP broadcaster. It reports the results back as
 * messages. OnRecvMsg reads each command's parameters from fixed Msg fields and calls a helper for
 * the matching transport. IPT, LAN and modem objects are kept in dictionaries keyed by gate name,
 * server IP or COM port, and each connect command replaces any existing entry. Device callbacks
 * raise the public events and post a response Msg to ControllerID through msgCtrl. The
 * clientConnected flag is shared by all transports, and the protocol stored at login steers every
 * later IPT call, so a login must come before IPT connect or send commands.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CommonData;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;

namespace DrateNex
{
    /// <summary>
    /// Commands arrive only through OnRecvMsg. Results leave only by msgCtrl.PostMsg addressed to
    /// ControllerID, and local listeners get the same outcomes through the public events below.
    /// </summary>
    public class MessageHandler : MsgNode
    {
        
        #region IPT-Events

        /// <summary>
        /// Raised for every data block received by the TSC device or any IPT device, before the
        /// same block is posted to the controller. clientName and sNumberToCall come from the
        /// receiving device's server ID and connect-to target.
        /// </summary>
        public delegate void IPTDevReceiveDataWriteDelegate(string Msg, byte[] buff, int count, string clientName, string sNumberToCall);
        public event IPTDevReceiveDataWriteDelegate IPTDevReceiveDataWrite;

        /// <summary>
        /// Carries only the success flag; the new-address details from the device go to the
        /// controller message instead.
        /// </summary>
        public delegate void IPTLogedInDelegate(bool success);
        public event IPTLogedInDelegate IPTLogedIn;

        public delegate void IPTDevClosedDelegate();
        public event IPTDevClosedDelegate IPTClosed;

        /// <summary>
        /// An openState of 1 means the client link is open; any other value is treated as not
        /// connected.
        /// </summary>
        public delegate void IPTClientOpenResponseDelegate(string clientName, string sNumberToCall, int openState);
        public event IPTClientOpenResponseDelegate IPTClientOpenResponse;

        /// <summary>
        /// Raised after clientConnected has already been cleared, so listeners see the link as
        /// closed.
        /// </summary>
        public delegate void IPTClientCloseRequestDelegate(string clientName, string sNumberToCall);
        public event IPTClientCloseRequestDelegate IPTClientCloseRequest;

        /// <summary>
        /// Here openState carries the close state; only 1 clears clientConnected before this is
        /// raised.
        /// </summary>
        public delegate void IPTClientCloseResponseDelegate(string clientName, string sNumberToCall, int openState);
        public event IPTClientCloseResponseDelegate IPTClientCloseResponse;
        #endregion

        #region LAN-Events

        /// <summary>
        /// The server address and port are read from the device that received the data, not from
        /// the command that opened the link.
        /// </summary>
        public delegate void LANReceiveDataWriteDelegate(byte[] buff, int count, string sServerIP, int iServerPort);
        public event LANReceiveDataWriteDelegate LANReceiveDataWrite;

        /// <summary>
        /// The address and port come from the connecting device, and success is passed through
        /// unchanged.
        /// </summary>
        public delegate void LANConnectedDelegate(string sServerIP, int iServerPort, bool success);
        public event LANConnectedDelegate LANConnected;

        /// <summary>
        /// Raised after the shared clientConnected flag has been cleared.
        /// </summary>
        public delegate void LANDisconnectedDelegate(string sServerIP, int iServerPort);
        public event LANDisconnectedDelegate LANDisconnected;
        #endregion

        #region MODEM-Events
 
        /// <summary>
        /// Raised from the serial connector's connect callback, with success passed through
        /// unchanged.
        /// </summary>
        public delegate void MODEMConnectedDelegate(bool success);
        public event MODEMConnectedDelegate MODEMConnected;

        /// <summary>
        /// Raised from the connector's own close callback and also directly by MODEM_Disconnect.
        /// </summary>
        public delegate void MODEMDisconnectedDelegate();
        public event MODEMDisconnectedDelegate MODEMDisconnected;
        #endregion

        /// <summary>
        /// Passed unchanged as the device ID in every login call, TSC or IPT.
        /// </summary>
        private const string DEVICEID = "RENVOVEL3128"; // controller must have this unique Device ID in SCADA System
        /// <summary>
        /// Holds the serial settings of the latest modem command. registerDevMODEM runs before
        /// MODEM_Connect rebuilds this, so a new connector is constructed with the earlier
        /// settings. MODEM_Connect then replaces them through the connector's comStructure field.
        /// </summary>
        private SerialTemplate.ComStructure comStructure;
        /// <summary>
        /// Holds the connector used most recently by MODEM_Connect, MODEM_Disconnect or
        /// MODEMSendData; each of these overwrites it.
        /// </summary>
        private SerialTemplate.SerialConnector serialConnector;
        /// <summary>
        /// Set by each Cmd_ConnectToIPTMaster and used there as the dictionary key. Later IPT
        /// commands take their gate name from the message instead of reading this field.
        /// </summary>
        private string iptGateName; // immer aktueller Gerätekonto-Name vergeben
        /// <summary>
        /// Set by each send command on any transport and stamped onto every incoming IPT, LAN or
        /// modem data message posted afterwards. Incoming data is therefore tagged with the most
        /// recent send's job, whichever link it arrived on.
        /// </summary>
        private string currentJobId;
        private MsgController msgCtrl;
        /// <summary>
        /// Destination address of every message this handler posts.
        /// </summary>
        private string ControllerID;
        /// <summary>
        /// A single flag shared by all transports. It becomes true only when an IPT open response
        /// is 1. It is cleared by IPT close, an IPT open response other than 1, an IPT close
        /// request, a close response of 1, a LAN close and a modem close. It gates IPT sends and
        /// decides whether IPT connect or disconnect commands are sent or answered locally.
        /// </summary>
        private bool clientConnected;
        /// <summary>
        /// Holds the protocol chosen by the latest IPT_LogIn. IPT_Logout, IPTSendData,
        /// IPTConnectToClient and IPTDisconnectFromClient all switch on it, so they act according
        /// to whatever that login stored.
        /// </summary>
        private iProtocolUsage iProtocolUsages;
        /// <summary>
        /// Stored by IPT_LogIn; the switch there reads the parameter of the same name, not this
        /// field.
        /// </summary>
        private iProtocolUsage iLogInUsage;

        //Fuer IPT
        private Dictionary<string, SimSClient.SimSClientDevIPT> IPTClientDevObjs;
        /// <summary>
        /// A single TSC device shared by all gate names and used when the protocol is
        /// USE_PROTOCOL_TSC. Those paths still require an IPT entry for the named gate to exist
        /// before they call it.
        /// </summary>
        private SimSClient.SimSClientDev ClientDevObj;

        //Fuer LAN
        private Dictionary<string, Lan> LANClientDevObjs;
        //Fuer Modem
        private Dictionary<string, SerialTemplate.SerialConnector> MODEMClientDevObjs;
        //Fuer Broadcast
        private UDP_Broadcast BroadcastObj;

        /// <summary>
        /// Only the TSC device is created up front. IPT, LAN and modem objects are created per
        /// connect command, and the UDP object on Cmd_UDP_Activate.
        /// </summary>
        public MessageHandler(string _addr, string ControllerID, MsgController msgCtrl)
            : base(_addr)
        {
            this.msgCtrl = msgCtrl;
            this.ControllerID = ControllerID;

            ClientDevObj = new SimSClient.SimSClientDev();
            // The TSC device reports received data through the same handler as the IPT devices, so
            // both paths post identical incoming-data messages.
            ClientDevObj.ReceiveDataWrite += new SimSClient.SimSClientDev.ReceiveDataWriteDelegate(IPTReceiveDataWrite);
            IPTClientDevObjs = new Dictionary<string, SimSClient.SimSClientDevIPT>();

            LANClientDevObjs = new Dictionary<string, Lan>();

            MODEMClientDevObjs = new Dictionary<string, SerialTemplate.SerialConnector>();
        }

        #region Geräteklassen-Verwaltung

        /// <summary>
        /// Objekt-Zuordnung der IPT-Schnittstelle nach dem anlegen des Kontos für die Befehlsempfangsseite
        /// </summary>
        private void registerDevIPT(string iptMasterName)
        {
            // A name that is already present is left untouched. OnRecvMsg removes any existing
            // entry first, so each login gets a fresh device.
            if (IPTClientDevObjs.ContainsKey(iptMasterName) == false)
            {
                SimSClient.SimSClientDevIPT IPTClient = new SimSClient.SimSClientDevIPT();
                IPTClientDevObjs.Add(iptMasterName, IPTClient);
                // Handlers are attached right after the entry is added, so callbacks from the
                // login call that follows find a subscriber.
                IPTClient.LogIPT += new SimSClient.SimSClientDevIPT.LogDelegate(IPTLogWrite);
                IPTClient.ReceiveDataWrite += new SimSClient.SimSClientDevIPT.ReceiveDataWriteDelegate(IPTReceiveDataWrite);
                IPTClient.IPTLogedIn += new SimSClient.SimSClientDevIPT.IPTLogedInDelegate(OnIptLogeIn);
                IPTClient.IPTClosed += new SimSClient.SimSClientDevIPT.IPTDevClosedDelegate(OnIptClosed);
                IPTClient.IPTClientOpenResponse += new SimSClient.SimSClientDevIPT.IPTClientOpenResponseDelegate(OnIPTClientOpenResponse);
                IPTClient.IPTClientCloseRequest += new SimSClient.SimSClientDevIPT.IPTClientCloseRequestDelegate(OnIPTClientCloseRequest);
                IPTClient.IPTClientCloseResponse += new SimSClient.SimSClientDevIPT.IPTClientCloseResponseDelegate(OnIPTClientCloseResponse);
            }
        }

        /// <summary>
        /// Each unsubscribe builds a new delegate for the same method and target; it compares equal
        /// to the one attached in registerDevIPT and so removes it. This does not log out the
        /// device or remove it from the dictionary; the caller does both.
        /// </summary>
        private void deregisterDevIPT(SimSClient.SimSClientDevIPT IPTClient)
        {
            IPTClient.LogIPT -= new SimSClient.SimSClientDevIPT.LogDelegate(IPTLogWrite);
            IPTClient.ReceiveDataWrite -= new SimSClient.SimSClientDevIPT.ReceiveDataWriteDelegate(IPTReceiveDataWrite);
            IPTClient.IPTLogedIn -= new SimSClient.SimSClientDevIPT.IPTLogedInDelegate(OnIptLogeIn);
            IPTClient.IPTClosed -= new SimSClient.SimSClientDevIPT.IPTDevClosedDelegate(OnIptClosed);
            IPTClient.IPTClientOpenResponse -= new SimSClient.SimSClientDevIPT.IPTClientOpenResponseDelegate(OnIPTClientOpenResponse);
            IPTClient.IPTClientCloseRequest -= new SimSClient.SimSClientDevIPT.IPTClientCloseRequestDelegate(OnIPTClientCloseRequest);
            IPTClient.IPTClientCloseResponse -= new SimSClient.SimSClientDevIPT.IPTClientCloseResponseDelegate(OnIPTClientCloseResponse);
        }

        /// <summary>
        /// Objekt-Zuordnung der LAN-Schnittstelle
        /// </summary>
        private void registerDevLAN(string serverIP, bool useSSL)
        {
            // Keyed by server IP only, so two servers on the same IP but different ports share one
            // slot, and the later connect replaces the earlier one.
            if (LANClientDevObjs.ContainsKey(serverIP) == false)
            {
                Lan LANClient = new Lan();
                LANClientDevObjs.Add(serverIP, LANClient);
                LANClient.LANConnected += new Lan.LANConnectDelegate(OnLanConnected);
                LANClient.LANDisconnected += new Lan.LANDisconnectedDelegate(OnLanClosed);
                LANClient.LANDataReceived += new Lan.LANDataReceivedDelegate(OnLANClient_LANDataReceived);
            }
        }

        /// <summary>
        /// Detaches handlers only; disconnecting and removing the entry are left to the caller.
        /// </summary>
        private void deregisterDevLAN(Lan LANClient)
        {
            LANClient.LANConnected -= new Lan.LANConnectDelegate(OnLanConnected);
            LANClient.LANDisconnected -= new Lan.LANDisconnectedDelegate(OnLanClosed);
            LANClient.LANDataReceived -= new Lan.LANDataReceivedDelegate(OnLANClient_LANDataReceived);
        }

        /// <summary>
        /// Objekt-Zuordnung der MODEM-Schnittstelle
        /// </summary>
        private void registerDevMODEM(string comPort)
        {
            // Keyed by COM port name. The connector is built with comStructure as it stands now,
            // before MODEM_Connect rebuilds it from the command.
            if (MODEMClientDevObjs.ContainsKey(comPort) == false)
            {
                SerialTemplate.SerialConnector MODEMClient = new SerialTemplate.SerialConnector(comStructure, msgCtrl);
                MODEMClientDevObjs.Add(comPort, MODEMClient);
                MODEMClient.MODEMConnected += new SerialTemplate.SerialConnector.MODEMConnectDelegate(OnModemConnected);
                MODEMClient.MODEMDisconnected += new SerialTemplate.SerialConnector.MODEMDisconnectedDelegate(OnModemClosed);
                MODEMClient.MODEMDataReceived += new SerialTemplate.SerialConnector.MODEMDataReceivedDelegate(MODEMDataReceived);
            }
        }

        /// <summary>
        /// Unlike the IPT and LAN variants, this also starts an asynchronous close of the serial
        /// port; the close is not awaited.
        /// </summary>
        private void deregisterDevMODEM(SerialTemplate.SerialConnector MODEMClient)
        {
            MODEMClient.MODEMConnected -= new SerialTemplate.SerialConnector.MODEMConnectDelegate(OnModemConnected);
            MODEMClient.MODEMDisconnected -= new SerialTemplate.SerialConnector.MODEMDisconnectedDelegate(OnModemClosed);
            MODEMClient.MODEMDataReceived -= new SerialTemplate.SerialConnector.MODEMDataReceivedDelegate(MODEMDataReceived);
            MODEMClient.CloseSerialPort_ASynch();
        }

        /// <summary>
        /// Objekt-Zuordnung der UDP-Schnittstelle
        /// </summary>
        private void registerDevUDP()
        {
            // A repeated activate tears down the current broadcaster first, so this handler holds
            // at most one subscription to the event.
            if (BroadcastObj != null)
            {
                deregisterDevUDP();
            }

            BroadcastObj = new UDP_Broadcast();
            // UDPDataReceived is a static event of the class, not of BroadcastObj. The
            // subscription must be removed in deregisterDevUDP, or each re-activate would add
            // another handler and every datagram would be posted more than once.
            UDP_Broadcast.UDPDataReceived += new UDP_Broadcast.UDPDataReceivedDelegate(UDP_Broadcast_UDPDataReceived);
        }

        private void deregisterDevUDP()
        {
            // Deactivating with no broadcaster active does nothing.
            if (BroadcastObj != null)
            {
                UDP_Broadcast.UDPDataReceived -= new UDP_Broadcast.UDPDataReceivedDelegate(UDP_Broadcast_UDPDataReceived);
                BroadcastObj.Close();
                BroadcastObj = null;
            }
        }
        #endregion
        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Exposes the shared flag described at clientConnected. It reflects the latest transport
        /// event, not any particular gate or server.
        /// </summary>
        public bool ClientConnected 
        {
            get
            {
                return clientConnected;
            }
        }
        
        #region Process received Messages

        /// <summary>
        /// Handles one command per message, reading its parameters from fixed Msg fields. The whole
        /// dispatch sits in a catch that discards any exception, so a command that throws ends
        /// without any reply. An example is a Parity name that Enum.Parse rejects.
        /// </summary>
        public override void OnRecvMsg(Msg msg)
        {
            try
            {
                switch (msg.CommandID)
                {
                    #region Cmd_LogIn
                    // This command always selects the IPT protocol with public login.
                    case eCommandID.Cmd_ConnectToIPTMaster:
                        #region IP-T Login
                        string hostIP = msg.IP;
                        int port = msg.Port;
                        iptGateName = msg.sData;
                        string password = msg.sData1;
                        iProtocolUsage protokolUsage = iProtocolUsage.USE_PROTOCOL_IPT;
                        iProtocolUsage logIn = iProtocolUsage.USE_PUBLIC_LOGIN;

                        SimSClient.SimSClientDevIPT Client;
                        // An existing device for the same gate is detached, logged out and dropped
                        // before a new one is registered. Its close callbacks therefore no longer
                        // reach this handler.
                        if (IPTClientDevObjs.TryGetValue(iptGateName, out Client) == true)
                        {
                            deregisterDevIPT(Client);
                            Client.SCD_IPT_LogOutAndClose();
                            IPTClientDevObjs.Remove(iptGateName);
                        }
                        registerDevIPT(iptGateName);
                        IPT_LogIn(iptGateName, password, hostIP, port, protokolUsage, logIn);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_LogoutAndClose
                    case eCommandID.Cmd_DisconnectIPT:
                        #region IP-T Logout
                        // The gate is looked up by the name in the message; an unknown name does
                        // nothing.
                        string gateName = msg.sData;
                        IPT_Logout(gateName);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_LANConnect
                    case eCommandID.Cmd_ConnectToLan:
                        #region LAN Connect
                        string sServerIP = msg.IP;
                        int iServerPort = msg.Port;
                        // bData carries the SSL flag for the connection.
                        bool useen_useSSL = msg.bData;

                        Lan LANClient;
                        // Same replace pattern as the IPT login. Handlers are detached first so
                        // the old connection's disconnect does not reach OnLanClosed; then it is
                        // disconnected and removed.
                        if (LANClientDevObjs.TryGetValue(sServerIP, out LANClient) == true)
                        {
                            deregisterDevLAN(LANClient);
                            LANClient.LAN_DisconnectFromTcpServer(sServerIP, iServerPort);
                            LANClientDevObjs.Remove(sServerIP);
                        }

                        registerDevLAN(sServerIP, useen_useSSL);
                        LAN_Connect(sServerIP, iServerPort, useen_useSSL);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_LANDisconnect
                    case eCommandID.Cmd_DisconnectTCP:
                        #region LAN Disconnect
                        // The port is passed on to the Lan object, but the entry is found by IP
                        // alone.
                        string sServerIP1 = msg.IP;
                        int iServerPort1 = msg.Port;
                        LAN_Disconnect(sServerIP1, iServerPort1);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_MODEMConnect
                    case eCommandID.Cmd_ConnectToSerialModem:
                        #region Modem Connect
                        // Serial settings arrive as numbers and enum member names. Enum.Parse
                        // throws on a name that is not a member, such as "Evn" for parity, and the
                        // outer catch then ends the command before any port is touched.
                        int inbaudRate = msg.iData;
                        int indataBits = msg.iData1;
                        string inportName = msg.sData;
                        string indialNumber = msg.sData1;
                        Parity inparity = (Parity)Enum.Parse(typeof(Parity), msg.sData2);
                        StopBits instopbits = (StopBits)Enum.Parse(typeof(StopBits), msg.sData3);
                        Handshake inFlowcontrol = (Handshake)Enum.Parse(typeof(Handshake), msg.sData4);

                        SerialTemplate.SerialConnector MODEMClient;
                        // The old connector for the port is detached and its port closed
                        // asynchronously before a new connector takes its place.
                        if (MODEMClientDevObjs.TryGetValue(inportName, out MODEMClient) == true)
                        {
                            deregisterDevMODEM(MODEMClient);
                            MODEMClientDevObjs.Remove(inportName);
                        }

                        registerDevMODEM(inportName);
                        MODEM_Connect(inportName, inbaudRate, indataBits, inparity, instopbits, inFlowcontrol, indialNumber);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_MODEMDisconnect
                    case eCommandID.Cmd_DisconnectSerialModem:
                        #region Modem Disconnect
                        // The port to close is taken from sData.
                        MODEM_Disconnect(msg.sData);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_UDPStart
                    case eCommandID.Cmd_UDP_Activate:
                        #region UDP-Broadcast Statup
                        // Any broadcaster already active is replaced by a new one.
                        registerDevUDP();
                        #endregion
                        break;
                    #endregion

                    #region Cmd_UDPDisconnect
                    case eCommandID.Cmd_UDP_Deactivate:
                        #region UDP-Broadcast Close
                        deregisterDevUDP();
                        #endregion
                        break;
                    #endregion

                    #region Cmd_IPTConnectToClient

                    // When clientConnected is already true, no request is sent. The handler
                    // answers itself by calling OnIPTClientOpenResponse with 1, which posts the
                    // same Rsp_ConnectToIPTClient that a real open would.
                    case eCommandID.Cmd_ConnectToIPTClient:
                        #region IP-T Connect to Client
                        string gateName1 = msg.sData; // sDeviceName
                        string clientName = msg.sData1;
                        string sNumberToCall = msg.sData2;

                        if (clientConnected == false)
                        {
                            System.Console.WriteLine("- Cmd_ConnectToIPTClient " + gateName1 + " " + clientName + " " + sNumberToCall);
                            IPTConnectToClient(gateName1, clientName, sNumberToCall);
                        }
                        else
                        {
                            System.Console.WriteLine("+ Cmd_ConnectToIPTClient " + gateName1 + " " + clientName + " " + sNumberToCall);
                            OnIPTClientOpenResponse(clientName, sNumberToCall, 1);
                        }
                        #endregion
                        break;
                    #endregion

                    #region Cmd_IPTSendData

                    case eCommandID.Cmd_IPTSendData:
                        #region IPT Send Data
                        // The job id is kept so data arriving later is tagged with it.
                        currentJobId = msg.JobId; 
                        string username1 = msg.sData;
                        object data;
                        // dataBlocks takes precedence over dataBlock when present; IPTSendData
                        // then picks the conversion by the object's runtime type.
                        if (msg.dataBlocks != null)
                            data = msg.dataBlocks;
                        else
                            data = msg.dataBlock;
                        IPTSendData(username1, data, msg.SMLInternMsgDelay);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_IPTDisconnectFromClient

                    // Mirrors the connect case. With no connection, the handler answers itself
                    // with close state 1, which keeps clientConnected false and reports bData
                    // true.
                    case eCommandID.Cmd_DisconnectFromIPTClient:
                        #region IP-T Disconnect from Client
                        string gateName2 = msg.sData; // sDeviceName
                        string clientName1 = msg.sData1;
                        string sNumberToCall1 = msg.sData2;

                        if (clientConnected == true)
                        {
                            // Only the gate name is passed on; the client name and number are used
                            // only for the local answer.
                            IPTDisconnectFromClient(gateName2);
                        }
                        else
                        {
                            OnIPTClientCloseResponse(clientName1, sNumberToCall1, 1);
                        }
                        #endregion
                        break;
                    #endregion

                    #region Cmd_LANSendData

                    case eCommandID.Cmd_LANSendData:
                        #region LAN Send Data
                        // The target Lan object is chosen by server IP only.
                        currentJobId = msg.JobId;
                        string ServerIP = msg.IP;
                        object inData;
                        if (msg.dataBlocks != null)
                            inData = msg.dataBlocks;
                        else
                            inData = msg.dataBlock;

                        LANSendData(ServerIP, inData, msg.SMLInternMsgDelay);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_MODEMSendData

                    case eCommandID.Cmd_ModemSendData:
                        #region MODEM Send Data
                        currentJobId = msg.JobId;
                        // The COM port comes from CommonResources, not from the message, so this
                        // send goes to that configured port.
                        string portName = CommonResources.modemComPort;
                        object outData;
                        if (msg.dataBlocks != null)
                            outData = msg.dataBlocks;
                        else
                            outData = msg.dataBlock;

                        MODEMSendData(portName, outData, msg.SMLInternMsgDelay);
                        #endregion
                        break;
                    #endregion

                    #region Cmd_UDPSendData

                    case eCommandID.Cmd_UDPSendData:
                        #region UDP Send Data
                        currentJobId = msg.JobId;
                        // A UDP send uses only the single dataBlock, at its full length.
                        UDPSendData(msg.dataBlock, msg.dataBlock.Length);
                        #endregion
                        break;
                    #endregion
                }
            }
            catch
            {
            }
        }
        #endregion
        #region IPT-Methoden

        #region LogIn, Logout

        /// <summary>
        /// Stores the chosen protocol and login mode, then logs in through either the shared TSC
        /// device or the gate's own IPT device. The choices are stored even when the gate has no
        /// entry, in which case no login is attempted. The send result only ends the method early;
        /// for IPT devices the outcome comes back through OnIptLogeIn.
        /// </summary>
        private void IPT_LogIn(string sDeviceName, string sPassword, string sServerIP, int iServerPort, iProtocolUsage iProtocolUsages, iProtocolUsage iLogInUsage)
        {
            this.iProtocolUsages = iProtocolUsages;
            this.iLogInUsage = iLogInUsage;
            bool SendOK;

            SimSClient.SimSClientDevIPT IPTClient;
            if (IPTClientDevObjs.TryGetValue(sDeviceName, out IPTClient) == true)
            {
                switch (iProtocolUsages)
                {
                    case iProtocolUsage.USE_PROTOCOL_TSC:
                        // The TSC device's login callback is not subscribed here; only its
                        // received data reaches this handler.
                        SendOK = ClientDevObj.SCD_LogIn(sServerIP, iServerPort, sDeviceName, sPassword, DEVICEID);
                        if (SendOK == false)
                        {
                            return;
                        }
                        break;
                    case iProtocolUsage.USE_PROTOCOL_IPT:
                        switch (iLogInUsage)
                        {
                            case iProtocolUsage.USE_PUBLIC_LOGIN:
                                SendOK = IPTClient.SCD_IPT_Public_LogIn(sServerIP, iServerPort, sDeviceName, sPassword, DEVICEID);
                                if (SendOK == false)
                                {
                                    return;
                                }
                                break;
                            case iProtocolUsage.USE_SCRAMBLED_LOGIN:
                                SendOK = IPTClient.SCD_IPT_Scrambled_LogIn(sServerIP, iServerPort, sDeviceName, sPassword, DEVICEID);
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns false when the gate is unknown or the stored protocol matches neither case;
        /// otherwise it returns the device's own logout result. The IPT entry stays in the
        /// dictionary with its handlers attached.
        /// </summary>
        private bool IPT_Logout(string sDeviceName)
        {
            bool LogedOut = false;

            SimSClient.SimSClientDevIPT IPTClient;
            if (IPTClientDevObjs.TryGetValue(sDeviceName, out IPTClient) == true)
            {
                switch (iProtocolUsages)
                {
                    case iProtocolUsage.USE_PROTOCOL_TSC:
                        LogedOut = ClientDevObj.SCD_LogOutAndClose();
                        break;
                    case iProtocolUsage.USE_PROTOCOL_IPT:
                        LogedOut = IPTClient.SCD_IPT_LogOutAndClose();
                        break;
                }
            }

            return LogedOut;
        }
        #endregion
        #region Informations-Austausch

        /// <summary>
        /// Signals a send to CommonInterface even when nothing ends up being sent. Data goes out
        /// only when the gate is registered and clientConnected is true, and exceptions at both
        /// levels are discarded.
        /// </summary>
        private void IPTSendData(string sDeviceName, object data, int delay)
        {
            CommonInterface.DataSendNotify();

            SimSClient.SimSClientDevIPT IPTClient;

            object lastdata = data;

            try
            {
                if (IPTClientDevObjs.TryGetValue(sDeviceName, out IPTClient) == true)
                {
                    try
                    {
                        if (clientConnected == true)
                        {
                            byte[] sendData;
                            switch (iProtocolUsages)
                            {
                                case iProtocolUsage.USE_PROTOCOL_TSC:
                                    // A string becomes one byte per char plus a trailing zero
                                    // byte, so "AB" gives {0x41, 0x42, 0x00}, length 3. Each char
                                    // is narrowed to its low 8 bits.
                                    if (lastdata is string)
                                    {
                                        sendData = new byte[((string)lastdata).Length + 1];
                                        for (int i = 0; i < ((string)lastdata).Length; i++) //InputData
                                        {
                                            sendData[i] = (byte)((string)lastdata)[i]; //InputData
                                        }
                                        ClientDevObj.SendDataByInterMsgDelay(sendData, sendData.Length, delay);
                                    }
                                    else if (lastdata is byte[])
                                    {
                                        // A byte[] is sent as given, without the extra zero byte.
                                        sendData = (byte[])lastdata;
                                        ClientDevObj.SendDataByInterMsgDelay(sendData, sendData.Length, delay);
                                    }
                                    else if (data is ArrayList)
                                    {
                                        // An ArrayList is passed through whole; data of any other
                                        // type is not sent.
                                        ClientDevObj.SendDataByInterMsgDelay((ArrayList)data, delay);
                                    }
                                    break;
                                // Uses the same conversions as the TSC branch, but sends through
                                // the gate's own IPT device.
                                case iProtocolUsage.USE_PROTOCOL_IPT:
                                    if (lastdata is string)
                                    {
                                        sendData = new byte[((string)lastdata).Length + 1];
                                        for (int i = 0; i < ((string)lastdata).Length; i++) //InputData
                                        {
                                            sendData[i] = (byte)((string)lastdata)[i]; //InputData
                                        }
                                        IPTClient.SendDataByInterMsgDelay(sendData, sendData.Length, delay);
                                    }
                                    else if (lastdata is byte[])
                                    {
                                        sendData = (byte[])lastdata;
                                        IPTClient.SendDataByInterMsgDelay(sendData, sendData.Length, delay);
                                    }
                                    else if (data is ArrayList)
                                    {
                                        IPTClient.SendDataByInterMsgDelay((ArrayList)data, delay);
                                    }
                                    break;
                            }
                        }
                    }
                    catch
                    {
                    }

                }
            }
            catch
            {
            }
        }

        #endregion
        #region Verbindungsanforderung (Anlage ist Client)

        /// <summary>
        /// Requires the gate's entry even on the TSC path. The request result is not returned; the
        /// controller learns the outcome from OnIPTClientOpenResponse when the device raises it.
        /// </summary>
        private void IPTConnectToClient(string sDeviceName, string clientName, string sNumberToCall)
        {
            SimSClient.SimSClientDevIPT IPTClient;
            if (IPTClientDevObjs.TryGetValue(sDeviceName, out IPTClient) == true)
            {
                bool SendOK;
                switch (iProtocolUsages)
                {
                    case iProtocolUsage.USE_PROTOCOL_TSC:
                        SendOK = ClientDevObj.SCD_ConnectRequest(clientName, sNumberToCall);
                        if (SendOK == false)
                        {
                            return;
                        }
                        break;
                    case iProtocolUsage.USE_PROTOCOL_IPT:
                        SendOK = IPTClient.SCD_ConnectRequest(clientName, sNumberToCall);
                        break;
                }
            }
        }

        /// <summary>
        /// As with connect, the gate's entry must exist even for TSC. The outcome reaches the
        /// controller through the close response or close request callbacks.
        /// </summary>
        private void IPTDisconnectFromClient(string sDeviceName)
        {
            SimSClient.SimSClientDevIPT IPTClient;
            if (IPTClientDevObjs.TryGetValue(sDeviceName, out IPTClient) == true)
            {
                bool SendOK;
                switch (iProtocolUsages)
                {
                    case iProtocolUsage.USE_PROTOCOL_TSC:
                        SendOK = ClientDevObj.SCD_DisconnectRequest();
                        if (SendOK == false)
                        {
                            return;
                        }
                        break;
                    case iProtocolUsage.USE_PROTOCOL_IPT:
                        SendOK = IPTClient.SCD_DisconnectRequest();
                        break;
                }
            }
        }
        #endregion

        #region Ereignismeldungsauswertung
        /// <summary>
        /// Shared receive path for the TSC device and every IPT device. Local listeners are called
        /// first; then the block is posted as CMD_MSGS_IN_SET_SML_REQ with the device's server ID
        /// and connect-to target. Unlike the UDP path, buff is not trimmed, and iData carries the
        /// count.
        /// </summary>
        private void IPTReceiveDataWrite(string Msg, byte[] buff, int count, TSC3.TscDevice device)
        {
            CommonInterface.DataReceiveNotify();

            if (IPTDevReceiveDataWrite != null)
            {
                IPTDevReceiveDataWrite(Msg, buff, count, device.getClientsServerID(), device.getClientConnectTo());
            }

            CommonData.Msg msg = new CommonData.Msg(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
            msg.SourceAddr = base.Address;
            msg.JobId = currentJobId;
            msg.dataBlock = buff;
            msg.sData = Msg;
            msg.sData1 = device.getClientsServerID();
            msg.sData2 = device.getClientConnectTo();
            msg.iData = count;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        private void IPTLogWrite(string Msg)
        {
        }

        /// <summary>
        /// On failure, the gate is logged out by its device name before the response goes out. The
        /// controller gets success, newAddress and its string in Rsp_ConnectToIPTMaster, while
        /// local listeners get only success.
        /// </summary>
        private void OnIptLogeIn(bool success, bool newAddress, string newAddressString, TSC3.TscDevice device)
        {
            if (IPTLogedIn != null)
            {
                IPTLogedIn(success);
            }

            if (success == false)
            {
                IPT_Logout(device.device_properties.devicename);
            }

            Msg msg = new Msg(eCommandID.Rsp_ConnectToIPTMaster);
            msg.SourceAddr = base.Address;
            msg.bData = success;
            msg.bData1 = newAddress;
            msg.sData = newAddressString;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        /// <summary>
        /// A closed IPT link clears clientConnected and is reported as CONNECTION_LOST, the same
        /// message LAN and modem closes post, with no detail of which link closed.
        /// </summary>
        private void OnIptClosed()
        {
            clientConnected = false;

            if (IPTClosed != null)
            {
                IPTClosed();
            }

            Msg msg = new Msg(eCommandID.CONNECTION_LOST);
            msg.SourceAddr = base.Address;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        /// <summary>
        /// Also called directly from OnRecvMsg with 1 when already connected. A response of 1 gives
        /// clientConnected true, bData true and iData 1; a response of 0 gives false, false and 0.
        /// </summary>
        private void OnIPTClientOpenResponse(string clientName, string sNumberToCall, int response)
        {
            if (response == 1)
            {
                clientConnected = true;
            }
            else
            {
                clientConnected = false;
            }

            if (IPTClientOpenResponse != null)
            {
                IPTClientOpenResponse(clientName, sNumberToCall, response);
            }

            Msg msg = new Msg(eCommandID.Rsp_ConnectToIPTClient);
            msg.SourceAddr = base.Address;
            msg.bData = clientConnected;
            msg.iData = response;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        /// <summary>
        /// A close from the remote side is answered as Rsp_DisconnectFromIPTClient with bData true,
        /// since the flag has just been cleared.
        /// </summary>
        private void OnIPTClientCloseRequest(string clientName, string sNumberToCall)
        {
            clientConnected = false;

            if (IPTClientCloseRequest != null)
            {
                IPTClientCloseRequest(clientName, sNumberToCall);
            }

            Msg msg = new Msg(eCommandID.Rsp_DisconnectFromIPTClient);
            msg.SourceAddr = base.Address;
            msg.bData = !clientConnected;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        /// <summary>
        /// A closeState of 1 clears the flag, so bData is true. Any other value leaves the flag
        /// unchanged, so bData is true only if the link was already marked closed.
        /// </summary>
        private void OnIPTClientCloseResponse(string clientName, string sNumberToCall, int closeState)
        {
            if (closeState == 1)
            {
                clientConnected = false;
            }

            if (IPTClientCloseResponse != null)
            {
                IPTClientCloseResponse(clientName, sNumberToCall, closeState);
            }

            Msg msg = new Msg(eCommandID.Rsp_DisconnectFromIPTClient);
            msg.SourceAddr = base.Address;
            msg.bData = !clientConnected;
            msgCtrl.PostMsg(msg, ControllerID);
        }
        #endregion
        #endregion
        #region LAN-Methoden

        #region Verbindungsauf- und -abbau

        /// <summary>
        /// Connects only when the entry exists and is not yet connected. The call's result is
        /// discarded, and the outcome is reported through OnLanConnected when the Lan object raises
        /// it.
        /// </summary>
        private void LAN_Connect(string sServerIP, int iServerPort, bool useSSL)
        {
            Lan LANClient;
            if (LANClientDevObjs.TryGetValue(sServerIP, out LANClient) == true)
            {
                if (LANClient.Connected == false)
                {
                    bool SendOK = false;
                        SendOK = LANClient.LAN_ConnectToTcpServer(sServerIP, iServerPort, useSSL);
                }
            }
        }

        /// <summary>
        /// The entry stays in the dictionary; only a new Cmd_ConnectToLan for the same IP replaces
        /// it.
        /// </summary>
        private void LAN_Disconnect(string sServerIP, int iServerPort)
        {
            Lan LANClient;
            if (LANClientDevObjs.TryGetValue(sServerIP, out LANClient) == true)
            {
                bool SendOK = false;
                    SendOK = LANClient.LAN_DisconnectFromTcpServer(sServerIP, iServerPort);
            }
        }
        #endregion
        #region Ereignismeldungsauswertung
        /// <summary>
        /// The device is cast to xSocket.xClient to read its IP and port, but only when a listener
        /// is attached. The controller message carries just the success flag.
        /// </summary>
        private void OnLanConnected(bool success, string responseMsg, TSC3.TscDevice device)
        {
            if (LANConnected != null)
            {
                xSocket.xClient xclient = (xSocket.xClient)device;
                LANConnected(xclient.IP, xclient.Port, success);
            }

            Msg msg = new Msg(eCommandID.Rsp_ConnectToLan);
            msg.SourceAddr = base.Address;
            msg.bData = success;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        /// <summary>
        /// Clears the flag shared with IPT, so a LAN close also blocks IPT sends until the next
        /// open response of 1.
        /// </summary>
        private void OnLanClosed(TSC3.TscDevice device)
        {
            clientConnected = false;

            if (LANDisconnected != null)
            {
                xSocket.xClient xclient = (xSocket.xClient)device;
                LANDisconnected(xclient.IP, xclient.Port);
            }

            Msg msg = new Msg(eCommandID.CONNECTION_LOST);
            msg.SourceAddr = base.Address;
            msgCtrl.PostMsg(msg, ControllerID);
        }
        #endregion
        #region Informations-Austausch

        /// <summary>
        /// Uses the same string, byte[] and ArrayList handling as IPTSendData, including the
        /// trailing zero byte for strings. It is gated on the Lan object's own Connected state
        /// instead of clientConnected.
        /// </summary>
        private void LANSendData(string serverIP, object data, int delay)
        {
            CommonInterface.DataSendNotify();
            Lan LANClient;
            if (LANClientDevObjs.TryGetValue(serverIP, out LANClient) == true)
            {
                try
                {
                    if (LANClient.Connected == true)
                    {
                        byte[] sendData;
                        if (data is string)
                        {
                            sendData = new byte[((string)data).Length + 1];
                            for (int i = 0; i < ((string)data).Length; i++)
                            {
                                sendData[i] = (byte)((string)data)[i];
                            }
                            LANClient.SendDataByInterMsgDelay(sendData, sendData.Length, delay);
                        }
                        else if (data is byte[])
                        {
                            sendData = (byte[])data;
                            LANClient.SendDataByInterMsgDelay(sendData, sendData.Length, delay);
                        }
                        else if (data is ArrayList)
                        {
                            LANClient.SendDataByInterMsgDelay((ArrayList)data, delay);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Posts the block like the IPT path, but leaves the sData fields unset; the server's
        /// address goes only to the local event.
        /// </summary>
        private void OnLANClient_LANDataReceived(byte[] buff, int count, TSC3.TscDevice device)
        {
            CommonInterface.DataReceiveNotify();

            if (LANReceiveDataWrite != null)
            {
                xSocket.xClient xclient = (xSocket.xClient)device;
                LANReceiveDataWrite(buff, count, xclient.IP, xclient.Port);
            }

            Msg msg = new Msg(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
            msg.SourceAddr = base.Address;
            msg.JobId = currentJobId;
            msg.dataBlock = buff;
            msg.iData = count;
            msgCtrl.PostMsg(msg, ControllerID);
        }
        #endregion
        #endregion
        #region MODEM-Methoden

        #region Verbindungsauf- und -abbau

        /// <summary>
        /// Builds fresh serial settings from the command, makes the found connector the current
        /// serialConnector and gives it those settings before opening asynchronously. With no entry
        /// for the port, the settings are still stored but nothing opens.
        /// </summary>
        private void MODEM_Connect(string portName, int baudRate, int dataBits, Parity parity, StopBits stopbits, Handshake flowcontrol, string dialNumber)
        {
            comStructure = new SerialTemplate.ComStructure();
            comStructure.PortName = portName;
            comStructure.BaudRate = baudRate;
            comStructure.DataBits = dataBits;
            comStructure.Parity = parity;
            comStructure.StopBits = stopbits;
            comStructure.Handshake = flowcontrol;
            comStructure.DialNumber = dialNumber;

            SerialTemplate.SerialConnector MODEMClient;
            if (MODEMClientDevObjs.TryGetValue(portName, out MODEMClient) == true)
            {
                serialConnector = MODEMClient;
                serialConnector.comStructure = comStructure;
                serialConnector.CreateAndOpenSerialPort_ASynch();
            }
        }

        private void OnModemConnected(bool success)
        {
            if (MODEMConnected != null)
            {
                MODEMConnected(success);
            }

            Msg msg = new Msg(eCommandID.Rsp_ConnectToSerialModem);
            msg.SourceAddr = base.Address;
            msg.bData = success;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        /// <summary>
        /// comPort is not carried into the posted message. This close also clears the flag shared
        /// with IPT and LAN.
        /// </summary>
        private void OnModemClosed(string comPort)
        {
            clientConnected = false;

            if (MODEMDisconnected != null)
            {
                MODEMDisconnected();
            }

            Msg msg = new Msg(eCommandID.CONNECTION_LOST);
            msg.SourceAddr = base.Address;
            msgCtrl.PostMsg(msg, ControllerID);
        }

        /// <summary>
        /// The port name is written into the shared settings, which are then handed to the
        /// connector. After starting the asynchronous close, the close is reported right away
        /// through OnModemClosed, without waiting for it to finish.
        /// </summary>
        private void MODEM_Disconnect(string portName)
        {
            comStructure.PortName = portName;

            SerialTemplate.SerialConnector MODEMClient;
            if (MODEMClientDevObjs.TryGetValue(portName, out MODEMClient) == true)
            {
                serialConnector = MODEMClient;
                serialConnector.comStructure = comStructure;
                serialConnector.CloseSerialPort_ASynch();
                OnModemClosed(portName);
            }
        }
        #endregion
        #region Informations-Austausch
        /// <summary>
        /// The lookup writes straight into the serialConnector field, so a send also changes which
        /// connector is current. It is gated on that connector's Connected state and uses the same
        /// conversions as the other send helpers.
        /// </summary>
        private void MODEMSendData(string comPort, object data, int delay)
        {
            CommonInterface.DataSendNotify();

            if (MODEMClientDevObjs.TryGetValue(comPort, out serialConnector) == true)
            {
                try
                {
                    if (serialConnector.Connected == true)
                    {
                        byte[] inData;
                        if (data is string)
                        {
                            inData = new byte[((string)data).Length + 1];
                            for (int i = 0; i < ((string)data).Length; i++)
                            {
                                inData[i] = (byte)((string)data)[i];
                            }
                            serialConnector.SendDataByInterMsgDelay(inData, inData.Length, delay);
                        }
                        else if (data is byte[])
                        {
                            inData = (byte[])data;
                            serialConnector.SendDataByInterMsgDelay(inData, inData.Length, delay);
                        }
                        else if (data is ArrayList)
                        {
                            serialConnector.SendDataByInterMsgDelay((ArrayList)data, delay);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Unlike the IPT and LAN receive paths, no local event is raised and CommonInterface is
        /// not notified; the block is only posted to the controller.
        /// </summary>
        private void MODEMDataReceived(byte[] buff, int count)
        {
            Msg msg = new Msg(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
            msg.SourceAddr = base.Address;
            msg.JobId = currentJobId;
            msg.dataBlock = buff;
            msg.iData = count;
            msgCtrl.PostMsg(msg, ControllerID);
        }
        #endregion
        #endregion
        #region UDP-Methoden

        #region Informations-Austausch
        /// <summary>
        /// CommonInterface is notified even when no broadcaster is active, in which case the data
        /// is not sent.
        /// </summary>
        private void UDPSendData(byte[] buffer, int count)
        {
            CommonInterface.DataSendNotify();

            if (BroadcastObj != null)
            {
                BroadcastObj.Send(buffer, count);
            }
        }

        /// <summary>
        /// The received bytes are copied into a new array of exactly count bytes; for example, 5
        /// bytes received into a 1024-byte buffer posts 5 bytes. Only the sender's address, not its
        /// port, goes into sData, and no JobId is set.
        /// </summary>
        private void UDP_Broadcast_UDPDataReceived(byte[] buff, int count, IPEndPoint remoteIP)
        {
            Msg msg = new Msg(eCommandID.Cmd_IncomingUDPData);
            msg.SourceAddr = base.Address;
            byte[] data = new byte[count];
            Buffer.BlockCopy(buff, 0, data, 0, count);
            msg.dataBlock = data;
            msg.sData = remoteIP.Address.ToString();
            msgCtrl.PostMsg(msg, ControllerID);
        }
        #endregion
        #endregion
    }
}
