/*
 * Gives numeric identifiers to commands and responses, grouped by prefixes such as Cmd_DB_,
 * Cmd_HB_, Cmd_Dev_, Cmd_Data_ and Cmd_Push_. The first members have no initializers, so each
 * takes the previous value plus one, starting from Cmd_Ping at 0. Most commands sit directly
 * before their response, but not all, so neither parity nor adjacency tells a command from a
 * response. After the last implicit member come aliases, each set to an earlier name; they add
 * names but no new values. Inserting or removing an implicit member shifts every later value,
 * including the aliases that point at it.
 */
namespace TscTypes
{
    public enum eCommandID
    {
        /// <summary>
        /// Cmd_Ping is 0 and Rsp_Ping is 1; from here on, each member without an initializer is one
        /// more than the member before it.
        /// </summary>
        Cmd_Ping, Rsp_Ping,
        
        // DB-Queries----------------------------------------
        Cmd_DB_CheckLogin, Rsp_DB_CheckLogin, 
        Cmd_DB_DeviceBeginClose, Rsp_DB_DeviceBeginClose, 
        Cmd_DB_DeviceClose, Rsp_DB_DeviceClose, 
        Cmd_DB_CheckDeviceId, Rsp_DB_CheckDeviceId,
        /// <summary>
        /// Cmd_DB_LogWrite, at 10, has no response member, so the next pair starts at an odd value:
        /// Cmd_DB_GetNodeParameters is 11 and its response is 12.
        /// </summary>
        Cmd_DB_LogWrite,
        Cmd_DB_GetNodeParameters, Rsp_DB_GetNodeParameters, 
        Cmd_DB_GetGlobalParameters, Rsp_DB_GetGlobalParameters,
        /// <summary>
        /// Two responses follow Cmd_DB_Start (15): Rsp_DB_Start is 16 and Rsp_DB_DataBaseIsDown is
        /// 17, so the next command, Cmd_DB_GatwayStartUP, is 18.
        /// </summary>
        Cmd_DB_Start, Rsp_DB_Start, Rsp_DB_DataBaseIsDown, 
        Cmd_DB_GatwayStartUP, Rsp_DB_GatwayStartUP,
        Cmd_DB_GetUpList, Rsp_DB_GetUpList,
        /// <summary>
        /// Cmd_DB_GetTimingClasses is 22, and the alias DB_GetTimingClasses near the end has the
        /// same value; Cmd_DB_SetTimingClasses, at 24, has no response.
        /// </summary>
        Cmd_DB_GetTimingClasses, Rsp_DB_GetTimingClasses,
        Cmd_DB_SetTimingClasses,

        Cmd_DB_SetNodeDown, Rsp_DB_SetNodeDown,
        Cmd_DB_SetNodeUP, Rsp_DB_SetNodeUP,
        Cmd_DB_UpdateMwEnd, Rsp_DB_UpdateMwEnd,


        Cmd_DB_CS_Connect, Rsp_DB_CS_Connect, 
        Cmd_DB_CS_Connect2, Rsp_DB_CS_Connect2,
        /// <summary>
        /// Differs from Cmd_DB_CS_GetAlerter further down only in letter case. Both are separate
        /// members with separate values, since C# identifiers are case-sensitive, and a name lookup
        /// that ignores case cannot tell them apart.
        /// </summary>
        Cmd_DB_CS_getAlerter, Rsp_DB_CS_getAlerter,
        Cmd_DB_CS_getInfo, Rsp_DB_CS_getInfo,
        Cmd_DB_CS_Disc, Rsp_DB_CS_Disc, 
        Cmd_DB_CS_Disc_ByName, Rsp_DB_CS_Disc_ByName,

        Cmd_DB_LL_Check, Rsp_DB_LL_Check,  
        Cmd_DB_LL_Connect, Rsp_DB_LL_Connect,  
        Cmd_DB_LL_GateGone, Rsp_DB_LL_GateGone,
        Cmd_DB_LL_GateDisc, Rsp_DB_LL_GateDisc,
        Cmd_DB_LL_getInfo, Rsp_DB_LL_getInfo,
        Cmd_DB_LL_Close, Rsp_DB_LL_Close,

