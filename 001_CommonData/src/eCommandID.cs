/*
 * Defines the command identifiers that the program's parts pass to each other, as one enum whose
 * members take implicit values counting up from 0 in order of declaration. Most early members come
 * as a Cmd_ name followed by its Rsp_ name, so where the two are adjacent a response sits one
 * above its command; nothing here derives one from the other. From eOpenWizzardFromWizard on, each
 * member has an initializer that reuses an earlier value, so those names add no new values and
 * several names stand for one number. Inserting or moving an implicit member shifts the value of
 * every member after it, and of every alias set to one of them.
 */
namespace CommonData
{
    /// <summary>
    /// Befehle, die in den TS-Fenster gesendet werden
    /// </summary>
    public enum eCommandID
    {

        #region Korekte nummerierung

        /// <summary>
        /// Values start here: Cmd_DeregisterWatchdogClient is 0 and Rsp_DergisterWatchdogClient is
        /// 1, so up to Rsp_DisconnectTCP (37) each command is even and its response odd.
        /// </summary>
        Cmd_DeregisterWatchdogClient,
        Rsp_DergisterWatchdogClient,
        Cmd_RegisterWatchdogClient,
        Rsp_RegisterWatchdogClient,
        Cmd_Watchdog,
        Rsp_Watchdog,
        Cmd_WatchdogMissed,
        Rsp_WatchdogMissing,

        Cmd_Ping,                       // nicht beeinflusst den DC-Status
        Rsp_Ping,

        Cmd_IncomingData,               // eingehende Normal-Daten
        Rsp_IncomingData,
        Cmd_IncomingUDPData,            // eingehende UDP-Daten
        Rsp_IncomingUDPData,
        Cmd_SendData,                   // eingehende Send-Daten
        Rsp_SendData,

        Cmd_SetDJCounts,
        Rsp_SetDJCounts,

        Cmd_CheckFiles,
        Rsp_CheckFiles,
        Cmd_ImportFiles,
        Rsp_ImportFiles,

        Cmd_WrongState,
        Rsp_WrongState,

        Cmd_ConnectToIPTMaster,
        Rsp_ConnectToIPTMaster,
        Cmd_ConnectToLan,
        Rsp_ConnectToLan,
        Cmd_ConnectToSerialModem,
        Rsp_ConnectToSerialModem,

        Cmd_UDP_Activate,
        Rsp_UDP_Activate,

        Cmd_ConnectTimeout,
        Rsp_ConnectTimeout,

        Cmd_DisconnectIPT,
        Rsp_DisconnectIPT,
        Cmd_DisconnectTCP,
        Rsp_DisconnectTCP,
        /// <summary>
        /// Cmd_ConnectionLostTCP (38) has no response member, so commands fall on odd values from
        /// here on. For example, Cmd_DisconnectSerialModem is 39 and Rsp_DisconnectSerialModem is
        /// 40, so telling Cmd from Rsp by parity does not hold past this point.
        /// </summary>
        Cmd_ConnectionLostTCP,
        Cmd_DisconnectSerialModem,
        Rsp_DisconnectSerialModem,
        /// <summary>
        /// Cmd_ConnectionLostSerialModem (41) is also unpaired, so commands are even again from
        /// Cmd_ReconnectToIPTMaster (42).
        /// </summary>
        Cmd_ConnectionLostSerialModem,

        Cmd_ReconnectToIPTMaster,
        Rsp_ReconnectToIPTMaster,
        Cmd_ReconnectToLan,
        Rsp_ReconnectToLan,
        Cmd_ReconnectToSerialModem,
        Rsp_ReconnectToSerialModem,

        Cmd_UDP_Deactivate,
        Rsp_UDP_Deactivate,

        Cmd_DisconnectTimeout,
        Rsp_DisconnectTimeout,

        Cmd_DisconnectBySocket,
        Rsp_DisconnectBySocket,
        Cmd_DisconnectFromClientByClient,
        /// <summary>
        /// This response's name differs from its command's name; the two are paired only by
        /// position, at 54 and 55.
        /// </summary>
        Rsp_DisconnectFromIPTClientByIPTClient,

        Cmd_IPTMasterConnectionLost,
        Cmd_IPTMasterConnectionLostWhileOnConnect,
        /// <summary>
        /// Two commands come before this one response, so Rsp_IPTMasterConnectionLostInIdle (58)
        /// sits one above Cmd_IPTMasterConnectionLostWhileOnConnect (57), not above
        /// Cmd_IPTMasterConnectionLost (56).
        /// </summary>
        Rsp_IPTMasterConnectionLostInIdle,

