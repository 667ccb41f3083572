using System;


namespace TscTypes
{
    /// <summary>
    /// Device is Web + 10, so it resolves to 120; HB follows Node implicitly and gets 101. Values
    /// match the module code ranges listed in LogEntry.
    /// </summary>
    public enum eModuleID { Node=100, HB, Web=110, Device=TscTypes.eModuleID.Web + 10, Database = 130, Data=140 };

//////////////////// The EventIDs are handed over in the function Logger.EnqueueLogText(UInt64 jobid, eModuleID ModuleID, int EventID, string text) and
    //////////////////// are translated by db->DBrespons() into nodename, gate name, callingid, src gate name of the gate the message is
    //////////////////// belongs to. This messages are added into the struct of a LogEntry.
    //////////////////// Only if the database is not resopnding, the name strings are set to "" and therfore there going into the log4net file only
    public enum eEventID
    {

        /// <summary>
        /// Every following member is numbered implicitly from 1000 upward, so inserting or
        /// reordering entries shifts all later IDs; append new events at the end if stored or
        /// exchanged values must stay stable.
        /// </summary>
        Unspecific = 1000,

        // dev_login.cs --------------------------------
        Dev_Login_Succ,              // GM___ _κ_ genehmigte Anmeldung. 
        Dev_Login_NoLic,             // GM___ _κ_ keine Lizenzen mehr frei. 
        Dev_Login_AlreadyLI,         // GM___ _κ_ Geraet ist schon angemeldet. 
        Dev_Login_NoDevice,          // GM___ _κ_ Geraet ist nicht in der DB 
        Dev_Login_UknDevice,         // GMusr_ _κ_ Geraet ist nicht in der WDB, User unbekannt
        Dev_Login_UknNoLic,          //    _usr_ _κ_ Geraet ist nicht in der WDB, User unbekannt, keine Lizenzen mehr frei
        Dev_Login_WrPwd,             // GMusr_ _κ_ falsches passwort

        Dev_Logout,                  // GMusr_ %%_ Geraet meldet sich ab
        Dev_Logout_Close_Done,       // GMusr_ St_ alle uebrigenen Jobs/Kanaele sind abgeraeurmt
        Dev_Logout_Close_Fail,       // GMusr_ St_ nicht alle Jobs konnten abgeraeumt werden
        Dev_Close,                   // GMusr_ St_ closeing Device (closeing all channels). Dev_close wird durch eine timer ausgeloest (mehrere Wdtto), letztlich die
                                     //            entry i in der Tabelle $gates wird auf 0 gesetzt und eine entry in der Tabelle $license wird geloesch
        Dev_Watchdog,                //  _usr_ _κ_ TimeOut_Watchdog, 

        // CS and LL operations
        CS_RQ, CS_Alert, CS_getAlerter, CS_getInfo, CS_Connect, CS_Disc,
        LL_Check, LL_Connect, LL_GateGone, LL_GateDisc, LL_Disc, LL_Suspend,
        DataChannel,                                     // GM140(TscTypes.eModuleID.Data) Ch_κ_ fatal and unspecific Device-Operations

        // Database Layer ------------------------------
        DatabaseProblem,                                  // GM___ !δ_ DatabaseProblem 
        OwnNodeUnknown,                                   // _____ !δ_ 
        NodeCleanLicenses, NodeInfo,                      // _____ _κ_ 
        Node_getUpNodes, Node_getDown, Node_globalOptions, Node_getStatus,
        GetTimingClasses,
        PushTargetRegister, PushTargetDeRegister, PushOpen, PushClose, GetPushTargetList,

        // dev_watchdog.cs       --------------------
        Dev_WatchdogTimeout,     //  _usr_ _κ_ TimeOut_Watchdog, 
        Dev_OnDEVIDRSP,          // GMdev _ _κ_ Device meldet seine DEVID
        Dev_OnDataWdtTimeout,    //  _usr_ _κ_ WTG_TimeOut, closing sockets


        Dev_Login_Redirect,             // GMdev _ _κ_

        Dev_UpdateMwEnd,                // _____ St_
        Dev_FW_Rsp, Dev_PV_Rsp, Dev_IP_Rsp,// GMdev _ _κ_


