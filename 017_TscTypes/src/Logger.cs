/*
 * Parameter records for messages, mostly in command and response pairs: registering and
 * deregistering push targets, opening and closing push channels, and closing every push channel of
 * a gate. Further pairs cover cutting devices or circuit-switched connections and setting
 * maintenance windows. Many carry an untyped device_ref or web_reference that these classes only
 * store and never read. Generic result holders, push target and source lists, timing classes, a
 * fixed version source and the protocol and status enums complete the set; none of these classes
 * has logic beyond field initializers.
 */
using System;
using System.Collections.Generic;




namespace TscTypes
{
    /// <summary>
    /// Fields without initializers start at null or 0, so GateName stays null until it is set,
    /// while targetName starts out empty.
    /// </summary>
    public class PT_RegCmd_Param
    {
        public object device_ref=null;
        public string GateName;
        public int maxPacketSize;
        public int maxWindowSize;
        public string targetName = "";
    }
    public class PT_RegRsp_Param
    {
        public object device_ref=null;
        public int status;
        public Int64 ChnNo;
    }

    public class PT_DeRegCmd_Param
    {
        public object device_ref=null;
        public string GateName;
        public string targetName = "";
    }
    public class PT_DeRegRsp_Param
    {
        public object device_ref=null;
        public int status;
        public string targetName = "";
    }

    public class PS_OpenCmd_Param
    {
        public object device_ref=null;
        public string GateName = "";

        public string targetName = "";
        public int ackTimeout;

        public string account = "";
        public string number = "";
        public string version = "";
        public string deviceID = "";
    }

    /// <summary>
    /// Unlike the other responses, this one has two result codes, dbresult and status, plus source
    /// ID, packet and window limits and target names; tnode and targetdevice start out null.
    /// </summary>
    public class PS_OpenRsp_Param
    {

        public object device_ref=null;
        public int dbresult;
        public int status;
        public Int64 ChnNo;
        public int SrcId;
        public int maxPacketSize;
        public int maxWindowSize;

        public string tnode;
        public string targetdevice;       

    }

    public class PS_CloseCmd_Param
    {
        public object device_ref=null;
        public Int64 ChnNo;
        public string GateName = "";
    }
    public class PS_CloseRsp_Param
    {
        public object device_ref=null;
        public int dbresult;
        public int status;
        public Int64 ChnNo;
    }

    public class PS_CloseGateCmd_Param
    {
        public object device_ref=null;
        public string GateName = "";
    }
    public class PS_CloseGateRsp_Param
    {
        public object device_ref=null;
        public int dbresult;
        public int status;
    }

    /// <summary>
    /// PushSources is created empty together with the entry, so a target with no sources has a list
    /// with a count of 0, not null.
    /// </summary>
    public class PushTargetEntry
    {
        public string  PushTargetName = "";
        public string PushTargetGateName = "";
        public List<PushSourceEntry> PushSources = new List<PushSourceEntry>();
    }

    public class PushSourceEntry
    {
        public int PushSourceChn;
        public string PushSourceGateName = "";
        public string PushSourceNodeName = "";
    }

    /// <summary>
    /// The names on the last two lines are aliases with the same values: INVALID_CHANNEL_NUMBER and
    /// Push_Error_Invalid_Channel_Number are both 1. A switch can therefore use only one name per
    /// value, and ToString on such a value may return any of its names.
    /// </summary>
    public enum Push_Error_Codes
    {
        Invalid_Channel_Number = 1,
        Max_Paket_Size_Exceeded = 2,
        Fatal_Error = 255,
        // the same codes under the names the TSC3 push jobs use
        INVALID_CHANNEL_NUMBER = Invalid_Channel_Number, Push_Error_Invalid_Channel_Number = Invalid_Channel_Number,
        MAX_PAKET_SIZE_EXCEEDED = Max_Paket_Size_Exceeded, Push_Error_Max_Paket_Size_Exceeded = Max_Paket_Size_Exceeded
    }

    /// <summary>Response codes a push data transfer is refused with (0: transport not possible, 3: connection to the target interrupted).</summary>
    public enum Push_Response_Codes { Resp_TargetBusy = 0, Resp_WindowBusy = 3 }