        Cmd_ConnectToIPTClient,
        Rsp_ConnectToIPTClient,
        Cmd_ConnectToClient,
        Rsp_ConnectToClient,

        Cmd_DisconnectFromIPTClient,
        Rsp_DisconnectFromIPTClient,
        Cmd_DisconnectFromClient,
        Rsp_DisconnectFromClient,

        Cmd_Done,
        Rsp_Done,

        Cmd_IPTSendData,
        Rsp_IPTSendData,
        Cmd_LANSendData,
        Rsp_LANSendData,
        Cmd_ModemSendData,
        Rsp_ModemSendData,
        Cmd_UDPSendData,
        Rsp_UDPSendData,


        Cmd_CacheStoreRes,
        Rsp_CacheStoreRes,
        Cmd_CacheStoreReq,
        Rsp_CacheStoreReq,

        Cmd_CacheFetch,
        Rsp_CacheFetch,

        Cmd_ImportStore,
        Rsp_ImportStore,
        Cmd_ImportFetch,
        Rsp_ImportFetch,

        Cmd_OnDJStateChanged,
        Rsp_OnDJStateChanged,

        Cmd_DJStart,
        Rsp_DJStart,
        Cmd_DJRemove,
        Rsp_DJRemove,

        /// <summary>
        /// Cmd_CreatDummyDJ (93) has no response member, so Cmd_DJProcess follows directly at 94.
        /// </summary>
        Cmd_CreatDummyDJ,
        Cmd_DJProcess,
        Rsp_DJProcess,
        Cmd_DJSendData,
        Rsp_DJSendData,
        /// <summary>
        /// Command and response names in this block spell Firmeware and Firmware differently, so a
        /// lookup by name such as Enum.Parse needs each member's exact spelling.
        /// </summary>
        Cmd_UpdateFirmeware_Start,          // zum DJ, Firmwareupdate starten
        Rsp_UpdateFirmeware_Start,
        Cmd_UpdateFirmeware_Stop,           // analog "Cmd_DJStop"
        Rsp_UpdateFirmeware_Stop,
        Cmd_UpdateFirmeware_Status,
        Rsp_UpdateFirmware_Status,
        /// <summary>
        /// Two responses follow the status command (102), at 103 and 104, which moves
        /// Cmd_UpdateFirmeware_CheckFile to 105.
        /// </summary>
        Rsp_UpdateFirmware_Status_Ready,
        Cmd_UpdateFirmeware_CheckFile,          // zum USC
        Rsp_UpdateFirmware_CheckFile,
        /// <summary>
        /// The check-file command likewise has two responses, 106 and 107, so
        /// Cmd_UpdateFirmeware_Init lands on 108.
        /// </summary>
        Rsp_UpdateFirmware_CheckFile_Info,
        Cmd_UpdateFirmeware_Init,
        Rsp_UpdateFirmeware_Init,
        Cmd_UpdateFirmeware_Build,
        Rsp_UpdateFirmeware_Build,
        Cmd_UpdateFirmware_SendData,
        Rsp_UpdateFirmeware_SendData,
        Cmd_UpdateFirmeware_RcvData,
        Rsp_UpdateFirmeware_RcvData,
        Cmd_UpdateFirmware_AllDataTransmitted,
        Rsp_UpdateFirmeware_AllDataTransmitted,
        Cmd_UpdateFirmeware_RcvDataFragmentary,
        Rsp_UpdateFirmeware_RcvDataFragmentary,
        Cmd_UpdateFirmeware_Retry,
        Rsp_UpdateFirmeware_Retry,
        Cmd_UpdateFirmeware_OK,
        Rsp_UpdateFirmware_OK,
        Cmd_UpdateFirmeware_Error,
        Rsp_UpdateFirmware_Error,
        Cmd_UpdateFirmeware_Timeout,
        Rsp_UpdateFirmeware_Timeout,
        Cmd_UpdateFirmware_FileReadingError,
        Rsp_UpdateFirmeware_FileReadingError,
        /// <summary>
        /// Cmd_UpdateFirmware_WrongCmdError (130) has no response. Cmd_DJStop takes 131 and
        /// Rsp_DJStop 132; the blank line between them does not change the numbering.
        /// </summary>
        Cmd_UpdateFirmware_WrongCmdError,
        Cmd_DJStop,

