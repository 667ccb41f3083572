using System;
using System.Collections.Generic;

namespace TscTypes
{
	public class DeviceInformation
	{
    public int deviceID;
    public string devicename;
		public string devicepwd;
		public string ServingNode;
    public string deviceIP;
    public int response_code;
    public int status;
    public string type;
    public int mode;
    /// <summary>
    /// Starts false; a device only counts as active once set explicitly.
    /// </summary>
    public bool active = false;
    public int watchdog;
    public int TimingClass;
    public int trace;
    public int Protocol;
    public string newAddress = "";

	}

//answere from Database DB_DeviceClose
    public class DeviceStatus
    {
        public bool login_inProgress;
        public bool LoggedIn;
        public string DeviceID = "";


        /// <summary>
        /// LL and CS are tracked independently, each with its own job, channel and progress flags.
        /// </summary>
        public connection_Status LL = new connection_Status();
        public connection_Status CS = new connection_Status();
        // wenn Push zulaessig ist ein weiteres CS-Objekt einsetzten
        public connection_Status_push Push = new connection_Status_push();


        /// <summary>
        /// Allows devices to be torn down at once on the next timeout after the node went down,
        /// instead of waiting through the normal watchdog handling.
        /// </summary>
        public bool DisconectByNodeDown = false;       // flage das Devices, denen eine neue Zugang geoeffnet wird, beim neuen TimeOut sofort zersebert werden duerfen

        /// <summary>
        /// A single device process can own several jobs, so the job IDs are kept as a list rather
        /// than a single field.
        /// </summary>
        private List<UInt64> JobsOfDevice = new List<UInt64>();    // typed List<ullong> - ein Geraet Prozess kann mehrer Jobs aufbauen

        /// <summary>
        /// Starts at 2, meaning the flag still has to be set; 0 means nothing to cancel and 1 means
        /// a job is awaiting cancel.
        /// </summary>
        public int NeedsJobCancel = 2;            // 0=oK, 1= cancel w_a_r_r fuer einen Job 2= flag setzen
        public bool waiting_for_first_DevIdRsp = false;

        public bool DataWdtStarted = false;   // wnen der DataWtg am a-Phone laeuft ist dieses Flag true;
        /// <summary>
        /// Controls whether server_status is sent; it must not go out on CPS connections.
        /// </summary>
        public eGateProtocol Protocol;        // der versand des server_status wird hierueber gesteuert, bei CPS funktioniert der nicht
        /// <summary>
        /// When true the sending of server_status has to be blocked.
        /// </summary>
        public bool CPS_Mode = false;         // wen CPS enthalten ist, muss die Versedewerdung des server_status geblockt werden
        public bool IPT_is_scambled = false;
        public byte IPT_send_sequence_number=0;

        public int socketNo;

        /// <summary>
        /// Holds the window that was sent in LOGINRSP, so later watchdog setup uses the same value
        /// the device was told.
        /// </summary>
        public int WDT_Window;  // the value sent in the message LOGINRSP. Used in DelaySetWatchdogTimer();
        /// <summary>
        /// 1 means the default is used because the timing class was 0 or the database could not be
        /// reached; 0 means the database timing class is used.
        /// </summary>
        public int WDT_from_TimingClass = 1;  // 0=use the TimingClass from the database. 1= use default, because the timingCalrss was 0, or no connection to it by DB

        public IptMaintenance IptMaintenanceStatus = new IptMaintenance();
        public InformationCommands InfoCmdStatus = new InformationCommands();

    }
    /******************************************************/
    public class connection_Status
    {
        public bool connect_inProgress;
        public bool disc_inProgress;
        public int phase;
        public bool connected;
        public UInt64 JobID;
        public Int64 ChnNo;
        public string RemoteNodeName = "";
        public string RemoteGateName = "";
        public string RemoteCallingID = "";
    }

    /******************************************************/
    public class connection_Status_push
    {
        public bool connect_inProgress;
        public bool disc_inProgress;
        public int phase;
        public bool connected;
        public UInt64 JobID;
        public Int64 ChnNo;
        public string RemoteNodeName = "";
        public string RemoteGateName = "";
        public string RemoteCallingID = "";
    }

    /******************************************************/
    public class InformationCommands
    {
          public object FW_ResponseTimer = null;
          public object PV_ResponseTimer = null;
          public object IP_ResponseTimer = null;
    }



    /******************************************************/
    /******************************************************/
    public class IptMaintenance
    {
        public object ResponseTimer = null;
        /// <summary>
        /// Non-zero marks that maintenance still has to be done.
        /// </summary>
        public int interval = 0;        // flag that maintenance has to do
    }





}