        // push
        Push_Constructor, Push_Common, Push_MessageIn,                          //  _usr_ _κ_ einmalige Erstellung des Jobs/Slot-Thread
        Push_DataTransfer_Request, IptPushDataTransferRequest,                  //  _usr_ _κ_ Senden eines Datenpakets (Dev->CS->QT) incl Response
        Push_TargetNameList_Request, GetPushTargetNameList,                     //  _usr_ _κ_ Abfrage Liste der Targets eines bestimmten Knotens im Mesh
        PushJob_NameListRequestTimeout,                                         //  _usr_ _κ_ ResponseTimer Timeout
        Push_ChannelOpen_Request, Push_ChannelClose_Response, Push_ChannelClose_Request,    //  _usr_ _κ_ Anmeldung eines Targets im Push-Server,Response, Abmeldung
        Push_ChannelTerminate_Request,                                          //  _usr_ _κ_ TERMRQU arrived im Slot TreadLoop
        DB_PushOpen, ChannelOpenTimeout, PushChannelCheck,                      //  _usr_ _κ_ open channel to Target and additional DB Check query
        DB_PushClose, ChannelCloseTimeout,                                      //  _usr_ _κ_ close channel to Target
        PushCloseGate,                                                          //  _usr_ _κ_ Connect is gone on CS 
        Push_TargetRegister_Request, Push_TargetDeRegister_Request,             //  _usr_ _κ_ register a target to the Push-Server
        DB_GetAllPushTargetList, DB_PushTargetRegister, DB_PushTargetDeRegister,//  _usr_ _κ_ DB-Queries of the mentioned jobs
        PushDataTransferDictionary, PushDataObject, PushDataTransferError,      //  _usr_ _κ_ Datenwege vom DEV to Slot-Thread
        DataTransferPSNotifyTimeout, DB_GetPushTargetList, IptPushDataTransferResponse, Push_DataTransfer_Response,

        Dev_EmClose_Done, Dev_EmClose_Fail,// GMdev _ _κ_

        HB_Info,                                          // GM100 ._δ_ 
        Dev_WrongDEVID,                                   // GMdev _ _κ_ falscher Password im Monitoring, LOGOUTRSP
        Dev_DEVID_TimeOut,                                // GMdev _ _κ_ 
        CleanUpLic,                                       // _____ AG_ 
        NodeDown,                                         // _____ τδ_ 
        Channel_Error,                                   // GMdev _ _κ_ 
        DataChannel_Warning,                             //GM140 Ch_᠁_ Device-Operations caused by wrong activities

        Dev_ProtCmd,             //  _usr_ %%_ jedes Command, das im Protokoll behandelt wird
        Dev_ProtRsp,             //  _usr_ %%_ jedes Command, das im Protokoll behandelt wird

        Dev_LL, Dev_CS,          //  _usr_ _κ_ Device-Operationen, siehe seperate Liste

        NodeNoLicense,
        NodeRestart,
        NodeServicePause,				// GM100 _δ_ ServicePause
        NodeServiceResume,				// GM100 _δ_ ServiceResumed
        NodeServiceSTOP,					// GM100 _δ_ ServiceSTOP

        // events of the TSC3 device jobs
        CMDS_TRACE_ERROR, CMDS_TRACE_INFO, CMDS_TRACE_WARNING, Circuit_Switched,
        ContController, DEBUG_DEVICECTRL_1049, DEBUG_DEVICECTRL_1051, DEBUG_DEVICECTRL_1052,
        DEBUG_DEVICECTRL_1058, DEBUG_DEVICECTRL_1072, DEBUG_DEVICECTRL_1073, DEBUG_DEVICECTRL_1074,
        DEBUG_DEVICECTRL_1076, DEBUG_DEVICECTRL_1077, DEV_JOB_LOG_START_ID, EnterControlDB,
        GATE_YIELD, JOB, JOB_DB, None,
        Notification, Push_ScheduleTransfering, Push_TransferNG, Push_TransferOK,

        // telegram traces of TscDevice, under the names its files use
        MSG_DEBUG = Dev_ProtCmd, Tsc_General_Info = Dev_ProtCmd, COMMUNICATION_MSG = Dev_ProtCmd, GS_TscOutTrc = Dev_ProtCmd,
        // events of TscDeviceController, under the names its file uses
        Not_Defined = Unspecific, Gateway_WrongDeviceIdentifier = Dev_WrongDEVID, Gateway_DeviceIdentifier = Dev_OnDEVIDRSP,
        Gateway_Firmwareversion = Dev_FW_Rsp, Gateway_Protcolversion = Dev_PV_Rsp, Gateway_IP_Statistic = Dev_IP_Rsp,
        Gateway_WatchdogTimeout = Dev_WatchdogTimeout, Gateway_DataWatchdogTimeout = Dev_OnDataWdtTimeout,
        Gateway_DeviceIdentifierTimeout = Dev_DEVID_TimeOut, Gateway_LostDevice = Dev_Close
    }