        /// <summary>
        /// Like Cmd_DB_LogWrite, these two commands have no response beside them.
        /// Rsp_DB_CleanUpLicences is declared much later, so its value is not
        /// Cmd_DB_CleanUpLicences plus one.
        /// </summary>
        Cmd_DB_LogWatchdog, 
        Cmd_DB_CleanUpLicences, 

        // push
        Cmd_DB_GetPushTargetList, Rsp_DB_GetPushTargetList, 
        Cmd_DB_GetPushTargetNameList, Rsp_DB_GetPushTargetNameList, 
        Cmd_DB_EmergencyClearGateStatus, Rsp_DB_EmergencyClearGateStatus,


        /// <summary>
        /// //////        Heartbeat    
        /// </summary>

        Cmd_Start, Rsp_Start,

        Cmd_Stop, Rsp_Stop, 
        Cmd_HB_All_Shut_Down,Rsp_HB_All_Shut_Down,

        Cmd_Dev_UPDATE_TimingClasses, Rsp_Dev_UPDATE_TimingClasses,

        Cmd_RawDataFromMesh,
        Cmd_RawDataFromWeb,
        Cmd_RawDataToWeb,

        Cmd_DeviceMaintenace,    // command the webserver ->nodes
        Rsp_DeviceMaintenace,    // answer the nodes ->webserver

        Cmd_AllDeviceMaintenace,
        Rsp_AllDeviceMaintenace,

        /// <summary>
        /// Responses in this pair carry an _Ack suffix, while the CS pair below has none, so names
        /// must be matched exactly as written.
        /// </summary>
        Cmd_Dev_CUT_Device, Rsp_Dev_CUT_Device_Ack,
        Cmd_Dev_CUT_CS, Rsp_Dev_CUT_CS,

        Cmd_Dev_CUT_Single_CS,
        Cmd_Dev_Single_DeviceMaintenace, Rsp_Dev_Single_DeviceMaintenace,

        Cmd_Node_CUT_Device,     // give the command to the node

        Cmd_Dev_CUT_DeviceByNode, Rsp_Dev_CUT_DeviceByNode_Ack,     // user in node


        // request und response
        Cmd_Dev_Setup_LL, Rsp_Dev_Setup_LL_Ack,
        Cmd_Dev_Setup_CS,
        /// <summary>
        /// One command with two responses, Rsp_Dev_Alert_CS_Ack and Rsp_Dev_Alert_CS_Ack_Rsp. The
        /// aliases CMD_CS_ACKCONRQ, Cmd_Dev_Alert_CS_Ack and Cmd_Dev_Alert_CS_Ack_Rsp below point
        /// at these two.
        /// </summary>
        Cmd_Dev_Alert_CS, Rsp_Dev_Alert_CS_Ack, Rsp_Dev_Alert_CS_Ack_Rsp,
        Cmd_Dev_Disc_CS, Rsp_Dev_Disc_CS_Ack,
        Cmd_Dev_OnClose_CS, 
        Cmd_Dev_Cancel, Rsp_Dev_ConnRsp, // to nowhere
        /// <summary>
        /// Cmd_Dev_TermRqu differs from Cmd_Dev_TERMRQU further down only in case and has its own
        /// value; CMD_DISCONRQU aliases this one, and CMD_ON_TERMRQU aliases the other. Likewise,
        /// Rsp_Dev_TermRsp is aliased by Cmd_Dev_TermRsp and CMD_CS_CLOSERSP, while Cmd_Dev_TERMRSP
        /// is aliased by CMD_ON_TERMRSP.
        /// </summary>
        Cmd_Dev_TermRqu, Rsp_Dev_TermRsp,
        Cmd_Dev_OnClose_LL,
        Cmd_Dev_Disc_LL, Rsp_Dev_Disc_LL_Ack,

        Cmd_Dev_DeleteChannel_LL, Rsp_Dev_DeleteChannel_LL_Ack,       // definiert, wird aber nicht benutzt

        Rsp_Dev_ResponseTimeout, Rsp_Node_ResponseTimeout,        // wenn auf einen processtimer noch was kam nachdem der schon lief
        Rsp_Node_LoopBack_Est,                                    // Loopback is started for a node

        Cmd_Node_DeviceMaintenace, // cmd to set the change mentenace flag in the device process

        Cmd_DB_SetNodeDeactiveFlag, Rsp_DB_SetNodeDeactiveFlag, // cmd and reps to change the deaktivate flag on a node
        Cmd_DB_TriggerNodeTimestamp, Rsp_DB_TriggerNodeTimestamp, //the trigger cmd and query