        Rsp_DJStop,
        Cmd_Pause,
        Rsp_Pause,
        Cmd_Reset,
        Rsp_Reset,
        Cmd_Resume,
        Rsp_Resume,

        Cmd_DJResponseTimeout,
        Rsp_DJResponseTimeout,

        Cmd_BuildPLCDJs,
        Rsp_BuildPLCDJs,

        Cmd_ExportFile,
        Rsp_ExportFile,

        Cmd_ExportDevFile,
        Rsp_ExportDevFile,

        Cmd_OnDJProgressChanged,
        Rsp_OnDJProgressChanged,

        Cmd_OnUCtrlStatusChanged,
        Rsp_OnUCtrlStatusChanged,

        Cmd_PrintLog,
        Rsp_PrintLog,

        Cmd_ResetProgressBarTimeout,
        Rsp_ResetProgressBarTimeout,
        Cmd_DisableProgressBarTimeout,
        Rsp_DisableProgressBarTimeout,

        Cmd_ShowAdjustionPanel,
        Rsp_ShowAdjustionPanel,
        Cmd_ShowNextAdjustionPanel,
        /// <summary>
        /// The next and previous panel commands (159, 160) have no responses, so Cmd_ShowWizard and
        /// its response take 161 and 162.
        /// </summary>
        Cmd_ShowPrevAdjustionPanel,
        Cmd_ShowWizard,
        Rsp_ShowWizard,

        Cmd_ProcessMonitorClicked,
        Rsp_ProcessMonitorClicked,

        Cmd_JobCanceled,
        Rsp_JobCanceled,

        /// <summary>
        /// No member from here on carries the Rsp_ prefix. Cmd_SetConnectionStatus is 167 and
        /// Cmd_Disconnect is 171.
        /// </summary>
        Cmd_SetConnectionStatus,
        Cmd_DevTypeDetected,
        Cmd_GuiChange,

        Cmd_GetAtResponse,

        Cmd_Disconnect,



        // *****************************************************
        // Commands for Template
        // *****************************************************
        Cmd_Template_OK,
        /// <summary>
        /// The template commands run from 172 (Cmd_Template_OK) to 179. They are separate values
        /// from Cmd_Pause, CMD_PAUSE and PAUSE, which are three further distinct members.
        /// </summary>
        Cmd_Template_NotOK,
        Cmd_Template_Start,
        Cmd_Template_SelectNextDevice,
        Cmd_Template_DoWork,
        Cmd_Template_Pause,
        Cmd_Template_OnTimeOut,
        Cmd_Template_WatchdogTimeout,
        // *****************************************************
        // Commands for Template End
        // *****************************************************



        // *****************************************************
        // Commands for Quick Update
        // *****************************************************
        Cmd_QuickUpdate_OnStatus,
        /// <summary>
        /// The quick update commands take 180 (Cmd_QuickUpdate_OnStatus) to 185.
        /// </summary>
        Cmd_QuickUpdate_Start,
        Cmd_QuickUpdate_End,
        Cmd_QuickUpdate_OnTimeOut,
        Cmd_QuickUpdate_DoWork,
        Cmd_QuickUpdate_WatchdogTimeout,
        // *****************************************************
        // Commands for Quick Update End
        // *****************************************************