    public class PushTargetNameList
    {
        public byte btransferStatus;   // Status of the transfer to the client: 1-Start, 2-ListEntry, 128: successful transfer finished, other: Syncro-abort

        public string targetName = "";
        public string account = "";
        public string number = "";
        public string version = "";
        public string deviceId = "";

    }

    public class PushGateListFromNode
    {
        public string  sNodeName = "";
        public List<string> PushGateList = new List<string>();
    }


    /// <summary>
    /// status starts at 0, and both object slots and device_ref start at null, so a result built
    /// without setting them reads as status 0 with nothing attached.
    /// </summary>
    public class result
    {
        public int status=0;
        public object obj=null;
        public object obj2=null;
	    public object device_ref=null;
        public byte sequence;      // wird beim Versenden der CS_Requests in AlertProtocol eingerichtet. Dieser mitgegebene Wert, kehrt in den 
                               // Responses in tscdevice.cs->SendCsResponsesInQueue(cs_response o) wieder zurck und wd an den Header des 
                               // CSRSPS wieder nach paw_sendrsp.cs->PostCSRSPS()angehngt.
    }


    public class conresult
    {
        public int status;
        public object obj;
        public Int64 conid;
        public int type;
    }

    public class TimingClass
    {
        public Int64 TC_ID;
        public string TC_Name = "";
        public int TC_DefaultWatchdog;
        public int TC_WatchdogWindow;
    }



    
    /// <summary>
    /// Each method returns a fixed string literal, the same on every call, with no state behind it.
    /// </summary>
    public class TSC_Version
    {
       public string getProductName()
        {
            return "DNT3177 TSC3";
        }

        public string getProductDate()
        {
            return "26.08.2009";
        }

        public string getProductVersion()
        {
            return "3.014";
        }
    }

    /// <summary>
    /// GateList has no initializer and stays null until assigned. NumOfGates is a separate field,
    /// so nothing here keeps it equal to the list's count; the same holds for CutCSParam and
    /// SetMWindowParam.
    /// </summary>
    public class CutDeviceParam
    {
        public int NumOfGates;
        public List <string> GateList;
        public Object web_reference = null;
    }
    public class CutDeviceRspParam
    {
        public int NumOfGates;
        public Object web_reference = null;
    }

    public class CutDeviceByNodeParam
    {
        public string SrcNodeName = "";
        public string GateName = "";
    }
    public class CutDeviceByNodeRspParam
    {
        public string GateName="";
    }

    public class CutCSParam
    {
        public int NumOfGates;
        public List<string> GateList;
        public Object web_reference = null;
    }
    public class CutCSRspParam
    {
        public int NumOfGates;
        public Object web_reference = null;
    }

    public class SetMWindowParam
    {
        public int NumOfGates;
        public List<string> GateList;
        public int window;
        public string newAddress = "";
        public Object web_reference = null;
    }
    public class SetMWindowRspParam
    {
        public int NumOfGates;
        public Object web_reference = null;
    }

    /// <summary>
    /// Only two distinct values exist: TSC2 is 0 and IPT is 1. MPT, E1 and SS2 equal TSC2, and IP,
    /// cmd and UMTS equal IPT, so a comparison with any alias matches every member of its group.
    /// </summary>
    public enum eGateProtocol { TSC2, IPT, MPT = TSC2, E1 = TSC2, SS2 = TSC2, IP = IPT, cmd = IPT, UMTS = IPT };

    /// <summary>Administrative status of a gate (DeviceInformation.status).</summary>
    public enum eGateAdminStatus { INACTIVE };

    /// <summary>Kind of a connection (LL_CS_Info.type).</summary>
    public enum eConFamily { CS };

    /// <summary>Outcome of a connection step as a job reports it (status fields).</summary>
    public enum eStates { OK, AlreadyConnected, CallDenied, Cancel, SetChannelProblem };

    /// <summary>Status of a database look-up: HasEntry, the device was found.</summary>
    public enum eEntryStatus { HasEntry = 1 };


}