        Cmd_HB_NodeListChange,                              // command to HB that database has a new node after Cmd_DB_GetUpList
        Cmd_HB_ConnectionAdd, Cmd_HB_ConnectionRemove,
        Cmd_HB_ConnetTimeout,
        Cmd_HB_BeatReceived,
        
        Cmd_HB_Status_Unknown,                      // unknown node is down
        Cmd_HB_Status_Node_Is_UP,                  // we are up and the node is as well (deactivatred wurde hier schon weg gefiltert)
        Cmd_HB_Status_Node_Is_Down,                // unknown node is down or the node is ServicePaused
        Cmd_DB_Status_Own_Node,  Rsp_DB_Status_Own_Node,   // immediate answer to HB if we are active and further processing form inquiry from HB


        Cmd_Data_IptPushDataTransferRequest, Rsp_Data_IptPushDataTransferResponse,
        Rsp_Data_PushDataTransferError,  


        Cmd_Data_NewChannel, Rsp_Data_NewChannel,
        Cmd_Data_SetChannel, Rsp_Data_SetChannel,
        Cmd_Data_DeleteChannel, Rsp_Data_DeleteChannel,
        Cmd_Data_SendData,

        Cmd_Log_WriteMessage,


        ///////////////////////////////    Push TSC3   /////////////////////
        Cmd_PushJob_Start, Cmd_PushJob_Stop,
        /// <summary>
        /// Each push request here sits directly before its response; the two SetRequest commands
        /// and Cmd_Push_ChannelTerminate_Request below stand alone.
        /// </summary>
        Cmd_Push_TargetRegister_Request, Rsp_Push_TargetRegister_Response,
        Cmd_Push_TargetDeRegister_Request, Rsp_Push_TargetDeRegister_Response,
        Cmd_Push_ChannelOpen_Request, Rsp_Push_ChannelOpen_Response,
        Cmd_Push_ChannelClose_Request, Rsp_Push_ChannelClose_Response,
        Cmd_Push_DataTransfer_Request, Rsp_Push_DataTransfer_Response,
        Cmd_Push_ChannelOpen_SetRequest,
        Cmd_Push_ChannelClose_SetRequest,
        Cmd_Push_ChannelTerminate_Request,

        Cmd_Push_TargetNameList_Request, Rsp_Push_TargetNameList_Response,              // client asks for a list of all available targets

       
        Cmd_DB_PushOpen, Rsp_DB_PushOpen,
        Cmd_DB_PushClose, Rsp_DB_PushClose,

        Cmd_DB_PushTargetRegister, Rsp_DB_PushTargetRegister,
        Cmd_DB_PushTargetDeRegister, Rsp_DB_PushTargetDeRegister,
        Cmd_DB_PushCloseGate, Rsp_DB_PushCloseGate,

        Cmd_DB_GetAllPushTargetList, Rsp_DB_GetAllPushTargetList,

        Cmd_DB_PushChannelCheck, Rsp_DB_PushChannelCheck,

        Cmd_DB_PushGateListFromNode, Rsp_DB_PushGateListFromNode,

        /// <summary>
        /// These timeout responses have no matching commands. Rsp_PushJob_TargetRegisterTimeout and
        /// similar names declared later are separate members with their own values, not aliases of
        /// these.
        /// </summary>
        Rsp_PushJob_RegisterTimeout,
        Rsp_PushJob_DeRegisterTimeout,
        Rsp_PushJob_ChannelOpenTimeout,
        Rsp_PushJob_ChannelCloseTimeout,
        Rsp_PushJob_DataTransferTimeout,
        Rsp_PushJob_DataTransferPSNotifyTimeout,
        Rsp_PushJob_NameListRequestTimeout,

        //##########################################################################

        // commands of the device, which are received in PSA OP_CLIENT_PCKGE
        Cmd_Dev_IptPushTargetRegisterRequest, Cmd_Dev_IptPushTargetDeregisterRequest,
        /// <summary>
        /// Device push messages, requests and responses alike, are named with Cmd_Dev_ here, so the
        /// prefix alone does not mark a response.
        /// </summary>
        Cmd_Dev_IptPushChannelCloseResponse, Cmd_Dev_IptPushChannelCloseRequest,
        Cmd_Dev_IptPushDataTransferResponse, Cmd_Dev_IptPushDataTransferRequest,
        Cmd_Dev_IptPushChannelOpenRequest,