        // Device handler, update handler and log handler (006, 007)
        CMD_MSGS_IN_READ_SML_REQ,
        /// <summary>
        /// CMD_MSGS_IN_SET_SML_REQ is 187. Many later names are declared equal to it, so code that
        /// receives 187 sees all of them as one command.
        /// </summary>
        CMD_MSGS_IN_SET_SML_REQ,
        CMD_MSGS_IN_RSP_WIZARD_CLOSE,
        CMD_WIZ_INN_CLOSE,
        CMD_WIZ_OUT_CLOSE,
        CMD_WIZ_INN_RESTART_DISCOVERY,
        TIMER_INN_START_DISCOVERY,
        CMD_DEV_INN_SEND_NEW_DEVICE_LOGIN,
        CMD_MSGS_OUT_READ_SML_RSP,
        CMD_MSGS_OUT_READ_SMLEX_RSP,
        CMD_MSGS_OUT_READ_STUBBORN_SMLEX_RSP,
        CMD_MSGS_OUT_SET_SML_RSP,
        CMD_MSGS_OUT_SET_SMLEX_RSP,
        CMD_MSGS_OUT_SET_STUBBORN_SMLEX_RSP,
        CMD_MSGS_OUT_START_DISCOVERY_RSP,
        CMD_MSGS_OUT_UPDATED_CFGTIMES_BILDS,
        TIMER_CMD_MSGS_OUT_UPDATED_CFGTIMES_BILDS,
        WRITE_SPC_REQ,
        WRITE_SPC_RES,
        READ_SPC_REQ,
        READ_SPC_RES,
        /// <summary>
        /// hwCmdIncomming is 207. Both SUBJOB2W_START and DEVJOB3W_START are declared equal to it,
        /// and several hwMsg members below are reused the same way by the file upload names at the
        /// end.
        /// </summary>
        hwCmdIncomming,
        hwMsgAttentionResponse,
        hwMsgBusy,
        hwMsgFileSQAvailable,
        hwMsgFileSQReady,
        hwMsgRefreshIMageInProgress,
        hwMsgReqSilenceTimer,
        hwMsgUploadAbortedFiveResp,
        hwMsgUploadCompleted,
        hwMsgUploadCompletedFiveResp,
        hwMsgsmlFileReadFailure,
        swMsgBuildIXMLFile,
        swMsgExtractSMLFile,
        swMsgPreparation,
        swMsgRefreshProgressBar,
        swMsgSendReceive,
        swMsgTransmissionErrorDetected,

        // Controller states (010) and message handler (008)
        CONNECTION_LOST,
        /// <summary>
        /// CONNECTION_LOST (224) and CMD_CONNECTION_LOST (279) are separate members with different
        /// values. GlSTATE_NO_CONNECTION and SUBJOB2W_NO_CONNECTION are likewise separate.
        /// </summary>
        DISCONNECT_FAILED_BUSY,
        TERMINATE_SENDER,
        DLL_VERSION_QUERY,
        DLL_VERSION_RESPONSE,
        UPLOAD_BOOTLOAD_IMAGE,
        AVAILABLE_COMPORTS_RESPONSE,
        DEVICE_JOB_FINISHED,
        DEVICE_JOB_FAILED,
        READBYTE,
        READBYTE_RESPONSE,
        SAVEBYTE,
        SAVE_SERIAL,
        READ_SERIAL,
        READ_SERIAL_RESPONSE,
        UI_GENERATED_MSG,
        MUC_DATA,
        SEND_GUI,

