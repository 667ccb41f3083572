/*
 * Drives one simulated IPT client over a single TscDevice. Public SCD_ methods build and send
 * protocol messages. The constructor wires the device callbacks to private handlers that log,
 * answer requests and raise this class's events. Login happens in three stages: SCD_LogIn starts
 * the socket connect, SCD_IPT_Dev_OnConnected sends the scrambled or public login request, and the
 * login response handlers set opt.bLogInStatus and arm the watchdog timer. Most send methods check
 * opt.bLogInStatus or opt.bConnectStatus first and return false without sending when it is clear.
 * Push transfers share PushWindow and PushDataQueue so one buffered request is outstanding at a
 * time, and ReconnectTimer repeats the login after a maintenance request, using a new address when
 * one was supplied.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using DrateNex;
using xSocket;
using System.Net;
using TSC3;
using TSC3.Device;
using System.IO;
using TscTypes;

namespace SimSClient
{
    /// <summary>
    /// Each instance creates its own TscDevice and both timers in its constructor, so several
    /// simulated clients need several instances.
    /// </summary>
    public class SimSClientDevIPT : DataQueque
    {
        /// <summary>
        /// ip, user, pwd and deviceID hold the arguments of the latest SCD_LogIn call.
        /// SCD_IPT_Dev_OnConnected reads user and pwd for the login request, and the device
        /// identifier handlers send deviceID.
        /// </summary>
        private string ip = "";
        private string user = "";
        private string pwd = "";
        private string deviceID = "";
        /// <summary>
        /// Version string returned in each IptDeviceFirmwareResponse unless bNoFWRsp is set.
        /// </summary>
        private string sVersion = "1111";
        /// <summary>
        /// When false, an incoming IptConnectionOpenRequest on an idle link gets no response at all
        /// and the link stays unconnected; it is set through SCD_SetCS_accept.
        /// </summary>
        private bool bCS_accept = true;    // first: yes we accept
        /// <summary>
        /// Entries are added only while PushWindow is above zero and are taken out one at a time as
        /// push data transfer responses arrive; SCD_LogIn clears it.
        /// </summary>
        private Queue<pushdata> PushDataQueue = new Queue<pushdata>();  // queue of push transfers, waiting for approval (quit PushWindow)
        /// <summary>
        /// sServerIP through DevId and scramledLogin keep the parameters of the last
        /// SCD_IPT_Scrambled_LogIn or SCD_IPT_Public_LogIn call, so ReconnectTimer_Elapsed can
        /// repeat the same login type with the same credentials; 26863 is only the starting port
        /// until one of those calls sets it.
        /// </summary>
        string sServerIP = "";
        int iServerPort = 26863;
        string sDeviceName = "";
        string sPassword = "";
        string DevId = "";
        bool scramledLogin = true;
        /// <summary>
        /// Address delivered by a maintenance request or by a login response with code 5;
        /// ReconnectTimer_Elapsed uses it only while got_newAddress is true and the string is not
        /// empty.
        /// </summary>
        string new_Adress = "";


        /// <summary>
        /// Read in SDC_IPT_Dev_OnIptPushDataTransferRequest; as a const true, the branch that stays
        /// silent there is reached only by changing this value.
        /// </summary>
        private const bool SIMSCLIENT_SEND_PUSH_DATA_TRANSFER_RESPONSE = true;
        //True says that the IPT Simulator Client sends Push Data Transfer Responses, on receipt of Push Data Transfer Requests sent by remote Gate.
        //False says that the IPT Simulator Client never sends Push Data Transfer Response.
        const int IPT_PUSH_PACKET_SIZE = 1000;
        const int IPT_PUSH_WINDOW_SIZE = 1;

        /// <summary>
        /// The single connection of this client; all sends and all protocol callbacks go through
        /// it.
        /// </summary>
        TscDevice device_ref;

        /// <summary>
        /// PushWindow counts buffered push data transfer requests sent and not yet answered:
        /// SCD_IPT_PushDataTransferReq raises it to 1 and SDC_IPT_Dev_OnIptPushDataTransferResponse
        /// lowers it. port is set by SCD_LogIn for the socket connect.
        /// </summary>
        int port, PushWindow;

        /// <summary>
        /// Test switches, each set by its own SCD_ setter. When true they, in order: stop watchdog
        /// sends, suppress device identifier responses, suppress IP statistic responses, send a
        /// device identifier response right after login, answer IP statistic requests with an
        /// unknown command response, and suppress connection close, firmware and protocol version
        /// responses.
        /// </summary>
        private bool bWDTDisabled;
        private bool bDevIdRespDisabled;
        private bool bIpStatRespDisabled;
        private bool bEarlyDevID;
        private bool bIptUkn;
        private bool bNoTermRsp;
        private bool bNoFWRsp;
        private bool bNoPVRsp;

        /// <summary>
        /// Set when a new address arrives. Cleared by SCD_IPT_Scrambled_LogIn, SCD_IPT_Public_LogIn
        /// and ReconnectTimer_Elapsed, so a stored address drives at most one reconnect.
        /// </summary>
        bool got_newAddress;

        private long lPushChannelNumber;
        /// <summary>
        /// The watchdog timer starts stopped and is started only by a successful login response,
        /// which also sets its interval; SCD_IPT_LogOutAndClose and SCD_IPT_Dev_OnClosed stop it.
        /// </summary>
        private System.Timers.Timer WDT_IPT_SendTimerObj;
        private System.Timers.Timer ReconnectTimer;

        /// <summary>
        /// Sent in protocol version responses; no member of this class assigns it, so it keeps the
        /// int default 0.
        /// </summary>
        int iProtocolVersion;
        /// <summary>
        /// Maximum packet size from the last push channel open response. It starts at 0, so a file
        /// push is refused for any non-empty file until such a response has arrived.
        /// </summary>
        int iCurrentTargetPaketSize;

        /// <summary>
        /// opt.bLogInStatus and opt.bConnectStatus are the two state flags that most send methods
        /// check; IPTOptionsObj.useScrambledLogin tells SCD_IPT_Dev_OnConnected which login request
        /// to build.
        /// </summary>
        public Options opt;
        public IptOptions IPTOptionsObj;

        /// <summary>
        /// IPTClientCloseRequest, IPTClientCloseResponse, IPTClientOpenResponse, IPTClosed,
        /// IPTLogedIn and LogIPT are skipped when nothing is subscribed. ReceiveDataWrite,
        /// SetChannelNumber and SetPushData instead make their raising helpers throw when no
        /// handler is attached.
        /// </summary>
        public event IPTClientCloseRequestDelegate IPTClientCloseRequest;
        public event IPTClientCloseResponseDelegate IPTClientCloseResponse;
        public event IPTClientOpenResponseDelegate IPTClientOpenResponse;

        public event IPTDevClosedDelegate IPTClosed;

        /// <summary>
        /// Raised on a failed socket connect and from both login response handlers, with the
        /// outcome in its flags.
        /// </summary>
        public event IPTLogedInDelegate IPTLogedIn;

        public event LogDelegate LogIPT;

        public event ReceiveDataWriteDelegate ReceiveDataWrite;

        public event SetChannelNumberDelegate SetChannelNumber;

        public event SetPushDataDelegate SetPushData;

        /// <summary>
        /// Sets up the options, both timers and the device, and subscribes the device callbacks
        /// before any SCD_LogIn call can start a connect.
        /// </summary>
        public SimSClientDevIPT()
            : base("Lan")
        {
            opt = new Options();
            IPTOptionsObj = new IptOptions();
            opt.bConnectStatus = false;
            opt.bLogInStatus = false;

            // Created with AutoReset so it repeats once started, but the Stop() call below leaves
            // it idle; its 100000 ms interval is replaced when a login succeeds.
            WDT_IPT_SendTimerObj = new System.Timers.Timer();
            WDT_IPT_SendTimerObj.Elapsed += new ElapsedEventHandler(SCD_IPT_WDT_SendTimerCB);
            WDT_IPT_SendTimerObj.AutoReset = true;
            WDT_IPT_SendTimerObj.Enabled = true;
            WDT_IPT_SendTimerObj.Interval = 100000;
            WDT_IPT_SendTimerObj.Stop();


            device_ref = new TscDevice();
            // Marks the device as IPT before any connect is started.
            device_ref.device_status.Protocol = eGateProtocol.IPT;


            // callbacks
            device_ref.OnConnected += new TscDevice.OnConnectDelegate(SCD_IPT_Dev_OnConnected);
            device_ref.OnClosed += new TscDevice.OnCloseDelegate(SCD_IPT_Dev_OnClosed);

                device_ref.OnIptPushTargetRegisterResponse += new TscDevice.OnIptPushTargetRegisterResponseDelegate(SCD_IPT_Dev_OnPushTargetRegisterResponse);
                device_ref.OnIptPushTargetDeregisterResponse += new TscDevice.OnIptPushTargetDeregisterResponseDelegate(SCD_IPT_Dev_OnPushTargetDeRegisterResponse);
                device_ref.OnIptPushChannelOpenResponse += new TscDevice.OnIptPushChannelOpenResponseDelegate(SDC_IPT_Dev_OnIptPushChannelOpenResponse);
                device_ref.OnIptPushChannelCloseResponse += new TscDevice.OnIptPushChannelCloseResponseDelegate(SDC_IPT_Dev_OnIptPushChannelCloseResponse);
                device_ref.OnIptPushDataTransferRequest += new TscDevice.OnIptPushDataTransferRequestDelegate(SDC_IPT_Dev_OnIptPushDataTransferRequest);
                device_ref.OnIptPushDataTransferResponse += new TscDevice.OnIptPushDataTransferResponseDelegate(SDC_IPT_Dev_OnIptPushDataTransferResponse);

                device_ref.OnIptPushChannelCloseRequest += new TscDevice.OnIptPushChannelCloseRequestDelegate(SDC_IPT_Dev_OnIptPushChannelCloseRequest);
                device_ref.OnIptDeviceFirmwareRequest += new TscDevice.OnIptDeviceFirmwareRequestDelegate(SDC_IPT_Dev_OnIptDeviceFirmwareRequest);
                device_ref.OnIptDeviceIdentifierRequest += new TscDevice.OnIptDeviceIdentifierRequestDelegate(SDC_IPT_Dev_OnIptDeviceIdentifierRequest);
                device_ref.OnIptIPStatisticRequest += new TscDevice.OnIptIPStatisticRequestDelegate(SDC_IPT_Dev_OnIptIPStatisticRequest);
                device_ref.OnIptProtocolVersionRequest += new TscDevice.OnIptProtocolVersionRequestDelegate(SDC_IPT_Dev_OnIptProtocolVersionRequest);

                device_ref.OnIptPublicLoginResponse += new TscDevice.OnIptPublicLoginResponseDelegate(SDC_IPT_Dev_OnIptPublicLoginResponse);
                device_ref.OnIptScrambledLoginResponse += new TscDevice.OnIptScrambledLoginResponseDelegate(SDC_IPT_Dev_OnIptScrambledLoginResponse);

                device_ref.OnIptConnectionOpenRequest += new TscDevice.OnIptConnectionOpenRequest_Delegate(device_ref_OnIptConnectionOpenRequest);
                device_ref.OnIptConnectionOpenResponse += new TscDevice.OnIptConnectionOpenResponse_Delegate(device_ref_OnIptConnectionOpenResponse);
                device_ref.OnIptConnectionCloseRequest += new TscDevice.OnIptConnectionCloseRequest_Delegate(device_ref_OnIptConnectionCloseRequest);
                device_ref.OnIptConnectionCloseResponse += new TscDevice.OnIptConnectionCloseResponse_Delegate(device_ref_OnIptConnectionCloseResponse);

                // Raw connection data goes to device_ref_OnData, which needs a ReceiveDataWrite
                // subscriber.
                device_ref.OnData += new TscDevice.OnDataDelegate(device_ref_OnData);

                device_ref.OnIptPushTargetNameListResponsed += new TscDevice.OnIptPushTargetNameListResponseDelegate(SDC_IPT_Dev_PushNameListResponse);

                device_ref.OnIptMaintenanceRequest += new TscDevice.OnIptMaintenanceRequestDelegate(device_ref_OnIptMaintenanceRequest);
                device_ref.OnIptProtocolVersionResponse += new TscDevice.OnIptProtocolVersionResponseDelegate(device_ref_OnIptProtocolVersionResponse);

                device_ref.OnWatchdog += new TscDevice.OnWatchdogDelegate(device_ref_OnWatchdog);

            // Created disabled, and only device_ref_OnIptMaintenanceRequest enables it. Its
            // handler disables it again on the first tick, so each maintenance request causes one
            // reconnect attempt even though AutoReset is true.
            ReconnectTimer = new System.Timers.Timer();
            ReconnectTimer.Elapsed += new ElapsedEventHandler(ReconnectTimer_Elapsed);
            ReconnectTimer.AutoReset = true;
            ReconnectTimer.Enabled = false;
            ReconnectTimer.Interval = 100000;
            ReconnectTimer.Stop();

        }




        /// <summary>
        /// Runs on a timer thread once the maintenance idle time has passed, and repeats the last
        /// login type with the stored credentials.
        /// </summary>
        private void ReconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            string serverIP;

            // Disabled first so the AutoReset timer does not fire again while this login is under
            // way.
            ReconnectTimer.Enabled = false;

            // Clears the link flag so the new session starts unconnected;
            // device_ref_OnIptConnectionOpenRequest answers busy while it is set.
            device_ref.device_status.LL.connected = false;

            // Example: a maintenance request with a non-empty newAddress sets got_newAddress and
            // new_Adress, so this tick connects there. With an empty newAddress, new_Adress
            // becomes empty and sServerIP is used.
            if ((got_newAddress == true) && (new_Adress != ""))
            {
                serverIP = new_Adress;
                SCD_Log("NEW ADDRESS ==> reconnect to " + serverIP);
            }
            else
            {
                // sServerIP is never replaced by a new address, so a later reconnect without a
                // fresh address goes back to the original server.
                serverIP = sServerIP;
                SCD_Log("RECONNECT ==> reconnect to " + serverIP);
            }

            // Both branches clear got_newAddress and differ only in the login flag; SCD_LogIn
            // returns false and does nothing if opt.bLogInStatus is still true.
            if (scramledLogin == true)
            {
                got_newAddress = false;
                SCD_Log("SCD_IPT_Scrambled_LogIn:Server-IP:" + serverIP + "Port:" + iServerPort + "User:" + sDeviceName + "Pass:***" + "ID:" + DevId);

                IPTOptionsObj.useScrambledLogin = true;
                bool bRet = SCD_LogIn(serverIP, iServerPort, sDeviceName, sPassword, DevId);
            }
            else
            {
                got_newAddress = false;
                SCD_Log("SCD_IPT_Public_LogIn:Server-IP:" + serverIP + "Port:" + iServerPort + "User:" + sDeviceName + "Pass:***" + "ID:" + DevId);

                IPTOptionsObj.useScrambledLogin = false;

                bool bRet = SCD_LogIn(serverIP, iServerPort, sDeviceName, sPassword, DevId);
            }

           
        }




        /// <summary>
        /// Answers a maintenance request with success, drops the socket without a terminate
        /// message, and schedules a reconnect after idleTime minutes, to newAddress when one is
        /// given.
        /// </summary>
        private void device_ref_OnIptMaintenanceRequest(TscDevice device, int idleTime, string newAddress, byte seq)
        {
            SCD_Log("OnIptMaintenanceRequest:Received for:" + device.device_properties.devicename);
            SCD_Log("-- Window=" + idleTime + " newAddress=" + newAddress);
                        
            // respond
            TscDeviceMsg_IptMaintenanceResponse rsp = new TscDeviceMsg_IptMaintenanceResponse(seq);
            rsp.response.val = 1;
            device_ref.SendMsg(rsp);

            // Blocks the calling thread for 1500 ms between sending the response and closing the
            // socket.
            System.Threading.Thread.Sleep(1500);
            SCD_Log("Close:Socket");
            device_ref.Close();     // just close the socket without sending <IptTerminateConnection.Request> Request

            // new_Adress is overwritten even with an empty string, while got_newAddress is only
            // ever turned true here, never false.
            if (newAddress != "")
            {
                got_newAddress = true;
            }
            new_Adress = newAddress;

            // idleTime is in minutes: idleTime 2 gives 120000 ms. An idleTime of 0 or less gives
            // an interval that System.Timers.Timer rejects with ArgumentException, and values
            // above 35791 overflow the int product.
            ReconnectTimer.Interval = (60000 * idleTime);
            ReconnectTimer.Enabled = true;
        }




        /// <summary>
        /// Passes the remote's answer to a connection close request on to IPTClientCloseResponse,
        /// with the client name and number stored by SCD_ConnectRequest; no state changes here.
        /// </summary>
        private void device_ref_OnIptConnectionCloseResponse(TscDevice device, int response, byte seq)
        {
            SCD_Log("device_ref_OnIptConnectionCloseResponse:Received:IptConnectionCloseResponse for:" + device.device_properties.devicename + "Response:" + response);

            if (IPTClientCloseResponse != null)
            {
                IPTClientCloseResponse(device.getClientsServerID(), device.getClientConnectTo(), response);
            }
        }




        /// <summary>
        /// Completes SCD_ConnectRequest. Response 1 sets opt.bConnectStatus and LL.connected, and
        /// any other value clears them. IPTClientOpenResponse gets the raw code in both cases, and
        /// connect_inProgress is cleared either way.
        /// </summary>
        private void device_ref_OnIptConnectionOpenResponse(TscDevice device, int response, byte seq)
        {
            SCD_Log("SCD_dev_OnIptConnectionOpenResponse:Received:IptConnectionOpenResponse for:" + device.device_properties.devicename + "Response:" + response);

            if (response == 1)  // success
            {
                SCD_Log("Connect:Response:CONNECT");
                opt.bConnectStatus = true;
                device.device_status.LL.connected = true;

                if (IPTClientOpenResponse != null)
                {
                    IPTClientOpenResponse(device.getClientsServerID(), device.getClientConnectTo(), response);
                }
            }
            else
            {
                SCD_Log("Connect:Response:?");

                opt.bConnectStatus = false;
                SCD_Log("NO CARRIER");

                device.device_status.LL.connected = false;

                if (IPTClientOpenResponse != null)
                {
                    IPTClientOpenResponse(device.getClientsServerID(), device.getClientConnectTo(), response);
                }
            }

            device.device_status.LL.connect_inProgress = false;
        }




        /// <summary>
        /// Turns each of the first count bytes into the char with the same code (0 to 255), so the
        /// string has exactly count characters; the raw buffer and count are passed on as well.
        /// </summary>
        private void device_ref_OnData(TscDevice device, byte[] buff, int count)
        {
            string sReceivedMessage = "";

            SCD_Log("DATA Cnt:" + count + ":");

            for (int i = 0; i < count; i++)
            {
                sReceivedMessage += (char)buff[i];
            }

            // Throws if nothing is subscribed to ReceiveDataWrite, and the exception goes back to
            // the device callback that delivered the data.
            SCD_ReceiveDataWrite(sReceivedMessage, buff, count, device);
            
        }




        /// <summary>
        /// Remote close of the data connection. Both connection flags are cleared first, then a
        /// success response goes out with the request seq unless bNoTermRsp is set, and
        /// IPTClientCloseRequest is raised last.
        /// </summary>
        private void device_ref_OnIptConnectionCloseRequest(TscDevice device, byte seq)
        {
            opt.bConnectStatus = false;     // remember for all functions and dispay
            device.device_status.LL.connected = false;

            SCD_Log("NO CARRIER");
            Console.WriteLine("received IptConnectionCloseRequest for " + device.device_properties.devicename + " SEQ=" + seq);
            
            if (bNoTermRsp == false)
            {
                Console.WriteLine("send IptConnectionCloseResponse    for " + device.device_properties.devicename + " SEQ=" + seq);
                // respond (no matter what)...
                TscDeviceMsg_IptConnectionCloseResponse rsp = new TscDeviceMsg_IptConnectionCloseResponse(seq);
                rsp.response.val = 1;  // success
                device_ref.SendMsg(rsp);
            }
            else
            {
                Console.WriteLine("Do NOT send IptConnectionCloseResponse    for " + device.device_properties.devicename);
            }
            

            if (IPTClientCloseRequest != null)
            {
                IPTClientCloseRequest(device.getClientsServerID(), device.getClientConnectTo());
            }

        }




        /// <summary>
        /// Incoming call, answered with the request seq: busy (2) while LL.connected is set,
        /// success (1) when bCS_accept is true, and nothing at all when it is false. Only the
        /// success path sets the connection flags.
        /// </summary>
        private void device_ref_OnIptConnectionOpenRequest(TscDevice device, string number, byte seq)
        {
            SCD_Log("SCD_dev_OnIptConnectionOpenRequest:Number:" + number + ":Received:IptConnectionOpenRequest:for:" + device.device_properties.devicename);
            SCD_Log("Connect:Request:<-");

            if (device.device_status.LL.connected)
            {
                SCD_Log("was already CONNECTED ==> BUSY");
                // respond (no matter what)...
                TscDeviceMsg_IptConnectionOpenResponse rsp = new TscDeviceMsg_IptConnectionOpenResponse(seq);
                rsp.response.val = 2;  // Busy
                device.SendMsg(rsp);
            }
            else
            {
                if (bCS_accept == true)
                {
                    SCD_Log("CONNECT request ==> OK");
                    // respond (no matter what)...
                    TscDeviceMsg_IptConnectionOpenResponse rsp = new TscDeviceMsg_IptConnectionOpenResponse(seq);
                    rsp.response.val = 1;  // success
                    device.SendMsg(rsp);

                    opt.bConnectStatus = true;     // remember for all functions and dispay
                    device.device_status.LL.connected = true;
                }
                else
                {
                    SCD_Log("CONNECT request ==> OK, BUT not accepted (see checkbox)");
                }
            }


            // Diagnostic logging of both the LL and the CS connection flags after the decision
            // above.
            if (device.device_status.LL.connected == false)
            {
                SCD_Log("device.device_status.LL.connected == false");
            }
            else
            {
                SCD_Log("device.device_status.LL.connected == true");
            }
            if (device.device_status.CS.connected == false)
            {
                SCD_Log("device.device_status.CS.connected == false");
            }
            else
            {
                SCD_Log("device.device_status.CS.connected == true");
            }
        }




        /// <summary>
        /// Sends a push target name list request whose filter fields are copied from NameListPara;
        /// the answer arrives in SDC_IPT_Dev_PushNameListResponse. Returns false without sending
        /// when not logged in.
        /// </summary>
        public bool SCD_IPT_PushtargetNameListRequest(PushTargetNameListParameter NameListPara)
        {
            bool bResult = false;     // not successful (yet)

            if (true == opt.bLogInStatus)
            {
                SCD_Log("SCD_IPT_PushtargetNameListRequest:");

                // assemble and send message
                TscDeviceMsg_IptPushTargetNamelistRequest msg = new
                    TscDeviceMsg_IptPushTargetNamelistRequest(device_ref.getNextSeqNo());

                // insert filter
                msg.pushTargetNameListFilter.account = NameListPara.sAccount;
                msg.pushTargetNameListFilter.deviceId = NameListPara.sDeviceID;
                msg.pushTargetNameListFilter.number = NameListPara.sNumber;
                msg.pushTargetNameListFilter.targetName = NameListPara.sTargetName;
                msg.pushTargetNameListFilter.version = NameListPara.sVersion;

                device_ref.SendMsg(msg);

                bResult = true;    // success
            }
            else
            {
                SCD_Log("SCD_IPT_PushtargetNameListRequest:Error:Not Connected");
                bResult = false;     // not successful 
            }

            return (bResult);
        }




        /// <summary>
        /// Starts an outgoing data connection. It returns true once the request is sent, not when
        /// it is accepted; opt.bConnectStatus only becomes true when
        /// device_ref_OnIptConnectionOpenResponse sees response 1.
        /// </summary>
        public bool SCD_ConnectRequest(string clientName, string sNumberToCall)
        {
            bool bResult = false;    // not successful

            if (opt.bConnectStatus == true)
            {
                SCD_Log("SCD_ConnectRequest:Error:Already Connected");
            }
            else
            {
                SCD_Log("SCD_ConnectRequest:Calling:" + sNumberToCall);

                // assemble and send message
                TscDeviceMsg_IptConnectionOpenRequest msg = new
                    TscDeviceMsg_IptConnectionOpenRequest(device_ref.getNextSeqNo());

                // insert required parameters
                msg.number = sNumberToCall;     // target number

                // Stored on the device so the open and close handlers can report the same client
                // name and number through their events.
                device_ref.setClientConnectTo(sNumberToCall);
                device_ref.setClientsServerID(clientName);

                device_ref.SendMsg(msg);

                bResult = true;
            }

            return (bResult);
        }




        /// <summary>
        /// Prefixes each log line with "IPT:" and drops it silently when LogIPT has no subscriber;
        /// always returns true.
        /// </summary>
        bool SCD_Log(string Msg)
        {
            if (LogIPT != null)
            {
                LogIPT("IPT:" + Msg);
            }
            return (true);
            
        }




        /// <summary>
        /// Unlike SCD_Log, this helper and the two below throw when their event has no subscriber.
        /// ReceiveDataWrite, SetChannelNumber and SetPushData must therefore be subscribed before
        /// data, push channel open responses or push data blocks can arrive.
        /// </summary>
        bool SCD_ReceiveDataWrite(string Msg, byte[] buff, int count, TscDevice device)
        {
            if (ReceiveDataWrite != null)
            {
                ReceiveDataWrite(Msg, buff, count, device);
            }
            else
            {
                throw new Exception("The method Log or operation is not implemented.");
            }
            return (true);
        }




        /// <summary>
        /// Called from SDC_IPT_Dev_OnIptPushChannelOpenResponse; throws if SetChannelNumber has no
        /// handler.
        /// </summary>
        bool SCD_IPT_SetChannelNumber(long lChannelNumber)
        {
            if (SetChannelNumber != null)
            {
                SetChannelNumber(lChannelNumber);
            }
            else
            {
                throw new Exception("The method Log or operation is not implemented.");
            }
            return (true);
        }




        /// <summary>
        /// Called for each incoming push data block with a size above zero; throws if SetPushData
        /// has no handler.
        /// </summary>
        bool SCD_IPT_SetPushData(byte[] dataBlock)
        {
            if (SetPushData != null)
            {
                SetPushData(dataBlock);
            }
            else
            {
                throw new Exception("The method Log or operation is not implemented.");
            }
            return (true);
        }




        /// <summary>
        /// Overrides the DataQueque member and forwards to SCD_SendData, dropping its bool result.
        /// </summary>
        public override void OnSendData(byte[] DataBuffer, int len)
        {
            SCD_SendData(DataBuffer, len);
        }




        /// <summary>
        /// Sends raw data on the open data connection; it checks only opt.bConnectStatus, not the
        /// login flag, and returns false without sending while no connection is open.
        /// </summary>
        public bool SCD_SendData(byte[] baDataBuffer, int iLen)
        {
            bool bResult = false;     // not successful (yet)

            SCD_Log("SCD_SendData:Len:" + iLen + "Data:" + baDataBuffer);

            if (opt.bConnectStatus == true)
            {
                device_ref.SendData(baDataBuffer, iLen);
                bResult = true;    // success
            }
            else
            {
                SCD_Log("SCD_SendData:false:NotConnected");
                bResult = false;     // not successful 
            }

            return (bResult);
        }




        // connect to remote, initiate (IPT-Trace-File-)scenario
        public bool SCD_IPT_Scrambled_LogIn
            (string ip_,        // remote socket address
             int port_,         // remote port
             string user_,
             string pwd_,
             string devid_)     // device Id
        {
            // Stores the parameters for ReconnectTimer_Elapsed, selects the scrambled login and
            // returns the result of SCD_LogIn, which is true when the connect was started.
            bool bResult = false;

            sServerIP = ip_;
            iServerPort = port_;
            sDeviceName = user_;
            sPassword = pwd_;
            DevId = devid_;
            scramledLogin = true;
            got_newAddress = false;

            SCD_Log("SCD_IPT_Scrambled_LogIn:Server-IP:" + ip_ + "Port:" + port_ + "User:" + user_ + "Pass:***" + "ID:" + devid_);

            IPTOptionsObj.useScrambledLogin = true;
            bResult = SCD_LogIn(ip_, port_, user_, pwd_, devid_);

            return (bResult);
        }




        /// <summary>
        /// Sends a whole file as raw connection data while a data connection is open. The result is
        /// true whenever opt.bConnectStatus is set, including when the file does not exist.
        /// </summary>
        public bool SCD_SendFile(string sPathToFileToSend)
        {
            bool bResult = false;     // not successful (yet)
            byte seq;

            SCD_Log("Found File to Send:" + sPathToFileToSend);

            if (opt.bConnectStatus == true)
            {
                seq = device_ref.getNextSeqNo();

                // send file
                if (File.Exists(sPathToFileToSend))
                {
                    SCD_Log("File:" + sPathToFileToSend + ":Exist");

                    FileInfo fi = null;
                    fi = new System.IO.FileInfo(sPathToFileToSend);

                    SCD_Log("File Length:" + fi.Length);

                    Byte[] byDataBuffer;
                    byDataBuffer = File.ReadAllBytes(sPathToFileToSend);

                    // The full file is read into memory and sent in one SendData call, with the
                    // file length as count.
                    device_ref.SendData(byDataBuffer, (int)fi.Length);
                }
                else
                {
                    SCD_Log("Error:File Does not exist");
                }

                bResult = true;    // success
            }
            else
            {
                SCD_Log("Error: Not Connected or Logged In");
                bResult = false;     // not successful 
            }

            return (bResult);
        }




        /// <summary>
        /// Sends one push data block, or a file when sPathToFileToSend is set. In the block path
        /// only one request may be outstanding: while PushWindow is above zero the block is queued
        /// and the method still returns true, and SDC_IPT_Dev_OnIptPushDataTransferResponse later
        /// sends it with a null path.
        /// </summary>
        public bool SCD_IPT_PushDataTransferReq
                   (byte[] baPushData, int iLen,
                    string iChannelNumber,
                    string iSourceID,
                    string iStatus,
                    string iBlockNumber,
                    string sPathToFileToSend)
        {
            bool bResult = false;     // not successful (yet)
            byte seq;

            if (sPathToFileToSend == null)
            {
                if (true == opt.bLogInStatus)
                {
                    // Example: the first call finds PushWindow 0, raises it to 1 and sends. A
                    // second call before the response is queued. The response brings PushWindow
                    // back to 0 and sends the queued block, which raises it to 1 again.
                    if (PushWindow > 0)
                    {
                        pushdata NewPushData = new pushdata();
                        NewPushData.MyByteArray = baPushData;
                        NewPushData.TextLength = iLen;
                        NewPushData.ChannelNumberText = iChannelNumber;
                        NewPushData.SourceIDText = iSourceID;
                        NewPushData.StatusText = iStatus;
                        NewPushData.BlockNumberText = iBlockNumber;

                        PushDataQueue.Enqueue(NewPushData);
                        SCD_Log("WINDOW>0 --> Pushdata Queued");

                        bResult = true;    // success
                    }
                    else
                    {
                        PushWindow++;
                        seq = device_ref.getNextSeqNo();
                        SCD_Log("SCD_IPT_PushDataTransferReq:Len:" + iLen + "SourceID:" + iSourceID + "Status:" + iStatus + "BlockNumber:" + iBlockNumber + "SeqNum:" + seq);

                        // build message
                        TscDeviceMsg_IptPushDataTransferRequest rsp = new TscDeviceMsg_IptPushDataTransferRequest(seq);

                        // ArraySize is taken from iLen, while dataBlock carries the whole
                        // baPushData array.
                        rsp.ArraySize.val = iLen;

                        // Convert.ToInt32 throws FormatException for non-numeric text and
                        // OverflowException outside the int range, and returns 0 for a null
                        // string.
                        int iChanNum = Convert.ToInt32(iChannelNumber);
                        rsp.channelNumber.val = iChanNum;

                        int iSrcId = Convert.ToInt32(iSourceID);
                        rsp.dataSourceId.val = iSrcId;

                        // it is not allowed to use a non byte var
                        byte bStatus = Convert.ToByte(iStatus);
                        // Convert.ToByte accepts "0" to "255", and "256" throws OverflowException,
                        // so status and block number are limited to one byte.
                        rsp.status.val = bStatus;

                        // it is not allowed to use only one var (0..255) !!!
                        byte bBlockNo = Convert.ToByte(iBlockNumber);
                        rsp.blockNumber.val = bBlockNo;

                        rsp.dataBlock = baPushData;

                        // Send it
                        device_ref.SendMsg(rsp);

                        bResult = true;    // success
                    }
                }
                else
                {
                    SCD_Log("Error:Not Logged In");
                    bResult = false;     // not successful 
                }
            }
            else
            {
                // The file path branch ignores baPushData and iLen and bypasses PushWindow and the
                // queue, so the file is sent at once.
                SCD_Log("Found File to Send:" + sPathToFileToSend);

                if (true == opt.bLogInStatus)
                {
                    seq = device_ref.getNextSeqNo();

                    // building message
                    if (File.Exists(sPathToFileToSend))
                    {
                        SCD_Log("File:" + sPathToFileToSend + ":Exist");

                        FileInfo fi = null;
                        fi = new System.IO.FileInfo(sPathToFileToSend);

                        SCD_Log("File Length:" + fi.Length);

                        // Example: after a channel open response with maxPacketSize 1000, a
                        // 1200-byte file is refused and the method returns false, while a 900-byte
                        // file is sent. Before any such response the limit is 0.
                        if (fi.Length > iCurrentTargetPaketSize)
                        {
                            SCD_Log("Error File Length exceeds:Length of File:" + fi.Length + ":Target Paket Size" + iCurrentTargetPaketSize);
                            return false;
                        }

                        // The file is read as raw bytes, so dataBlock holds exactly the file
                        // content that ArraySize describes.
                        Byte[] byDataBuffer = File.ReadAllBytes(sPathToFileToSend);

                        SCD_Log("PushDataTransferReq:Len:" + fi.Length + "SourceID:" + iSourceID + "Status:" + iStatus + "BlockNumber:" + iBlockNumber + "SeqNum:" + seq);

                        // build message
                        TscDeviceMsg_IptPushDataTransferRequest rsp = new TscDeviceMsg_IptPushDataTransferRequest(seq);

                        rsp.ArraySize.val = (int)fi.Length;

                        int iChanNum = Convert.ToInt32(iChannelNumber);
                        rsp.channelNumber.val = iChanNum;

                        int iSrcId = Convert.ToInt32(iSourceID);
                        rsp.dataSourceId.val = iSrcId;

                        // it is not allowed to use a non byte var
                        byte bStatus = Convert.ToByte(iStatus);
                        rsp.status.val = bStatus;

                        // it is not allowed to use only one var (0..255) !!!
                        byte bBlockNo = Convert.ToByte(iBlockNumber);
                        rsp.blockNumber.val = bBlockNo;

                        rsp.dataBlock = byDataBuffer;

                        // Send it
                        device_ref.SendMsg(rsp);
                    }
                    else
                    {
                        SCD_Log("Error:File Does not exist");
                    }


                    // True once logged in, whether or not the file existed.
                    bResult = true;    // success
                }
                else
                {
                    SCD_Log("Error:Not Logged In");
                    bResult = false;     // not successful 
                }
            }
            

            return (bResult);
        }




        // connect to remote, login with user is there
        public bool SCD_IPT_Public_LogIn
            (string ip_,        // remote socket address
             int port_,         // remote port
             string user_,
             string pwd_,
             string devid_)     // device Id
        {
            // Same steps as SCD_IPT_Scrambled_LogIn, but selects the public login for
            // SCD_IPT_Dev_OnConnected and for later reconnects.
            bool bResult = false;

            sServerIP = ip_;
            iServerPort = port_;
            sDeviceName = user_;
            sPassword = pwd_;
            DevId = devid_;
            scramledLogin = false;
            got_newAddress = false;

            SCD_Log("SCD_IPT_Public_LogIn:Server-IP:" + ip_ + "Port:" + port_ + "User:" + user_ + "Pass:***" + "ID:" + devid_);

            IPTOptionsObj.useScrambledLogin = false;

            bResult = SCD_LogIn(ip_, port_, user_, pwd_, devid_);

            return (bResult);
        }




        /// <summary>
        /// Asks for a push channel to the remote target described by the parameters, with
        /// ackTimeout 0. The channel number and packet size arrive in
        /// SDC_IPT_Dev_OnIptPushChannelOpenResponse.
        /// </summary>
        public bool SCD_IPT_PushChannelOpenRequest(string TargetName, string Account, string Number, string Version, string DevID)
        {
            bool bResult = false;     // not successful (yet)

            SCD_Log("SCD_IPT_PushChannelOpenRequest:TargetName:" + TargetName + "Account:" + Account + ":Number:" + Number + ":Version:" + Version + ":Dev-ID:" + DevID);

            if (true == opt.bLogInStatus)
            {
                SCD_Log("Request:PushChannelOpen");

                // assemble and send message
                TscDeviceMsg_IptPushChannelOpenRequest msg = new
                    TscDeviceMsg_IptPushChannelOpenRequest(device_ref.getNextSeqNo());

                // insert required parameters
                msg.ackTimeout.val = 0; // no confirmation wanted

                //remote Push Target
                msg.target.targetName = TargetName;
                msg.target.version = Version;
                msg.target.number = Number;
                msg.target.deviceId = DevID;
                msg.target.account = Account;

                // True means only that the request was sent; the outcome appears in the log of the
                // response handler.
                device_ref.SendMsg(msg);

                bResult = true;    // success
            }
            else
            {
                SCD_Log("Error:NotLoggedIn");
                bResult = false;     // not successful 
            }

            return (bResult);
        }




        /// <summary>
        /// Closes the push channel whose number is given as text; a non-numeric string throws
        /// FormatException before anything is sent.
        /// </summary>
        public bool SCD_IPT_PushChannelCloseRequest(string sChannelNumber)
        {
            bool bResult = false;     // not successful (yet)

            SCD_Log("SCD_IPT_PushChannelCloseRequest:ChannelNumber:" + sChannelNumber);

            if (true == opt.bLogInStatus)
            {
                // assemble and send message
                TscDeviceMsg_IptPushChannelCloseRequest msg = new
                    TscDeviceMsg_IptPushChannelCloseRequest(device_ref.getNextSeqNo());

                // insert required parameters
                int iChanNum = Convert.ToInt32(sChannelNumber);
                msg.PushChannelNumber.val = iChanNum;

                device_ref.SendMsg(msg);

                bResult = true;    // success
            }
            else
            {
                SCD_Log("Error:NotLoggedIn");
                bResult = false;     // not successful 
            }

            return (bResult);
        }




        /// <summary>
        /// Starts an asynchronous socket connect; the login request itself is sent only from
        /// SCD_IPT_Dev_OnConnected. opt.bLogInStatus is set true here, before the server has
        /// answered, so the other send methods already pass their login check; a failed connect or
        /// login response clears it again.
        /// </summary>
        public bool SCD_LogIn
            (string ip_,        // remote socket address
             int port_,         // remote port
             string user_,
             string pwd_,
             string devid_)     // device Id
        {
            bool bResult = false;

            // store for reconnect purpose
            ip = ip_;
            port = port_;
            user = user_;
            pwd = pwd_;
            deviceID = devid_;


            // A second call while logged in, or while an earlier connect is still pending, returns
            // false.
            if (opt.bLogInStatus == true)
            {
                SCD_Log("SCD_LogIn:Error:AlreadyDone");
                bResult = false;
            }
            else
            {

                SCD_Log("SCD_LogIn:Server-IP:" + ip_ + "Port:" + port_ + "User:" + user_ + "Pass:***" + "ID:" + devid_);

                device_ref.device_properties.devicename = user;
                device_ref.device_properties.devicepwd = pwd;

                device_ref.device_status.LL.connected = false;
                device_ref.device_status.LL.connect_inProgress = false;

                // clear stored Push Data files if any found
                PushDataQueue.Clear();
                // PushWindow is reset together with the queue so the new session starts with a
                // free window.
                PushWindow = 0;

                SCD_Log("Start:Socket:Connection");
                // IPAddress.Parse accepts only a numeric address; a host name throws
                // FormatException.
                device_ref.BeginConnect(IPAddress.Parse(ip), port);
                SCD_Log("Waiting:For:SocketConnect...");

                // Set only after BeginConnect returns. If parsing or BeginConnect throws, the flag
                // stays false and SCD_LogIn can be called again.
                opt.bLogInStatus = true;

                bResult = true;
            }


            return (bResult);
        }




        /// <summary>
        /// The result reports whether a data connection was open at call time, not whether closing
        /// worked. The method stops the watchdog, waits 1500 ms on the calling thread, closes the
        /// socket and clears both flags.
        /// </summary>
        public bool SCD_IPT_LogOutAndClose()
        {
            bool bResult = false;

            SCD_Log("SCD_Close:Close:Request:LogOut and Close");

            if (opt.bConnectStatus == true)
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }

            // Stopped before the pause so no watchdog goes out during the 1500 ms wait.
            WDT_IPT_SendTimerObj.Stop();

            SCD_Log("Send:LogOut");

            System.Threading.Thread.Sleep(1500);
            SCD_Log("Close:Socket");
            // LL.connected is cleared before Close so a later incoming connection open is not
            // answered as busy.
            device_ref.device_status.LL.connected = false;
            device_ref.Close();

            opt.bLogInStatus = false;    // remember for all functions
            opt.bConnectStatus = false; // transition to next state

            return (bResult);
        }




        /// <summary>
        /// Registers this client as a push target. Window and packet sizes are parsed from text, so
        /// non-numeric input throws before sending; the result code arrives in
        /// SCD_IPT_Dev_OnPushTargetRegisterResponse.
        /// </summary>
        public bool SCD_IPT_PushTargetRegisterRequest(string sPushTargetName, string sMaxWindowSize, string sMaxPaketSize)
        {
            bool bResult = false;        // not successful (yet)

            SCD_Log("PushTargetRegisterRequest:" +
                "TargetName:" + sPushTargetName +
                "WinSize:" + sMaxWindowSize +
                "PakSize" + sMaxPaketSize);

            if (true == opt.bLogInStatus)
            {
                SCD_Log("Register:PushTarget");

                // assemble and send message
                TscDeviceMsg_IptPushTargetRegisterRequest msg = new
                    TscDeviceMsg_IptPushTargetRegisterRequest(device_ref.getNextSeqNo());

                // insert required parameters
                int iMaxPacket = Convert.ToInt32(sMaxPaketSize);
                int iMaxWinSize = Convert.ToInt32(sMaxWindowSize);
                msg.targetName = sPushTargetName;
                msg.maxPacketSize.val = iMaxPacket;
                msg.maxWindowSize.val = iMaxWinSize;

                device_ref.SendMsg(msg);

                bResult = true;    // success
            }
            else
            {
                SCD_Log("Error:NotLoggedIn");
                bResult = false;     // not successful 
            }


            return (bResult);
        }




        /// <summary>
        /// Deregisters the named push target; the answer arrives in
        /// SCD_IPT_Dev_OnPushTargetDeRegisterResponse.
        /// </summary>
        public bool SCD_IPT_PushTargetDeRegisterRequest(string sPushTargetName)
        {
            bool bResult = false;     // not successful (yet)

            SCD_Log("SCD_IPT_PushTargetDeRegisterRequest:Target:" + sPushTargetName);

            if (true == opt.bLogInStatus)
            {
                SCD_Log("DeRegister:PushTarget");

                // assemble and send message
                TscDeviceMsg_IptPushTargetDeregisterRequest msg = new
                    TscDeviceMsg_IptPushTargetDeregisterRequest(device_ref.getNextSeqNo());

                // insert required parameters
                msg.targetName = sPushTargetName;

                device_ref.SendMsg(msg);

                bResult = true;    // success
            }
            else
            {
                SCD_Log("Error:Not Logged In");
                bResult = false;     // not successful 
            }

            return (bResult);
        }




        /// <summary>
        /// Sends the same TscDeviceMsg_IptWtgResponse as the watchdog timer, built without a
        /// sequence number, and ignores bWDTDisabled.
        /// </summary>
        public bool SCD_IPT_SendWDT()
        {
            bool bResult = false;

            if (true == opt.bLogInStatus)
            {
                SCD_Log("SCD_IPT_SendWDT:->");

                // build message
                TscDeviceMsg_IptWtgResponse rsp = new TscDeviceMsg_IptWtgResponse();

                // Send it
                device_ref.SendMsg(rsp);

                bResult = true;
            }
            else
            {
                SCD_Log("SCD_IPT_SendWDT:Error:Not Logged In");
                bResult = false;
            }

            return (bResult);
        }




        /// <summary>
        /// Sends a TscDeviceMsg_IptWtgRequest with the next sequence number when logged in.
        /// </summary>
        public bool SCD_IPT_SendWtgRsp()
        {
            bool bResult = false;

            if (true == opt.bLogInStatus)
            {
                SCD_Log("SCD_IPT_SendWtgReq:->");

                // build message
                TscDeviceMsg_IptWtgRequest rsp = new TscDeviceMsg_IptWtgRequest(device_ref.getNextSeqNo());

                // Send it
                device_ref.SendMsg(rsp);

                bResult = true;
            }
            else
            {
                SCD_Log("SCD_IPT_SendWtgReq:Error:Not Logged In");
                bResult = false;
            }

            return (bResult);
        }




        /// <summary>
        /// This setter and those below store bState in their flag, since comparing with bTest,
        /// which is always true, yields bState itself.
        /// </summary>
        public void SCD_IPT_SetWDTState(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bWDTDisabled = true;
            }
            else
            {
                bWDTDisabled = false;
            }
        }




        public void SCD_IPT_SetDevIdrespState(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bDevIdRespDisabled = true;
            }
            else
            {
                bDevIdRespDisabled = false;
            }
        }




        public void SCD_IPT_SetIpStatRespState(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bIpStatRespDisabled = true;
            }
            else
            {
                bIpStatRespDisabled = false;
            }
        }




        public void SCD_SetEarlyDevID(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bEarlyDevID = true;
            }
            else
            {
                bEarlyDevID = false;
            }
        }




        public void SCD_IPT_SetIptUkn(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bIptUkn = true;
            }
            else
            {
                bIptUkn = false;
            }
        }




        /// <summary>
        /// The only switch that starts as true; false makes device_ref_OnIptConnectionOpenRequest
        /// stay silent on an idle link.
        /// </summary>
        public void SCD_SetCS_accept(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bCS_accept = true;
            }
            else
            {
                bCS_accept = false;
            }
        }




        public void SCD_SetNoTermrsp(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bNoTermRsp = true;
            }
            else
            {
                bNoTermRsp = false;
            }
        }




        public void SCD_SetNoFWRsp(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bNoFWRsp = true;
            }
            else
            {
                bNoFWRsp = false;
            }
        }




        public void SCD_SetNoPVRsp(bool bState)
        {
            bool bTest = true;

            if (bState == bTest)
            {
                bNoPVRsp = true;
            }
            else
            {
                bNoPVRsp = false;
            }
        }




        /// <summary>
        /// Elapsed handler of the watchdog timer, raised on a thread-pool thread at each interval
        /// while started. It does nothing when bWDTDisabled is set and only logs when not logged
        /// in.
        /// </summary>
        public void SCD_IPT_WDT_SendTimerCB(object source, ElapsedEventArgs e)
        {
            bool bTest = true;

            SCD_Log("SCD_IPT_WDT_SendTimerCB:Expired");

            if (bWDTDisabled == bTest)
            {
                return;     // WDT disabled
            }

            // Each tick while logged in sends a TscDeviceMsg_IptWtgResponse built without a
            // sequence number.
            if (true == opt.bLogInStatus)
            {
                SCD_Log("SCD_IPT_WDT_SendTimerCB:->");

                // build message
                TscDeviceMsg_IptWtgResponse rsp = new TscDeviceMsg_IptWtgResponse();

                // Send it
                device_ref.SendMsg(rsp);
            }
            else
            {
                SCD_Log("SCD_IPT_WDT_SendTimerCB:Error:NotLogedIn");
            }
        }






        // callback functions
        void SCD_IPT_Dev_OnConnected(TscDevice device, bool success)
        {
            // Completes the connect started by SCD_LogIn. On failure both flags are cleared and
            // IPTLogedIn reports failure. On success the login request is built from the user and
            // pwd fields, scrambled or public according to IPTOptionsObj.useScrambledLogin.
            bool bTest = true;

            SCD_Log("<-: Device On Connected:");

            if (false == success)
            {
                SCD_Log("Socket:Connection:Error");

                opt.bLogInStatus = false;       // remember for all functions
                opt.bConnectStatus = false; // transition to next state

                if (IPTLogedIn != null)
                {
                    IPTLogedIn(false, false, "", device);
                }
            }
            else
            {
                SCD_Log("Socket:Connection:Success:<-");

                if (IPTOptionsObj.useScrambledLogin == bTest)
                {
                    SCD_Log("Use:Scrambled:Login");

                    // LOG IN with Username/Password
                    // what type of login to use
                    TscDeviceMsg_IptScrambledLoginRequest devReq = new TscDeviceMsg_IptScrambledLoginRequest();
                    devReq.User = user;
                    devReq.Password = pwd;
                    device.SendLoginRequestMsg(devReq);
                }
                else
                {
                    SCD_Log("Use:Public:Login");

                    TscDeviceMsg_IptPublicLoginRequest devReq = new TscDeviceMsg_IptPublicLoginRequest();
                    devReq.User = user;
                    devReq.Password = pwd;
                    device.SendLoginRequestMsg(devReq);
                }

                SCD_Log("Send Login:User=" + device.device_properties.devicename + " pwd=***");
                SCD_Log("TscDeviceMsg_LOGINRQU->");

                // With bEarlyDevID set, a device identifier response with seq 0 and the stored
                // deviceID is sent right after the login request, without waiting for the server
                // to ask.
                if (bEarlyDevID == true)
                {
                    SCD_Log("send DevIDRsp");

                    TscDeviceMsg_IptDeviceIdentifierResponse rsp = new TscDeviceMsg_IptDeviceIdentifierResponse((byte)0); // probably disabled on that level
                    rsp.deviceID = deviceID;
                    device.SendMsg(rsp);
                }
            }
        }




        void SCD_IPT_Dev_OnClosed(TscDevice device)
        {
            SCD_Log("<-:Device On Close Request");
            SCD_Log("device " + device.device_properties.devicename + " closed");

            // Stopped first so no watchdog send fires on the closed connection.
            WDT_IPT_SendTimerObj.Stop();

            opt.bLogInStatus = false;       // remember for all functions
            opt.bConnectStatus = false; // transition to next state

            // Blocks the callback thread for 100 ms before IPTClosed is raised.
            System.Threading.Thread.Sleep(100);

            if (IPTClosed != null)
            {
                IPTClosed();
            }
        }




        // IPT ScrambledlogIn Response
        void SDC_IPT_Dev_OnIptScrambledLoginResponse(TscDevice device, int response, int watchdogTime, string newAddress)
        {
            // Login outcome: 1 logs in and arms the watchdog, 5 stores newAddress and reports it
            // through IPTLogedIn, and any other code is a failure. bConnectStatus is cleared in
            // all cases because only the data connection sets it, and nothing here starts
            // ReconnectTimer.
            SCD_Log("<-:Scrambled Login Response");
            SCD_Log("Received Scrambled LoginRSP  SuccessFlag:" + response + " wdt:" + watchdogTime + ":DeviceName:" + device.device_properties.devicename);

            if (response == 1) // success
            {
                SCD_Log("LogIn:Successful:WDT:" + watchdogTime);
                // prüfe remote WatchDogRice 30 von remote multiplizieren um Xsec zu haben

                WDT_IPT_SendTimerObj.Interval = watchdogTime * 60 * IPT_PUSH_PACKET_SIZE;
                // The interval is watchdogTime * 60 * 1000 ms, the constant being 1000, so
                // watchdogTime 30 gives 1800000 ms, one watchdog every 30 minutes. A watchdogTime
                // of 0 makes the interval assignment throw ArgumentException.
                WDT_IPT_SendTimerObj.Start();

                opt.bLogInStatus = true;       // remember for all functions
                opt.bConnectStatus = false; // transition to next state

                if (IPTLogedIn != null)
                {
                    IPTLogedIn(true, false, "", device);
                }
            }
            else if (response == 5)     // reconnect to new address
            {
                SCD_Log("Scambled LogIn: new Address");

                // After code 5 the client is not logged in, but got_newAddress and new_Adress are
                // set, so a later ReconnectTimer tick would connect to that address.
                opt.bLogInStatus = false;   // remember for all functions
                opt.bConnectStatus = false; // transition to next state

                got_newAddress = true;
                new_Adress = newAddress;

                if (IPTLogedIn != null)
                {
                    IPTLogedIn(false, true, new_Adress, device);
                }
            }
            else
            {
                SCD_Log("LogIn:Error");
                
                opt.bLogInStatus = false;       // remember for all functions
                opt.bConnectStatus = false; // transition to next state

                if (IPTLogedIn != null)
                {
                    IPTLogedIn(false, false, "", device);
                }
            }
        }

        void SDC_IPT_Dev_OnIptPublicLoginResponse(TscDevice device, int response, int watchdogTime, string newAddress)
        {
            // Same handling as the scrambled login response, for the public login.
            SCD_Log("<-:Public Login Response");
            SCD_Log("Received Public LoginRSP  SuccessFlag:" + response + " wdt:" + watchdogTime + ":DeviceName:" + device.device_properties.devicename);

            if (response == 1) // success
            {
                SCD_Log("LogIn:Successful:WDT:" + watchdogTime);
                SCD_Log("**********************************");

                // prüfe remote WatchDogRice 30 von remote multiplizieren um Xsec zu haben
                WDT_IPT_SendTimerObj.Interval = watchdogTime * 60 * 1000;
                // Same arithmetic as for the scrambled login: watchdogTime 2 gives 120000 ms.
                WDT_IPT_SendTimerObj.Start();

                opt.bLogInStatus = true;       // remember for all functions
                opt.bConnectStatus = false; // transition to next state

                if (IPTLogedIn != null)
                {
                    IPTLogedIn(true, false, "", device);
                }
            }
            else if (response == 5)      // reconnect to new address
            {
                SCD_Log("Public LogIn: new Address");

                opt.bLogInStatus = false;       // remember for all functions
                opt.bConnectStatus = false; // transition to next state

                got_newAddress = true;
                new_Adress = newAddress;

                if (IPTLogedIn != null)
                {
                    IPTLogedIn(false, true, new_Adress, device);
                }
            }
            else
            {
                SCD_Log("LogIn:Error");

                opt.bLogInStatus = false;       // remember for all functions
                opt.bConnectStatus = false; // transition to next state

                if (IPTLogedIn != null)
                {
                    IPTLogedIn(false, false, "", device);
                }
            }
        }




        // IPT  PushTargetRegisterResponse
        void SCD_IPT_Dev_OnPushTargetRegisterResponse(TscDevice device, int response, long channelNumber, byte Seq)
        {
            // Only logs the result; unlike the push channel open response, the channel number here
            // is not stored.
            SCD_Log("<-:Push Target Register Response:");
            SCD_Log("RegisterResponse:" + response + ":Channel-Number:" + channelNumber + ":DeviceName:" + device.device_properties.devicename + ":SeqNum:" + Seq);

            switch (response)
            {
                // resp. 0 = Reject - Wrong Window Size
                // resp. 1 = Success
                // resp. 2 = Reject - AlreadyExist
                case 0:
                    SCD_Log("PushTarget:Registration:Rejected:Wrong Window Size ?");
                    break;

                case 1:
                    SCD_Log("PushTarget:Register:Success");
                    break;

                case 2:
                    SCD_Log("PushTarget:Register:Rejected:AlreadyExist");
                    break;

                default:
                    SCD_Log("CommonError:Fehler_Registrierung_abgelehnt");
                    break;
            }
        }

        void SCD_IPT_Dev_OnPushTargetDeRegisterResponse(TscDevice device, int response, string targetName, byte Seq)
        {
            SCD_Log("<-:Push Target DeRegister Response");
            SCD_Log("DeRegisterResponse:" + response + " Target:" + targetName + ":DeviceName:" + device.device_properties.devicename + ":SeqNum:" + Seq);


            // resp. 0 = Error
            // resp. 1 = Success
            switch (response)
            {
                case 0:
                    SCD_Log("CommonError:0:DeRegistration:Error");
                    break;

                case 1:
                    SCD_Log("DeRegistration:Success");
                    break;

                default:
                    SCD_Log("CommonError:DeRegistration:Error");
                    break;
            }
        }




        /// <summary>
        /// Logs the result code, then stores maxPacketSize and channelNumber and raises
        /// SetChannelNumber whatever the code was.
        /// </summary>
        void SDC_IPT_Dev_OnIptPushChannelOpenResponse(TscDevice device, int response, int targetCount, int status, int maxPacketSize, int maxWindowSize, int dataSourceId, long channelNumber, byte Seq)
        {
            SCD_Log("<-:Push Channel Open Response");
            SCD_Log("Response:" + response + ":DeviceName:" + device.device_properties.devicename + ":targetCount:" + targetCount + ":status:" + status + ":maxPacketSize:" + maxPacketSize + ":maxWindowSize:" + maxWindowSize + ":dataSourceId:" + dataSourceId + ":ChannelNumber:" + channelNumber + ":SeqNum:" + Seq);

            switch (response)
            {
                // resp. 0 = Rejected - remote Target not reachable
                // resp. 1 = Success
                // resp. 2 = Rejected - Target not defined
                // resp. 3 = Error:Not specified
                case 0:
                    SCD_Log("Error:Push_Target_nicht_erreichbar");
                    break;
                case 1:
                    // erfolgreich Übertragungskanal angelegt !
                    SCD_Log("Success:Uebertragungskanal_erfolgreich_installiert");
                    break;
                case 2:
                    SCD_Log("Error:Push_Target_nicht_definiert");
                    break;
                default:
                    SCD_Log("Error:?:Push Target Error");
                    break;
            }

            // Runs after the switch for every response code, so a rejected open also replaces the
            // packet limit that file pushes check.
            iCurrentTargetPaketSize = maxPacketSize;
            lPushChannelNumber = channelNumber;
            SCD_IPT_SetChannelNumber(lPushChannelNumber);
        }




        void SDC_IPT_Dev_OnIptPushChannelCloseResponse(TscDevice device, int response, long PushChannelNumber, byte Seq)
        {
            SCD_Log("<-:Push Channel Close Response:" + response + ":ChannelNum:" + PushChannelNumber + ":SeqNum:" + Seq);

            switch (response)
            {
                // resp. 0 = Error:Not specified
                // resp. 1 = Success
                case 1:
                    SCD_Log("Success:1:Uebertragungskanal_erfolgreich_geschlossen");
                    break;

                default:
                    SCD_Log("CommonError:Fehler_Push_Target_nicht_erreichbar");
                    break;
            }

        }




        /// <summary>
        /// Remote close of a push channel: it always answers success, with the request seq and the
        /// channel number cast to int.
        /// </summary>
        void SDC_IPT_Dev_OnIptPushChannelCloseRequest(TscDevice device, long PushChannelNumber, byte Seq)
        {
            SCD_Log("<-:Push Channel Close Request:ChannelNum:" + PushChannelNumber);
            SCD_Log("Push Channel was terminatet by Server:ChannelNum:" + PushChannelNumber);

            // build response
            TscDeviceMsg_IptPushChannelCloseResponse msg = new
                            TscDeviceMsg_IptPushChannelCloseResponse(Seq);

            // insert required parameters

            SCD_Log("Send Message PushChannelCloseResponse:ChannelNum:" + PushChannelNumber);
            SCD_Log("SeqNum:" + Seq);

            msg.PushChannelNumber.val = (int)PushChannelNumber;
            msg.response.val = 1;

            device_ref.SendMsg(msg);
        }




        /// <summary>
        /// Passes a block with ArraySize above zero to SetPushData, which throws without a
        /// subscriber, before any reply goes out. The reply echoes blockNumber, channelNumber,
        /// dataSourceId and status with the request seq.
        /// </summary>
        void SDC_IPT_Dev_OnIptPushDataTransferRequest(TscDevice device, int status, int blockNumber, long channelNumber, int dataSourceId, int ArraySize, byte[] dataBlock, byte Seq)
        {
            SCD_Log("<-:Push Data Transfer Request Received:Device:" + device.device_properties.devicename + ":status:" + status + ":blockNumber:" + blockNumber + ":channelNumber:" + channelNumber + ":dataSourceId:" + dataSourceId + ":Len:" + ArraySize + ":SeqNum:" + Seq);

            if (ArraySize > 0)
            {
                SCD_IPT_SetPushData(dataBlock);
            }

            // Always true as declared, so each incoming push data block is answered with success.
            if (SIMSCLIENT_SEND_PUSH_DATA_TRANSFER_RESPONSE == true)
            {
                SCD_Log("->:Send Response: Push Data Transfer Response: Success");
                // Build adequat Response
                // tell that we received the data

                TscDeviceMsg_IptPushDataTransferResponse rsp = new TscDeviceMsg_IptPushDataTransferResponse(Seq);
                rsp.blockNumber.val = blockNumber;
                rsp.channelNumber.val = (int)channelNumber;
                rsp.dataSourceId.val = dataSourceId;
                rsp.response.val = 1;       // success
                rsp.status.val = status;
                device_ref.SendMsg(rsp);
            }
            else
            {
                SCD_Log("->:Do not send NORMAL Response: Push Data Transfer Response: Success");
            }
        }




        /// <summary>
        /// Each response frees the window slot before its code is logged, whatever that code is; a
        /// queued block is then sent from within this callback.
        /// </summary>
        void SDC_IPT_Dev_OnIptPushDataTransferResponse(TscDevice device, int response, int status, int blockNumber, long channelNumber, int dataSourceId, byte Seq)
        {
            SCD_Log("<-:Push Data Transfer Response Received:Device:" + device.device_properties.devicename + ":Response:" + response + ":status:" + status + ":blockNumber:" + blockNumber + ":channelNumber:" + channelNumber + ":dataSourceId:" + dataSourceId + ":SeqNum:" + Seq);

            // Decremented for every response, success or error.
            PushWindow--;

            switch (response)
            {
                // resp. 0 = Error:Not possible Push Data Transfer
                // resp. 1 = Success
                // resp. 2 = Error:Push Target is not defined ,
                // resp. 3 = Error:Connection lost
                // resp. 4 = Error:Not specified
                case 0:
                    SCD_Log("Error:Push Data Transpoert nicht möglich");
                    break;
                case 1:
                    SCD_Log("Success:Push Datentransport erfolgreich");
                    break;
                case 2:
                    SCD_Log("Error:Push Target nicht definiert");
                    break;
                case 3:
                    SCD_Log("Error: Verbindung zum Push Target unterbrochen");
                    break;
                default:
                    SCD_Log("Error:?:Push Error");
                    break;
            }

            // window is free again: send the next queued push transfer
            if (PushDataQueue.Count > 0 && PushWindow == 0)
            {
                // Taken out of the queue before the call. The null path sends it through the
                // PushWindow path, and with the window at 0 it goes out at once.
                pushdata QueuedPushData = PushDataQueue.Dequeue();
                SCD_Log("PDQ:send push data from queue");
                SCD_IPT_PushDataTransferReq(QueuedPushData.MyByteArray, QueuedPushData.TextLength, QueuedPushData.ChannelNumberText, QueuedPushData.SourceIDText, QueuedPushData.StatusText, QueuedPushData.BlockNumberText, null);
            }
        }




        /// <summary>
        /// The response object is built before the flag check, and nothing is sent when
        /// bDevIdRespDisabled is set. The reply uses the request seq.
        /// </summary>
        void SDC_IPT_Dev_OnIptDeviceIdentifierRequest(TscDevice device, byte seq)
        {

            TscDeviceMsg_IptDeviceIdentifierResponse rsp = new TscDeviceMsg_IptDeviceIdentifierResponse(seq);
            SCD_Log("<-:Device Identifier Request Received for " + device.device_properties.devicename + " SEQ=" + seq);


            if (bDevIdRespDisabled == false)
            {

                SCD_Log("send IptDeviceIdentifierResponse for " + device.device_properties.devicename + " SEQ=" + seq);
                SCD_Log("Device-ID:" + deviceID);

                // deviceID as stored by the last SCD_LogIn call.
                rsp.deviceID = deviceID;
                device_ref.SendMsg(rsp); // this side logged in, so send login details
            }
            else
            {
                SCD_Log("Device-ID-Resp-DISABLED");
            }

        }




        /// <summary>
        /// Answers with sVersion and the request seq unless bNoFWRsp is set.
        /// </summary>
        void SDC_IPT_Dev_OnIptDeviceFirmwareRequest(TscDevice device, byte seq)
        {
            TscDeviceMsg_IptDeviceFirmwareResponse rsp;

            SCD_Log("<-:Device Firmware Request for " + device.device_properties.devicename + " SEQ=" + seq);

            if (bNoFWRsp == false)
            {
                SCD_Log("send IptDeviceFirmwareResponse for " + device.device_properties.devicename + " SEQ=" + seq);
                SCD_Log("Firmware Version:" + sVersion);

                rsp = new TscDeviceMsg_IptDeviceFirmwareResponse(seq);
                rsp.version = sVersion;
                device_ref.SendMsg(rsp); // this side logged in, so send login details
            }
            else
            {
                SCD_Log("IptDeviceFirmwareResponse DISABLED");
            }
        }




        /// <summary>
        /// bIpStatRespDisabled takes precedence: when it is set nothing is sent, even if bIptUkn is
        /// set. Otherwise bIptUkn selects an unknown command response instead of the statistics.
        /// </summary>
        void SDC_IPT_Dev_OnIptIPStatisticRequest(TscDevice device, int cmd, byte seq)
        {
            TscDeviceMsg_IptIPStatisticResponse rsp;
            TscDeviceMsg_IptUnknownCommandResponse rsp2;

            SCD_Log("<-:IP-Statistic Request for " + device.device_properties.devicename + " SEQ=" + seq);

            if (bIpStatRespDisabled == false)
            {
                if (bIptUkn == false)
                {
                    SCD_Log("send IptIPStatisticResponse for " + device.device_properties.devicename + " SEQ=" + seq);

                    rsp = new TscDeviceMsg_IptIPStatisticResponse(seq);
                    // Fixed receive and transmit counter values, not measured traffic.
                    rsp.IP_RX.val = 654321;
                    rsp.IP_TX.val = 123456;
                    rsp.response.val = 1;
                    device_ref.SendMsg(rsp); // this side logged in, so send login details
                }
                else  // send UKN
                {
                    SCD_Log("send IptUnknownCommandResponse for " + device.device_properties.devicename + " SEQ=" + seq);

                    rsp2 = new TscDeviceMsg_IptUnknownCommandResponse(seq);
                    // Fixed command value carried in the unknown command response.
                    rsp2.unknownRequestCommand.val = 0xa005;
                    device_ref.SendMsg(rsp2);

                }
            }
            else
            {
                SCD_Log("IptIPStatisticResponse DISABLED");
            }

        }




        /// <summary>
        /// Only logs: response 0 is a general error; otherwise an empty list is noted or each
        /// entry's fields are logged.
        /// </summary>
        void SDC_IPT_Dev_PushNameListResponse(TscDevice device, TscDeviceMsg_IptPushTargetNamelistResponse msg, byte seq)
        {
            SCD_Log("<-:Push Name List Response for:" + device.device_properties.devicename + " SEQ=" + seq);

            // Error-Check
            if (msg.response.val == 0)
            {
                SCD_Log("Allgemeiner Fehler: Namelist kann nicht angezeigt werden");
            }
            else
            {
                // Pushtargets vorhanden ?
                int count = msg.nameList.TargetList.Count;
                if (count == 0)
                {
                    SCD_Log("Empty Push Target Name List received");
                }
                else
                {

                    SCD_Log("Found Entrys in Push Target Name List: Count:" + msg.nameList.TargetList.Count);

                    // Auflisten
                    foreach (PushTargetNameListEntry entry in msg.nameList.TargetList)
                    {
                        SCD_Log(":TargetName:" + entry.targetName + ":Account:" + entry.account + ":Version:" + entry.version + ":Number:" + entry.number +
                            ":DeviceId:" + entry.deviceId + ":TransferStatus:" + entry.transferStatus);
                    }
                }
            }
        }




        /// <summary>
        /// Replies with iProtocolVersion and the request seq unless bNoPVRsp is set.
        /// </summary>
        void SDC_IPT_Dev_OnIptProtocolVersionRequest(TscDevice device, byte seq)
        {
            TscDeviceMsg_IptProtocolVersionResponse rsp;

            SCD_Log("<-:Protocol Version Request  for " + device.device_properties.devicename + " SEQ=" + seq);

            if (bNoPVRsp == false)
            {
                SCD_Log("send IptProtocolVersionResponse for " + device.device_properties.devicename + " SEQ=" + seq);

                rsp = new TscDeviceMsg_IptProtocolVersionResponse(seq);
                rsp.response.val = iProtocolVersion;
                device_ref.SendMsg(rsp);
            }
            else
            {
                SCD_Log("IptProtocolVersionResponse DISABLED");
            }

        }




        /// <summary>
        /// Sends a connection close request without any login or connection check.
        /// opt.bConnectStatus is cleared before sending, so SCD_SendData refuses data from then on;
        /// LL.connected is not changed here.
        /// </summary>
        public bool SCD_DisconnectRequest()
        {
            bool bResult = false;     // not successful (yet)

            SCD_Log("<-:SCD_DisconnectRequest: Connection Close:");

            opt.bConnectStatus = false;     // remember for all functions and dispay
            SCD_Log("NO CARRIER");

            // build request
            TscDeviceMsg_IptConnectionCloseRequest msg =
                new TscDeviceMsg_IptConnectionCloseRequest(device_ref.getNextSeqNo());

            device_ref.SendMsg(msg);

            bResult = true;     // success

            return (bResult);
        }




        /// <summary>
        /// Sends a protocol version request; device_ref_OnIptProtocolVersionResponse only logs the
        /// answer.
        /// </summary>
        public bool SCD_IPT_SendProtVerReq()
        {
            bool bResult = false;

            if (true == opt.bLogInStatus)
            {
                SCD_Log("SCD_IPT_SendProtVerReq:->");

                // build message
                TscDeviceMsg_IptProtocolVersionRequest rsp =
                    new TscDeviceMsg_IptProtocolVersionRequest(device_ref.getNextSeqNo());

                // Send it
                device_ref.SendMsg(rsp);

                bResult = true;
            }
            else
            {
                SCD_Log("SCD_IPT_SendProtVerReq:Error:Not Logged In");
                bResult = false;
            }

            return (bResult);
        }




        void device_ref_OnIptProtocolVersionResponse(TscDevice device, int response, byte seq)
        {
            SCD_Log("<-:ProtVerRsp PV=" + response);
        }




        /// <summary>
        /// Incoming watchdogs are only logged; they do not restart or change WDT_IPT_SendTimerObj.
        /// </summary>
        void device_ref_OnWatchdog(TscDevice device)
        {
            SCD_Log("<-:Watchdog received");
        }




        /// <summary>
        /// Sends a device identifier response with seq 0 and the given devid rather than the stored
        /// deviceID, regardless of bDevIdRespDisabled.
        /// </summary>
        public bool SCD_IPT_SendDevIdRsp(string devid)
        {
            bool bResult = false;

            if (true == opt.bLogInStatus)
            {
                SCD_Log("SCD_IPT_SendDevIdRsp:->");

                // build message
                TscDeviceMsg_IptDeviceIdentifierResponse rsp = new TscDeviceMsg_IptDeviceIdentifierResponse((byte)0); // probably disabled on that level
                rsp.deviceID = devid;

                // Send it
                device_ref.SendMsg(rsp);

                bResult = true;
            }
            else
            {
                SCD_Log("SCD_IPT_SendDevIdRsp:Error:Not Logged In");
                bResult = false;
            }

            return (bResult);
        }




        /// <summary>
        /// Answers a connection open by hand. It makes the same busy or success decision as
        /// device_ref_OnIptConnectionOpenRequest, but ignores bCS_accept and uses seq 0.
        /// </summary>
        public bool SCD_IPT_SendConnRsp()
        {
            bool bResult = false;

            if (true == opt.bLogInStatus)
            {
                SCD_Log("SCD_IPT_SendConnRsp:->");

                if (device_ref.device_status.LL.connected == true)
                {
                    SCD_Log("was already CONNECTED ==> BUSY");
                    // respond (no matter what)...
                    TscDeviceMsg_IptConnectionOpenResponse rsp0 = new TscDeviceMsg_IptConnectionOpenResponse((byte)0); // do never confirm
                    // Busy leaves the connection flags unchanged.
                    rsp0.response.val = 2;  // Busy
                    device_ref.SendMsg(rsp0);
                }
                else
                {
                    SCD_Log("CONNECT request ==> OK");
                    // respond (no matter what)...
                    TscDeviceMsg_IptConnectionOpenResponse rsp = new TscDeviceMsg_IptConnectionOpenResponse((byte)0); // do never confirm
                    rsp.response.val = 1;  // success
                    device_ref.SendMsg(rsp);

                    // Sets the same flags as the success path of the incoming request handler.
                    opt.bConnectStatus = true;     // remember for all functions and dispay
                    device_ref.device_status.LL.connected = true;
                }


                bResult = true;
            }
            else
            {
                SCD_Log("SCD_IPT_SendConnRsp:Error:Not Logged In");
                bResult = false;
            }

            return (bResult);
        }




        // delegates
        public delegate void IPTClientCloseRequestDelegate(string clientName, string sNumberToCall);
        public delegate void IPTClientCloseResponseDelegate(string clientName, string sNumberToCall, int closeState);
        public delegate void IPTClientOpenResponseDelegate(string clientName, string sNumberToCall, int response);

        /// <summary>
        /// Receives the byte-to-char string, the raw buffer and the byte count from
        /// device_ref_OnData.
        /// </summary>
        public delegate void ReceiveDataWriteDelegate(string Msg, byte[] buff, int count, TscDevice device);


        public delegate void LogDelegate(string Msg);
        /// <summary>
        /// success is true only for login response 1, and newAddress only for code 5, when
        /// newAddressString carries the address. device is the connection that answered or failed
        /// to connect.
        /// </summary>
        public delegate void IPTLogedInDelegate(bool success, bool newAddress, string newAddressString, TscDevice device);
        public delegate void IPTDevClosedDelegate();

        /// <summary>
        /// Gets the channel number from each push channel open response.
        /// </summary>
        public delegate void SetChannelNumberDelegate(long lChannelNumber);
        public delegate void SetPushDataDelegate(byte[] dataBlock);
    }
}