        Cmd_Dev_LOGOUTRQU,
        Cmd_Dev_ResponseTimerTimeOut,
        Cmd_Dev_DataWdtTimeout,
        Cmd_Dev_WatchdogTimeout, Cmd_Dev_Watchdog, Cmd_Dev_DEVIDRSP, Cmd_Dev_IptDeviceIdentifierResponse, Cmd_Dev_TERMRQU, 
        Cmd_Dev_TERMRSP, Cmd_Dev_CONNRSP, Cmd_Dev_CONNRQU, Cmd_Dev_Close, Cmd_Dev_Login,


        // response of the devices,
        Cmd_Dev_IptConnectionCloseResponse, Cmd_Dev_IptConnectionCloseRequest,
        Cmd_Dev_IptConnectionOpenResponse, Cmd_Dev_IptConnectionOpenRequest,

        /// <summary>
        /// The short names and the Ipt names hold distinct values. CMD_ON_IPSTATRSP aliases
        /// Cmd_Dev_IPSTATRSP, while CMD_ON_IPT_IPSTATISTIC_RESPONSE aliases
        /// Cmd_Dev_IptIPStatisticResponse, so a comparison against one set does not match the
        /// other.
        /// </summary>
        Cmd_Dev_IPSTATRSP, Cmd_Dev_PVERRSP, Cmd_Dev_FWVERRSP,
        Cmd_Dev_IptIPStatisticResponse, Cmd_Dev_IptProtocolVersionResponse, Cmd_Dev_IptDeviceFirmwareResponse, 


        Cmd_Dev_CloseForce,     // to all channel owners if they are still not closed

        Cmd_Dev_NodeDown_CloseConnections,      // when the node goes off 

        Cmd_Data_ListConnectionsWithNode, Rsp_Data_ListConnectionsWithNode,

        Cmd_Dev_DevCutResponseTimerTimeOut,

        Cmd_Clear_Connections_By_Remotenode_Down,
        Cmd_Clear_Connections_By_Node_Down,

        /// <summary>
        /// Declared far from Cmd_DB_CleanUpLicences, so its value cannot be derived by adding one
        /// to the command.
        /// </summary>
        Rsp_DB_CleanUpLicences,

        Cmd_Dev_IptProtocolVersionRequest,
        Cmd_Dev_IptWtgRequest,

        Cmd_Dev_DevIdTimeout,

        Cmd_HB_Send_Node_Is_UP,

        Cmd_FM_IncompatibleIPAdress,

        Cmd_DB_CleanUpLic_And_SetNodeUP, Rsp_DB_CleanUpLic_And_SetNodeUP,

        Cmd_DB_CheckLK, Rsp_DB_CheckLK,

        Cmd_DB_SetGateFirmwareVersion, Rsp_DB_SetGateFirmwareVersion,
        Cmd_DB_SetGateDeviceID, Rsp_DB_SetGateDeviceID,

//                     Cmd_Dev_ -------------------------IPT

        // Information commands
        Cmd_Dev_IptIPStatisticRequest, Cmd_Dev_IptDeviceIdentifierRequest, Cmd_Dev_IptDeviceTimeRequest, 
        Cmd_Dev_IptDeviceFirmwareRequest, Cmd_Dev_IptTracerouteRequest, Cmd_Dev_IptDeviceAuthenticationRequest,
        Cmd_Dev_IptNetworkStatusRequest, 


        Cmd_Dev_IptTracerouteResponse,
        Cmd_Dev_IptUnknownCommandResponse,

        Cmd_SetJobTracelevel,
        Cmd_ListNodeConnections,
        Cmd_RemoveNodeConnection,

        // named by TSC3.lib.io's Msg.ToString
        EV_QUERY_LOGIN_REQUEST, EV_QUERY_LOGIN_RESPONSE,
        EV_GETCHANNELINFO_REQUEST, EV_GETCHANNELINFO_RESPONSE,
        EV_INITIALIZEGATE_REQUEST, EV_GETGATESTATUS_REQUEST, EV_GETGATESTATUS_RESPONSE,