        // Program (009, 012, 018): device jobs, template and control states, wizards
        CANCEL,
        CMD_DeviceSearchPage,
        CMD_PAUSE,
        CMD_STARTED_TEMPLATE,
        CMD_TEMPLATE_NEXT_STATE,
        CMD_TIMEOUT,
        CMD_TIMEOUT_DEVICE,
        COM_CTRLPROCESSSTART_PAUSE,
        COM_CTRLPROCESS_ALL_DONE,
        COM_CTRLPROCESS_GETSWITCHINGRULE,
        COM_DEVICE_JOB_START,
        COM_RES_ALLDONE,
        COM_RES_FALSE,
        COM_RES_PAUSE,
        COM_TIMEOUT1,
        COM_TIMEOUT2,
        DEVICE_JOB,
        DEVICE_JOB_RESPONSE,
        /// <summary>
        /// Generic names such as ERROR, EXIT, STOP and PAUSE are ordinary members, compared by
        /// value like any other. They are distinct from the Cmd_ names built on similar words.
        /// </summary>
        ERROR,
        EXIT,
        GlSTATE_APPLICATION_CAUSED_CONNECTION_LOST,
        GlSTATE_APPLICATION_CAUSED_DISCONNECT,
        GlSTATE_NO_CONNECTION,
        GlSTATE_UNKOWN_CONNECTION_COMMAND,
        MISCS_CTRL_TIMEOUT,
        NO_STATECHANGE,
        PAUSE,
        PROCESS,
        RIGHTS_CTRL_EXIT,
        RIGHTS_CTRL_TIMEOUT,
        STOP,
        TEMPLATE_START,
        TIMEOUT_ERR,
        Timeout_SmlLogin,
        WatchdogTimeout,
        wizButtonCaption,
        wizardSwitchPage,
        // names the program's screens use (012)
        CMD_CONNECTION_LOST,
        CMD_ID_DEVICE_JOB_TIMEOUT,
        CMD_MCC_MGUI_OpenNearestWizard,
        COMMAND_SWITCH_NAVIGATION_BUTTONS,
        CP_COMAND_INIT_APPL_DONE,
        CancelJobs,
        DEVJOB4W_STOP_RSP,
        MSG_CMD_WIZARD_CONFIGURATION_REPORT,
        RESPONSE_LOST,
        START_RETRY,
        SUBJOB2W_NO_CONNECTION,
        SUBJOB3W_CONNECTIONPROBLEM_RSP,
        SUBJOB3W_ERROR,
        S_TIMER1,
        /// <summary>
        /// C# names are case-sensitive, so TIMEOUT (293) and Timeout (294) are two members with
        /// adjacent values, not one.
        /// </summary>
        TIMEOUT,
        Timeout,
        UCTRLPAGE_AbortWizard,
        USER_CONTROL_PAGE_RESET,
        cLEAVE_USER_CONTROLL_PAGE,
        cmdTimeout_UCtrlPage,
        // names the main window (FormMSCfg) and its pages send and handle (012)
        CMD_ARC_CMD_InsertARCMsg,
        CMD_MCC_MCtrl_CloseTCP,
        CMD_MCC_MGUI_AddDeviceJob,
        CMD_MCC_MGUI_AddDeviceJob_DSL,
        CMD_MCC_MGUI_ChangeAjustingPanel,
        CMD_MCC_MGUI_ChangeWizardToNext,
        CMD_MCC_MGUI_ChangeWizardToPrev,
        CMD_MCC_MGUI_InsertDeviceJob,
        CMD_MCC_MGUI_InsertDeviceJob_ARC,
        CMD_MCC_MGUI_InsertDeviceJob_DSL,
        CMD_MCC_MGUI_NavigationChange,
        CMD_MCC_MGUI_RefreshDialog,
        CMD_MCC_MGUI_RemoveDeviceJob,
        CMD_MCC_MGUI_SetDevice,
        CMD_MCC_MGUI_ShowWizard,
        CMD_UCtrlPageTimeout,
        CMD_WRKR_DEVICE_MESSAGE_CANCEL,
        Cmd_Config_Dsl_Result,
        Cmd_Config_Gprs_Result,
        Cmd_Config_Gsm_Result,
        Cmd_Config_Ipt_Result,
        Cmd_Config_Plc_Result,
        Cmd_Config_Result,
        Cmd_Config_Tcpip_Bt_Result,
        Cmd_Device_Disconnected,
        Cmd_Device_Info_Menu,
        Cmd_GPRS_Connect_Dialin,
        Cmd_GPRS_Connection_Failed,
        Cmd_GPRS_Disconnect,
        Cmd_GSM_Config_Dclient_Result,
        Cmd_GSM_Connect_Dialin,
        Cmd_GSM_Connection_Failed,
        Cmd_GSM_Disconnect,
        Cmd_IPT_Connect,
        Cmd_IPT_Connection_Failed,
        Cmd_Is_Connected,
        Cmd_Plc_Connect_End,
        Cmd_Send_Xml_Abort,
        Cmd_Send_Xml_End,
        Cmd_Send_Xml_Request,
        Cmd_Send_Xml_Request_Im,
        Cmd_Send_Xml_Response,
        Cmd_UC_Api_Cancel,
        Cmd_UC_Event,
        Cmd_Unknown,
        CtrlCmd_IPT_ClientConnect,
        CtrlCmd_IPT_ClientDisconnect,
        CtrlCmd_IPT_Connect,
        CtrlCmd_IPT_Disconnect,
        CtrlCmd_MODEM_Connect,
        CtrlCmd_MODEM_Disconnect,
        CtrlCmd_TCP_Connect,
        CtrlCmd_TCP_Disconnect,
        CtrlCmd_UDP_Broadcast_Init,
        CtrlCmd_UDP_Broadcast_SendData,
        CtrlCmd_UDP_Broadcast_Stop,
        GUIEvt_ConnectionOpened,
        MUCCOMMAND_CLOSE_DEVICE_PAGE,
        UC_PageInit,
        /// <summary>
        /// eOpenWizzardFromWizard (358) is the last member with an implicit value; every member
        /// after it is an alias of an earlier one.
        /// </summary>
        eOpenWizzardFromWizard,
        // names the program's screens use (012)
        // the pages' names for a device job they send and for its answer (012)
        cONNECTIONHANDLING = CMD_MCC_MGUI_AddDeviceJob,
        CMD_BACKGROUND_WORKER_THREAD = CMD_MCC_MGUI_AddDeviceJob,
        xSmlMessage = CMD_MCC_MGUI_AddDeviceJob,
        CMD_UCtrlPageRead = CMD_MCC_MGUI_AddDeviceJob,
        SEND_XML_REQ_WITHOUT_SCHEDULE_AND_WAIT_FOR_RESPONSE = CMD_MCC_MGUI_AddDeviceJob,
        CP_COMAND_INIT_MPRO = CMD_MCC_MGUI_AddDeviceJob,
        COM_DEV = CMD_MCC_MGUI_AddDeviceJob,
        SENDER = CMD_MCC_MGUI_AddDeviceJob,
        CMD_ID_GENERIC = CMD_MCC_MGUI_AddDeviceJob,
        /// <summary>
        /// cRESPONSE_DEVICEJOB and the names set to CMD_MSGS_IN_SET_SML_REQ all equal 187. A
        /// request alias and a response alias here differ only as 301 versus 187.
        /// </summary>
        cRESPONSE_DEVICEJOB = CMD_MSGS_IN_SET_SML_REQ,
        CMD_DATA_TO_USERCTRLPAGE = CMD_MSGS_IN_SET_SML_REQ,
        ResponseMsg = CMD_MSGS_IN_SET_SML_REQ,
        CMD_UCtrlPageWrite = CMD_MSGS_IN_SET_SML_REQ,
        UCTRLPAGE_RsltFromDeviceHandler = CMD_MSGS_IN_SET_SML_REQ,
        CP_COMMAND_SEND_DJ_COMPLD = CMD_MSGS_IN_SET_SML_REQ,
        MESSAGE_RESULT_CODE = CMD_MSGS_IN_SET_SML_REQ,
        DATA_RESPONSE = CMD_MSGS_IN_SET_SML_REQ,
        CMD_ID_READ = CMD_MSGS_IN_SET_SML_REQ,
        /// <summary>
        /// These further request and response names join the same two values, 301 and 187. A
        /// dictionary or switch keyed by eCommandID therefore treats, for example, DEVICE_RESPONSE
        /// and JobCompleteMsg as one key.
        /// </summary>
        CMD_ID_DEVICE_RESPIN = CMD_MCC_MGUI_AddDeviceJob,
        DEVICE_REQUEST_AND_RESPONSE_HANDLER = CMD_MCC_MGUI_AddDeviceJob,
        Ucp2Wiz_DeviceJob_Request = CMD_MCC_MGUI_AddDeviceJob,
        cmdStartRequestProcess_UCtrlPage = CMD_MCC_MGUI_AddDeviceJob,
        MUCCOMMAND_SEND_MUC_REQUEST = CMD_MCC_MGUI_AddDeviceJob,
        CMD_WRKR_DEVICE_MESSAGE = CMD_MCC_MGUI_AddDeviceJob,
        MC = CMD_MCC_MGUI_AddDeviceJob,
        WMCMD_WRITE_LIST = CMD_MCC_MGUI_AddDeviceJob,
        ARM_ID_MUC_DEVICE_MESSAGE = CMD_MCC_MGUI_AddDeviceJob,
        CMD_ID_DEVICE_RESPOUT = CMD_MSGS_IN_SET_SML_REQ,
        DEVICE_RESPONSE = CMD_MSGS_IN_SET_SML_REQ,
        Wiz2Ucp_DeviceJobDone_Response = CMD_MSGS_IN_SET_SML_REQ,
        cmdReceivedResponse_DeviceHandler = CMD_MSGS_IN_SET_SML_REQ,
        MUCCOMMAND_RECEIVED_MUC_RESPONSE = CMD_MSGS_IN_SET_SML_REQ,
        CMD_WRKR_DEVICE_MESSAGE_RESPONSE = CMD_MSGS_IN_SET_SML_REQ,
        JobCompleteMsg = CMD_MSGS_IN_SET_SML_REQ,
        DEVJOB1R_START = CMD_MCC_MGUI_AddDeviceJob,
        UpdateMeterList = CMD_MCC_MGUI_AddDeviceJob,
        CMD_DEVICE_JOB = CMD_MCC_MGUI_AddDeviceJob,
        DEVJOB1R_STOP = CMD_MSGS_IN_SET_SML_REQ,
        deviceJobResult = CMD_MSGS_IN_SET_SML_REQ,
        CMD_DEVICE_JOB_RESPONSE = CMD_MSGS_IN_SET_SML_REQ,
        CMD_StartCommDevObj = CMD_MCC_MGUI_AddDeviceJob,
        CMD_DeviceJobFinished = CMD_MSGS_IN_SET_SML_REQ,
        // the template run's state machine (012): the page starts the run, the run starts on the next meter
        ACTIVATION_CONNECTED = TEMPLATE_START,
        START = TEMPLATE_START,
        // the template run's rights step: its device job and the job's answer (012)
        DEV_CTRL_REQ = CMD_MCC_MGUI_AddDeviceJob,
        DevCtrl_Res = CMD_MSGS_IN_SET_SML_REQ,
        // the rights step goes on (its next step, or the run's next step once it hands back) (012)
        RIGHTS_CTRL_INTERN = CMD_TEMPLATE_NEXT_STATE,
        RIGHTS_CTRL_RES = CMD_TEMPLATE_NEXT_STATE,
        // the data mirror step likewise: its device job, the job's answer, its going on (012)
        SEND_RECIEVE = CMD_MCC_MGUI_AddDeviceJob,
        GlSTATE_READ_CHANGE_CONNECTION = CMD_MSGS_IN_SET_SML_REQ,
        MIC = CMD_TEMPLATE_NEXT_STATE,
        /// <summary>
        /// TEMPLATE_RUN and ACTIVATION_CONTINUE equal CMD_STARTED_TEMPLATE (245), which is one
        /// below CMD_TEMPLATE_NEXT_STATE (246) and distinct from it.
        /// </summary>
        TEMPLATE_RUN = CMD_STARTED_TEMPLATE,
        ACTIVATION_CONTINUE = CMD_STARTED_TEMPLATE,
        // the EDL meter list opens its detail wizard in the main window (012)
        COMMAND_SWITCH_TO_EDLMETER = CMD_MCC_MGUI_OpenNearestWizard,
        // a page of a wizard shows another page of it (the wizard in msg.obj, its current page set) (012)
        CC_WR_ADD_REFERENCES_OF_NEXT_PAGES = CMD_MCC_MGUI_OpenNearestWizard,
        MUCCOMMAND_SWITCH_TO_CONTROLLER_PAGE = CMD_MCC_MGUI_OpenNearestWizard,
        // a template wizard's start button moves the wizard (msg.wizard) on to its next page (012)
        COMMAND_REMOVE_MOUSE_OVER_WIZARD = CMD_MCC_MGUI_ChangeWizardToNext,
        MSG_CMD_WIZARD_NEXTPAGE = CMD_MCC_MGUI_ChangeWizardToNext,
        // a file upload (UC_FW_Upload, UC_File_Transfer): the page starts the update handler's job
        // (check the file, prepare its first window), lets it send, and gets its reports (012, 006)
        SUBJOB2W_START = hwCmdIncomming,
        DEVJOB3W_START = hwCmdIncomming,
        DEVJOB3W_RESUME = hwMsgReqSilenceTimer,
        SUBJOB2W_STOP = hwMsgFileSQReady,
        SUBJOB2W_CONNECTIONPROBLEM = hwMsgsmlFileReadFailure,
        DEVJOB4W_STOP = hwMsgFileSQAvailable,
        DEVJOB3W_START_RSP = hwMsgRefreshIMageInProgress,
        SUBJOB3W_TIMEOUT = hwMsgUploadCompleted,
        SUBJOB3W_CONNECTIONPROBLEM = hwMsgUploadAbortedFiveResp,
        // the collector wizard's own device job of its pages' requests, and its buttons' state (012)
        eWizReq = CMD_MCC_MGUI_AddDeviceJob,
        /// <summary>
        /// eWizButtonActivation equals CMD_MCC_MGUI_NavigationChange (309). C# numbers an implicit
        /// member one above the member before it, so a member added after this one without an
        /// initializer would take 310 and silently share that value with
        /// CMD_MCC_MGUI_RefreshDialog.
        /// </summary>
        eWizButtonActivation = CMD_MCC_MGUI_NavigationChange
    }
    #endregion
}
