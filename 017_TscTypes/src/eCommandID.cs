namespace TscTypes
{
    /// <summary>
    /// Members carry no explicit values, so each ID is its position in the list; inserting or
    /// removing a member renumbers everything after it, and all parts exchanging these codes must
    /// be built from the same list.
    /// </summary>
    public enum eCommandID
    {
        Cmd_Ping, Rsp_Ping,
        
        // DB-Queries----------------------------------------
        Cmd_DB_CheckLogin, Rsp_DB_CheckLogin, 
        Cmd_DB_DeviceBeginClose, Rsp_DB_DeviceBeginClose, 
        Cmd_DB_DeviceClose, Rsp_DB_DeviceClose, 
        Cmd_DB_CheckDeviceId, Rsp_DB_CheckDeviceId,
        Cmd_DB_LogWrite,
        Cmd_DB_GetNodeParameters, Rsp_DB_GetNodeParameters, 
        Cmd_DB_GetGlobalParameters, Rsp_DB_GetGlobalParameters,
        Cmd_DB_Start, Rsp_DB_Start, Rsp_DB_DataBaseIsDown, 
        Cmd_DB_GatwayStartUP, Rsp_DB_GatwayStartUP,
        Cmd_DB_GetUpList, Rsp_DB_GetUpList,
        Cmd_DB_GetTimingClasses, Rsp_DB_GetTimingClasses,
        Cmd_DB_SetTimingClasses,

        Cmd_DB_SetNodeDown, Rsp_DB_SetNodeDown,
        Cmd_DB_SetNodeUP, Rsp_DB_SetNodeUP,
        Cmd_DB_UpdateMwEnd, Rsp_DB_UpdateMwEnd,


        Cmd_DB_CS_Connect, Rsp_DB_CS_Connect, 
        Cmd_DB_CS_Connect2, Rsp_DB_CS_Connect2,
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

        Cmd_Dev_CUT_Device, Rsp_Dev_CUT_Device_Ack,
        Cmd_Dev_CUT_CS, Rsp_Dev_CUT_CS,

        Cmd_Dev_CUT_Single_CS,
        Cmd_Dev_Single_DeviceMaintenace, Rsp_Dev_Single_DeviceMaintenace,

        Cmd_Node_CUT_Device,     // give the command to the node

        Cmd_Dev_CUT_DeviceByNode, Rsp_Dev_CUT_DeviceByNode_Ack,     // user in node


        // request und response
        Cmd_Dev_Setup_LL, Rsp_Dev_Setup_LL_Ack,
        Cmd_Dev_Setup_CS,
        Cmd_Dev_Alert_CS, Rsp_Dev_Alert_CS_Ack, Rsp_Dev_Alert_CS_Ack_Rsp,
        Cmd_Dev_Disc_CS, Rsp_Dev_Disc_CS_Ack,
        Cmd_Dev_OnClose_CS, 
        /// <summary>
        /// These two are placed as a pair only by position; the comment marks them as having no
        /// receiver.
        /// </summary>
        Cmd_Dev_Cancel, Rsp_Dev_ConnRsp, // to nowhere
        Cmd_Dev_TermRqu, Rsp_Dev_TermRsp,
        Cmd_Dev_OnClose_LL,
        Cmd_Dev_Disc_LL, Rsp_Dev_Disc_LL_Ack,

        /// <summary>
        /// Must stay in place even though unused, because removing it would renumber every later
        /// command.
        /// </summary>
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

        Cmd_Dev_IPSTATRSP, Cmd_Dev_PVERRSP, Cmd_Dev_FWVERRSP,
        Cmd_Dev_IptIPStatisticResponse, Cmd_Dev_IptProtocolVersionResponse, Cmd_Dev_IptDeviceFirmwareResponse, 


        Cmd_Dev_CloseForce,     // to all channel owners if they are still not closed

        Cmd_Dev_NodeDown_CloseConnections,      // when the node goes off 

        Cmd_Data_ListConnectionsWithNode, Rsp_Data_ListConnectionsWithNode,

        Cmd_Dev_DevCutResponseTimerTimeOut,

        Cmd_Clear_Connections_By_Remotenode_Down,
        Cmd_Clear_Connections_By_Node_Down,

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
        EV_INITIALIZEGATE_REQUEST, EV_GETGATESTATUS_REQUEST, EV_GETGATESTATUS_RESPONSE
    }


}