        // commands of TSC3 (TscDeviceController) that no other name stands for
        CMD_CLOSE, CMD_CMD_PUSH_CHANNEL_TERM_REQUEST, CMD_CONNECT_LINE_COMMAND, CMD_CS_CLOSE_DEV,
        /// <summary>
        /// Every member from CMD_CLOSE through TscDeviceJob_TraceLevel is implicit, so each is one
        /// above the member before it. A member added anywhere in this run moves every value after
        /// it, including those of the aliases below.
        /// </summary>
        CMD_CS_CLOSE_REQ, CMD_CS_LOGIN_NEW_DEV_REQ, CMD_CS_LOGIN_NEW_DEV_RSP, CMD_CS_OPEN_REQ,
        CMD_CUT_CS, CMD_CUT_CS_INCOMPLETE, CMD_CUT_CS_RSP, CMD_CUT_DEVICE,
        CMD_CUT_DEVICE_BY_NODE, CMD_CUT_DEVICE_BY_NODE_REQ, CMD_CUT_DEVICE_BY_NODE_RSP, CMD_CUT_DEVICE_RSP,
        CMD_DB_CHAN_CLOSE_REQUEST, CMD_DB_CHAN_OPEN_REQUEST, CMD_DB_CHECKLOGIN, CMD_DB_CHECKLOGIN_RSP,
        CMD_DB_CLEAR_DEVCUT_TIMER, CMD_DB_DEREGISTER_REQUEST, CMD_DB_DEVICECLOSE, CMD_DB_DEVICECLOSE_RSP,
        CMD_DB_GATE_CLOSED_CONFIRM, CMD_DB_GET_PUSH_LIST, CMD_DB_GET_PUSH_TARGET_LIST, CMD_DB_GET_PUSH_TARGET_NAMELIST,
        CMD_DB_MAINTENANCE_NODE, CMD_DB_REGISTER_REQUEST, CMD_DB_REQ, CMD_DC_ACKCONRQ_REQ,
        CMD_DC_ACTDEVICE_REQ, CMD_DC_CHNRX_QRY, CMD_DC_CHNTX_QRY, CMD_DC_DEACTDEVICE_REQ,
        CMD_DC_LINE_RESET_REQ, CMD_DC_LINE_SET_REQ, CMD_DC_START_CNF, CMD_DEVICE_STARTUP_CNF,
        CMD_DEV_ALERT_CS, CMD_DEV_ALERT_LL, CMD_DEV_DATA_TO_SWITCH, CMD_DEV_DEVALERT_LL,
        CMD_DEV_INTERNAL_PUSH_CONNECTION_NODEDOWN, CMD_DEV_TO_DB_REQ, CMD_GATEWAY_DEVICEMAINWIN, CMD_INVALID,
        CMD_IPT_NEW_MAINTENANCE_WINDOW_RESPONSE, CMD_IS_NODE_DOWN, CMD_LL_ACKCONRQ_REQ, CMD_LL_CONNECT_REQ,
        CMD_LL_RELEASE_REQ, CMD_NODE_DOWN_BROADCAST, CMD_NODE_SHUTDOWN, CMD_NODE_SHUTDOWN_CNF,
        CMD_NODE_STARTUP, CMD_NOTIFY_GATEWAY, CMD_NOTIFY_GATEWAY_DEVICEID, CMD_ON_WATCHDOGRECIVED,
        CMD_PUSH_CHANNEL_CHECK_REQUEST, CMD_PUSH_DATA_REQUEST, CMD_PUSH_DATA_RESPONSE, CMD_PUSH_DATA_TRANSFER_ERROR,
        CMD_RELEASEALL_LINE_COMMAND, CMD_RELEASE_LINE_COMMAND, CMD_SET_MAINT_WINDOW, CMD_SET_MAINT_WINDOW_NODE,
        CMD_SET_MAINT_WINDOW_RSP,