    /// <summary>
    /// Values are single bits (1, 2, 4 ... 256, 32768), so levels can be combined and tested as a
    /// mask; a new level needs an unused power of two.
    /// </summary>
    public enum eTLevel
    {
        Fatal=1,  				// lvl1
		Error=2, 				// lvl2
		Warning=4, 				// lvl3

		Info = 8,				// lvl4
		Debug = 16, 			// lvl5

		ProtCmd = 32,			// lvl6
        DataApp = 64,           // lvl7
        ProtInt = 128,           // lvl8

        DataInt = 256,          // lvl9
       
        /// <summary>
        /// 32768 is bit 15, well apart from the numbered levels, so it cannot collide with levels
        /// added up to bit 14.
        /// </summary>
        Spam = 32768,           // beliebige Debuggen

        // the same levels under the names the TSC3 files use
        ERROR = Error, WARNING = Warning, WARN = Warning,
        INFO = Info, NORMAL = Info, NOTICE = Info,
        DEBUG = Debug, VERBOSE = Spam, NONE = 0, None = 0, SPECIAL = Warning,
        // bits of DeviceInformation.trace: telegrams in and out, data
        msg = ProtCmd, trace = ProtCmd, IM_DEBUG = ProtCmd, COMMUNICATION = ProtCmd,
        trace_data = DataInt, IM_DATA = DataInt,
        // the levels of TSC3's Log (005_TSC3/src/Log.cs), each its own bit
        L_NEVER_LOG = 0x10000, L_ERROR = 0x20000, L_CONFIG = 0x40000, L_TRACE = 0x80000, L_DEBUG = 0x100000,
        L_MSGOUT = 0x200000, L_MSGIN = 0x400000, L_SERIAL = 0x800000, L_ALWAYS_LOG = 0x1000000,
        // levels of the device jobs
        Highest = Fatal, Medium = Warning, Low = Debug, UPDOWN = 0x2000000,
        DEVICE_D0 = 0x4000000, DEVICE_D1 = 0x8000000, DEVICE_D2 = 0x10000000, DEVICE_D3 = 0x20000000, DEVICE_D8 = 0x40000000,
        // levels of the push log (DeviceJob_Push_Log)
        Ordinary = 0x200, Down = 0x400, Lolevel = 0x800, Hilevel = 0x1000, IO = 0x2000, Timer = 0x4000, DB = 0x6000
    }

    /// <summary>
    /// Implicit values start at 0; ownNodeUp_dstNodeDown is 0, so a zeroed status field reads as
    /// that member.
    /// </summary>
    public enum eStatusID
    {
        ownNodeUp_dstNodeDown, ownNodeDown_dstNodeUnknow, db_failure, unknown_failure,
        ownNodeIsUp, ownNodeIsDown,
        HB_State_WaitingForAnswerFromDB, HB_State_GotAnswerFromDB, HB_State_Running,
        EntryUpdated, EntryDontTouched, EntryInserted,
        UserIsNotInDB, UserHasNoEditRight, GateIsNotInDB, LLNotBothGatesInDB,
        GatelicenceFileExists, GatelicenceFileAdded, GatelicenceFileRemoved, DifferentSysAndGateHash, GatelicenceFileDoesNotExists,
        idle, ignoreGateAndGM, OneGateIsNotInDB, OneGateIsInLL, NotInSameGroup
    }



    /// <summary>
    /// Per the comment above, the first byte holds the trace level and the second the module code,
    /// with ranges 100-119 node, 120-129 device, 130-139 database, 140-149 data, matching
    /// eModuleID.
    /// </summary>
    public class LogEntry
    {
//           v5.6  first Byte TraceLevel
//           second byte TSC modulcode
//	                     100-119  Node-Layer
//                       120-129  Device-Layer
//	                     130-139  Database-Layer
//                       140-149  Data-Layer
//
        public int TraceLevel;
        public int Module;
        /// <summary>
        /// Defaults to Unspecific (1000) so entries created without an event still carry a valid
        /// eEventID value.
        /// </summary>
        public int EventID = (int)eEventID.Unspecific;

        /// <summary>
        /// -1 marks these status fields as not set, which keeps them apart from the status value 0.
        /// </summary>
        public int GatewayStatus = -1;
        public string GateName = "";
        public int GateStatus = -1;
        public int ConnectionStatus = -1;
        public string Text;
    }



    public class gwnode
    {
    public int nodeID;
    public string name;
	public string host;
	public int ctrl_port;
	public int data_port;
	public int web_port;
	public int max_numofclients;
	public int status;
	public string memo;
    public int connected;
    public int deactivated;
    }


}