        // commands of the TSC3 device jobs that no other name stands for
        CMDS_Cmd_Dev_OnClose_LL, CMDS_Cmd_Disconnect, CMDS_Cmd_OnClose, CMDS_Cmd_SetTraceLevel,
        CMDS_Req_Dev_Setup_LL, CMDS_Rsp_Dev_ResponseTimeout, CMDS_Rsp_Dev_Setup_LL_Ack, CMDS_Rsp_Dev_TermRsp,
        CMDS_Rsp_Node_ResponseTimeout, Cmd_DB_CS_DisconnectSuccessful, Cmd_DB_CS_GetAlerter, Cmd_DB_CS_GetInfoByName,
        /// <summary>
        /// Cmd_DB_LL_Disc and Cmd_DB_LL_Gone are separate from Cmd_DB_LL_GateDisc and
        /// Cmd_DB_LL_GateGone above, each with its own value.
        /// </summary>
        Cmd_DB_CheckPushTarget, Cmd_DB_LL_Disc, Cmd_DB_LL_Gone, Cmd_DB_PushCloseCheck,
        Cmd_Data_AddConnection, Cmd_Data_CS_GetDeviceNameByAlerter, Cmd_Data_CS_getAlertingDevice, Cmd_Data_CS_startConnection,
        Cmd_Data_ConnectCS, Cmd_Data_DeleteConnection, Cmd_Data_DisConnectGateway, Cmd_Data_DisConnectGatewaysByName,
        Cmd_Data_DisconnectCS, Cmd_Data_GetConnection_byObjID, Cmd_Dev_Alert_CS_Cancel, Cmd_Dev_CancelJob,
        Cmd_Dev_Cancel_CS, Cmd_Dev_SetTraceLevel, Cmd_Dev_Setup_CS_Done, Cmd_Dev_TermRqu_CS,
        Cmd_Gate_ConnectRequestFromCS, Cmd_Gate_TerminateRequest, Cmd_Node_Discon_LL, Cmd_Node_Setup_LL,
        Cmd_Node_Setup_LL_Ack_LL, Cmd_TraceLevel, Ctrl_JobCanceled, DBCTRL_Req_Gate_Connect_LL,
        DBCTRL_Req_Gate_Disc_And_Check_LL, DBCTRL_Req_Gate_Disc_LG, DBCTRL_Req_Gate_Disc_LL, DBCTRL_Rsp_Gate_Connect_LL,
        DBCTRL_Rsp_Gate_Disc_And_Check_LL, DBCTRL_Rsp_Gate_Disc_LG, DBCTRL_Rsp_Gate_Disc_LL, DCTRL_Req_ChannelClose,
        DCTRL_Req_Data_SetChannel, DCTRL_Req_NewSession, DCTRL_Rsp_Data_DeleteChannel, DCTRL_Rsp_Data_NewChannel,
        DCTRL_Rsp_Data_SetChannel, Rsp_DB_CS_DisconnectSuccessful, Rsp_DB_CS_GetAlerter, Rsp_DB_CS_GetInfoByName,
        Rsp_DB_CheckPushTarget, Rsp_DB_LL_Disc, Rsp_DB_LL_Gone, Rsp_DB_PushCloseCheck,
        Rsp_Data_CS_startConnection, Rsp_Data_ConnectCS, Rsp_Data_DeleteConnection, Rsp_Data_DisconnectCS,
        Rsp_Data_GetConnection_byObjID, Rsp_Dev_TscOk, Rsp_PushJob_TargetDeregisterTimeout, Rsp_PushJob_TargetDeregisteringTimeout,
        /// <summary>
        /// TscDeviceJob_TraceLevel is the last implicit member and so holds the highest value in
        /// the enum; every alias below refers back to an earlier member.
        /// </summary>
        Rsp_PushJob_TargetRegisterTimeout, Rsp_PushJob_TargetRegisteringTimeout, TscDeviceJob_TraceLevel,

        // the same commands under the names the TSC3 files use
        CMDS_Cmd_StartLLGate = Cmd_Dev_DEVIDRSP, Cmd_Gate_ConnectRequest = Cmd_Dev_IptDeviceIdentifierResponse,
        CMD_CONRQU = Cmd_Dev_Setup_CS, CMD_DISCONRQU = Cmd_Dev_TermRqu,
        CMD_CS_CLOSERSP = Rsp_Dev_TermRsp, CMD_CS_ACKCONRQ = Rsp_Dev_Alert_CS_Ack,
        CMD_DEVRSPTIMEOUT = Rsp_Dev_ResponseTimeout, CMD_DEVICE_CLOSED = Cmd_Dev_OnClose_LL,
        /// <summary>
        /// CMD_PUSH_DEVICELOGIN_REQ and Cmd_PushJob_JobStart both equal Cmd_PushJob_Start, which
        /// gives that value three names.
        /// </summary>
        CMD_NOTIFY_GATEWAY_DOWN = Cmd_Dev_NodeDown_CloseConnections, CMD_PUSH_DEVICELOGIN_REQ = Cmd_PushJob_Start,
        CMD_IPT_PUSH_TARGET_REGISTER_RSP = Cmd_Push_TargetRegister_Request, CMD_IPT_PUSH_TARGET_DEREG_RSP = Cmd_Push_TargetDeRegister_Request,
        CMD_PUSH_CHANNEL_OPEN_REQ = Cmd_Push_ChannelOpen_Request, CMD_PUSH_CHANNEL_CLOSE_REQ = Cmd_Push_ChannelClose_Request,
        CMD_DB_PUSHCLOSE_RSP = Rsp_Push_ChannelClose_Response, CMD_PUSH_DATA_REC_RSP = Cmd_Push_DataTransfer_Request,
        CMD_DB_PUSHDATATRANSFER_RSP = Rsp_Push_DataTransfer_Response, Cmd_PushJob_JobStart = Cmd_PushJob_Start,
        Cmd_Push_DataTransferRequest = Cmd_Push_DataTransfer_Request, Rsp_Push_DataTransferResponse = Rsp_Push_DataTransfer_Response,
        /// <summary>
        /// Despite the Cmd_ prefix, Cmd_Push_DataTransferTimeout and
        /// Cmd_Push_DataTransferPSNotifyTimeout equal the push job timeout responses declared
        /// above.
        /// </summary>
        Cmd_Push_ChannelClose = Cmd_Push_ChannelClose_Request, Cmd_Push_DataTransferTimeout = Rsp_PushJob_DataTransferTimeout,
        Cmd_Push_DataTransferPSNotifyTimeout = Rsp_PushJob_DataTransferPSNotifyTimeout, Cmd_Node_Down = Cmd_Dev_NodeDown_CloseConnections,
        Cmd_Dev_Alert_CS_Ack = Rsp_Dev_Alert_CS_Ack, Cmd_Dev_Alert_CS_Ack_Rsp = Rsp_Dev_Alert_CS_Ack_Rsp,
        Cmd_Dev_TermRsp = Rsp_Dev_TermRsp, Cmd_Dev_OnClose = Cmd_Dev_OnClose_LL,
        /// <summary>
        /// C_LOG_WRITE, CMD_LOG_ENTRY and TSC_LOGADD all equal Cmd_DB_LogWrite, which is 10, and
        /// DB_GetTimingClasses equals Cmd_DB_GetTimingClasses, which is 22.
        /// </summary>
        C_LOG_WRITE = Cmd_DB_LogWrite, CMD_LOG_ENTRY = Cmd_DB_LogWrite, TSC_LOGADD = Cmd_DB_LogWrite, DB_GetTimingClasses = Cmd_DB_GetTimingClasses,
        CMD_ON_LOGIN = Cmd_Dev_Login, CMD_ON_CLOSE = Cmd_Dev_Close,
        CMD_ON_CONNRQU = Cmd_Dev_CONNRQU, CMD_ON_CONNRSP = Cmd_Dev_CONNRSP,
        CMD_ON_TERMRQU = Cmd_Dev_TERMRQU, CMD_ON_TERMRSP = Cmd_Dev_TERMRSP,
        CMD_ON_LOGOUTRQU = Cmd_Dev_LOGOUTRQU, CMD_ON_DEVICEID = Cmd_Dev_DEVIDRSP,
        CMD_ON_IPT_DEV_IDENTIFIER_RESPONSE = Cmd_Dev_IptDeviceIdentifierResponse, CMD_ON_WATCHDOG = Cmd_Dev_Watchdog,
        CMD_ON_WATCHDOGTIMEOUT = Cmd_Dev_WatchdogTimeout, CMD_ON_DATAWDOGTIMEOUT = Cmd_Dev_DataWdtTimeout,
        /// <summary>
        /// CMD_ON_RSP_TIMEOUT equals Cmd_Dev_ResponseTimerTimeOut, a different value from
        /// Rsp_Dev_ResponseTimeout, which CMD_DEVRSPTIMEOUT aliases.
        /// </summary>
        CMD_ON_DEVICEID_TIMEOUT = Cmd_Dev_DevIdTimeout, CMD_ON_RSP_TIMEOUT = Cmd_Dev_ResponseTimerTimeOut,
        CMD_ON_CUT_RSP_TIMEOUT = Cmd_Dev_DevCutResponseTimerTimeOut, CMD_ON_CUT_SINGLE_CS = Cmd_Dev_CUT_Single_CS,
        CMD_ON_SINGLE_MAINT_WINDOW = Cmd_Dev_Single_DeviceMaintenace, CMD_ON_FWVERRSP = Cmd_Dev_FWVERRSP,
        CMD_ON_PVERRSP = Cmd_Dev_PVERRSP, CMD_ON_IPSTATRSP = Cmd_Dev_IPSTATRSP,
        CMD_ON_IPT_CONNECTION_CLOSE_REQUEST = Cmd_Dev_IptConnectionCloseRequest, CMD_ON_IPT_CONNECTION_CLOSE_RESPONSE = Cmd_Dev_IptConnectionCloseResponse,
        CMD_ON_IPT_CONNECTION_OPEN_REQUEST = Cmd_Dev_IptConnectionOpenRequest, CMD_ON_IPT_CONNECTION_OPEN_RESPONSE = Cmd_Dev_IptConnectionOpenResponse,
        CMD_ON_IPT_DEV_FIRMWARE_RESPONSE = Cmd_Dev_IptDeviceFirmwareResponse, CMD_ON_IPT_PROTOCOL_VERSION_RESPONSE = Cmd_Dev_IptProtocolVersionResponse,
        CMD_ON_IPT_IPSTATISTIC_RESPONSE = Cmd_Dev_IptIPStatisticResponse, CMD_ON_IPT_PROTOCOL_VERSION_REQUEST = Cmd_Dev_IptProtocolVersionRequest,
        CMD_ON_IPT_WTG_REQUEST = Cmd_Dev_IptWtgRequest, CMD_ON_IPT_IPSTATISTIC_REQUEST = Cmd_Dev_IptIPStatisticRequest,
        CMD_ON_IPT_DEV_IDENTIFIER_REQUEST = Cmd_Dev_IptDeviceIdentifierRequest, CMD_ON_IPT_DEV_TIME_REQUEST = Cmd_Dev_IptDeviceTimeRequest,
        CMD_ON_IPT_DEV_FIRMWARE_REQUEST = Cmd_Dev_IptDeviceFirmwareRequest, CMD_ON_IPT_TRACEROUTE_REQUEST = Cmd_Dev_IptTracerouteRequest,
        CMD_ON_IPT_DEV_AUTHEN_REQUEST = Cmd_Dev_IptDeviceAuthenticationRequest, CMD_ON_IPT_NETWORK_STATUS_REQUEST = Cmd_Dev_IptNetworkStatusRequest,
        CMD_ON_IPT_TRACEROUTE_RESPONSE = Cmd_Dev_IptTracerouteResponse, CMD_ON_IPT_UNKNOWN_COMMAND_RESPONSE = Cmd_Dev_IptUnknownCommandResponse,
        CMD_IPT_PUSH_TARGET_REGISTER_RQU = Cmd_Dev_IptPushTargetRegisterRequest, CMD_IPT_PUSH_TARGET_DEREG_RQU = Cmd_Dev_IptPushTargetDeregisterRequest,
        CMD_IPT_PUSH_CHANNEL_CLOSE_RSP = Cmd_Dev_IptPushChannelCloseResponse, CMD_IPT_PUSH_CHANNEL_CLOSE_RQU = Cmd_Dev_IptPushChannelCloseRequest,
        CMD_IPT_PUSH_DATA_TRANSFER_RSP = Cmd_Dev_IptPushDataTransferResponse, CMD_IPT_PUSH_DATA_TRANSFER_RQU = Cmd_Dev_IptPushDataTransferRequest,
        /// <summary>
        /// CMD_IPT_PUSH_TARGET_LST_REQU equals Cmd_Push_TargetNameList_Request; the comma after the
        /// last alias is allowed in a C# enum.
        /// </summary>
        CMD_IPT_PUSH_CHANNEL_OPEN_RQU = Cmd_Dev_IptPushChannelOpenRequest, CMD_IPT_PUSH_TARGET_LST_REQU = Cmd_Push_TargetNameList_Request,
    }


}
