/*
 * Holds public string constants, each a hex identifier written with a "0x" prefix. Most are twelve
 * hex digits, which is six bytes, the width of an OBIS code. The constants are grouped by feature,
 * and within a group a Root or list value is usually followed by the values of its entries.
 * Constants named Head, Root_Head or _NN stop before the last byte, so a complete value is formed
 * by appending digits to them. Several names carry the same string, so code that maps a value back
 * to a name cannot tell those names apart. Being const, each value is compiled into every caller
 * that uses it, so callers in other assemblies must be rebuilt after a change.
 */
using System;

namespace MUCcontrol
{
    public static partial class PathList
    {
        /// <summary>
        /// The three shell command values share the prefix 0x9900000000 and differ only in the last
        /// byte, 05, 06 and 07. OBIS_Messstelle_AktuellerDatensatz and
        /// OBIS_Datenspiegel_LastSigningTime below use the same prefix.
        /// </summary>
        public const String OBIS_ShellCommand_Root = "0x990000000005";
        public const String OBIS_ShellCommand_Cmd1 = "0x990000000006";
        public const String OBIS_ShellCommand_Cmd2 = "0x990000000007";

        /// <summary>
        /// The device identification values keep the prefix 0x8181C782 and the trailing FF, and
        /// vary only the fifth byte: 01 for the root, then 02, 03, 04 and 06.
        /// </summary>
        public const String OBIS_DeviceIdentification_Root = "0x8181C78201FF";
        public const String OBIS_DeviceIdentification_Class = "0x8181C78202FF";
        public const String OBIS_DeviceIdentification_Manufacturer = "0x8181C78203FF";
        /// <summary>
        /// This exact string reappears as OBIS_DEVIDENT_SERVERID, OBIS_PLC_Childnode_ServerId,
        /// every sensor, mirror and firmware-list ServerID constant, and
        /// OBIS_DeviceFirmwareList_ServerId. A switch over these constants can hold only one case
        /// for it, because C# rejects duplicate case labels.
        /// </summary>
        public const String OBIS_DeviceIdentification_ServerId = "0x8181C78204FF";
        public const String OBIS_DeviceIdentification_FirmwareList = "0x8181C78206FF";

        /// <summary>
        /// The two PLC commands share 0x81811107 and differ in the fifth byte, FE for the rebuild
        /// and FD for discovery.
        /// </summary>
        public const String OBIS_CMD_PLC_NET_REBUILD = "0x81811107FEFF";
        public const String OBIS_CMD_PLC_DEVICE_DISC = "0x81811107FDFF";
        /// <summary>
        /// This is OBIS_CMD_PLC_DEVICE_DISC without its trailing FF, so it has only five bytes.
        /// Appending a byte such as 01 gives 0x81811107FD01.
        /// </summary>
        public const String OBIS_CMD_PLC_DEVICE_DISC_LIST = "0x81811107FD";

        /// <summary>
        /// Holds the same string as OBIS_DeviceIdentification_ServerId, so either name yields an
        /// identical value.
        /// </summary>
        public const String OBIS_DEVIDENT_SERVERID = "0x8181C78204FF";

        /// <summary>
        /// OBIS_WANPLC_DSN equals OBIS_PLC_Childnode_DSN further down. OBIS_WANPLC_ROOT equals
        /// OBIS_InterfaceName_PLC.
        /// </summary>
        public const String OBIS_WANPLC_DSN = "0x81040E0601FF";
        public const String OBIS_WANPLC_ROOT = "0x8104180700FF";
        /// <summary>
        /// The PLC settings from here to OBIS_PLC_Trace share the prefix 0x81041807 and differ in
        /// the fifth byte. Compression and the sync, connect, netsize and level values take 16 and
        /// 18 to 1F, and UtilityID, Sendeleistung, BroadcastDutyCycle, HourSyncInterval and Trace
        /// take 01, 12, 13, 14 and 21.
        /// </summary>
        public const String OBIS_PLC_COMPRESSION = "0x8104180716FF";
        public const String OBIS_PLC_SYNC_HISTORIC_VALUES = "0x8104180718FF";
        public const String OBIS_PLC_SYNC_RETRIES = "0x8104180719FF";
        public const String OBIS_PLC_SYNC_DUTY_CYCLE = "0x810418071AFF";
        public const String OBIS_PLC_CONNECTS_PER_DAY = "0x810418071BFF";
        public const String OBIS_PLC_SYNC_DUTY_CYCLE_MIN_USAGE = "0x810418071CFF";
        public const String OBIS_PLC_NETSIZE_MAX = "0x810418071DFF";
        public const String OBIS_PLC_RUN_M_LEVEL_MAX = "0x810418071EFF";
        public const String OBIS_PLC_SYNC_START_TIME = "0x810418071FFF";
        public const String OBIS_PLC_UtilityID = "0x8104180701FF";
        public const String OBIS_PLC_Sendeleistung = "0x8104180712FF";
        public const String OBIS_PLC_HourSyncInterval = "0x8104180714FF";
        public const String OBIS_PLC_BroadcastDutyCycle = "0x8104180713FF";
        public const String OBIS_PLC_Trace = "0x8104180721FF";
        /// <summary>
        /// The PLC parameter and child node values use the prefix 0x81040E06. The parameter root
        /// has fifth byte 00, Childnode_List_Root ends in FFFF, the list itself uses 10, and the
        /// per-node fields use 01 to 07.
        /// </summary>
        public const String OBIS_PLC_Parameter_Root = "0x81040E0600FF";
        public const String OBIS_PLC_Childnode_List_Root = "0x81040E06FFFF";
        public const String OBIS_PLC_Childnode_List = "0x81040E0610FF";
        /// <summary>
        /// Same string as OBIS_WANPLC_DSN above.
        /// </summary>
        public const String OBIS_PLC_Childnode_DSN = "0x81040E0601FF";
        public const String OBIS_PLC_Childnode_NodeId = "0x81040E0602FF";
        public const String OBIS_PLC_Childnode_ParentNodeId = "0x81040E0603FF";
        public const String OBIS_PLC_Childnode_Network_Id = "0x81040E0604FF";
        /// <summary>
        /// Same string as OBIS_Log_PLC_Sig in the log group.
        /// </summary>
        public const String OBIS_PLC_Childnode_SignalQuality = "0x81040E0605FF";
        public const String OBIS_PLC_Childnode_Status = "0x81040E0606FF";
        public const String OBIS_PLC_Childnode_First_Contact = "0x81040E0607FF";
        /// <summary>
        /// Last_Contact and Com_Quality use the prefix 0x81040E07, with fifth bytes 08 and 09.
        /// </summary>
        public const String OBIS_PLC_Childnode_Last_Contact = "0x81040E0708FF";
        public const String OBIS_PLC_Childnode_Com_Quality = "0x81040E0709FF";
        /// <summary>
        /// Reuses the shared device identification ServerId value.
        /// </summary>
        public const String OBIS_PLC_Childnode_ServerId = "0x8181C78204FF";

        #region PeerPushSource

        /// <summary>
        /// The peer push source values share the prefix 0x81460000 and differ in the fifth byte:
        /// 00, 02, 03, 04, 05 and 07.
        /// </summary>
        public const String OBIS_PEER_PUSH_SRC_IPTSOURCE = "0x8146000000FF";
        public const String OBIS_PEER_PUSH_SRC_IPTLAST = "0x8146000002FF";
        public const String OBIS_PEER_PUSH_SRC_INSTALL = "0x8146000003FF";
        public const String OBIS_PEER_PUSH_SRC_VISLIST = "0x8146000004FF";
        public const String OBIS_PEER_PUSH_SRC_ACTLIST = "0x8146000005FF";
        public const String OBIS_PEER_PUSH_SRC_DILIST = "0x8146000007FF";

        #endregion

        // neue PLC-Einträge v4.0.5
        public const String OBIS_PLC_Connects_Remaining = "0x81040E060AFF";
        /// <summary>
        /// Like OBIS_PLC_Connects_Remaining above it, this value uses the 0x81040E06 prefix of the
        /// PLC parameters. The two take fifth bytes 0A and 0B.
        /// </summary>
        public const String OBIS_PLC_Sync_End_Time = "0x81040E060BFF";


        //Datenpunkte für die Geräteparameter in Sichbare Sensoren
        public const String OBIS_DEVICE_EXTINFO_ROOT = "0x81811206FFFF";
        /// <summary>
        /// The extended info list root and its element value share the first five bytes,
        /// 0x8181120600, and differ only in the last byte, FF against 00. The group root puts FF in
        /// the fifth byte instead.
        /// </summary>
        public const String OBIS_DEVICE_EXTINFO_LIST_ROOT = "0x8181120600FF";
        public const String OBIS_DEVICE_EXTINFO_LIST_EL = "0x818112060000";
        /// <summary>
        /// The sync and push counters, bitrates, states and creation timestamp share the prefix
        /// 0x81811207. Their fifth byte counts up from 01 to 0D in declaration order.
        /// </summary>
        public const String OBIS_NUM_SYNC_JOBS = "0x8181120701FF";
        public const String OBIS_LAST_SYNC = "0x8181120702FF";
        public const String OBIS_LAST_HASH = "0x8181120703FF";
        public const String OBIS_NUM_SYNC_SUCCESSES = "0x8181120704FF";
        public const String OBIS_NUM_SYNC_FAILS = "0x8181120705FF";
        public const String OBIS_NUM_PUSH_JOBS = "0x8181120706FF";
        public const String OBIS_NUM_PUSH_SUCCESSES = "0x8181120707FF";
        public const String OBIS_NUM_PUSH_FAILS = "0x8181120708FF";
        public const String OBIS_MAX_BITRATE = "0x8181120709FF";
        public const String OBIS_MIN_BITRATE = "0x818112070AFF";
        public const String OBIS_STATE_OVERLOAD = "0x818112070BFF";
        public const String OBIS_STATE_REMOVE_FORCED = "0x818112070CFF";
        public const String OBIS_TIMESTAMP_CREATED = "0x818112070DFF";

        /// <summary>
        /// This is only eight hex digits, four bytes. The same string appears as
        /// OBIS_SichtbareSensoren_Betriebssekunden, OBIS_AktiveSensoren_Betriebssekunden and
        /// OBIS_Datenspiegel_BSK.
        /// </summary>
        public const String OBIS_Betriebssekundenzaehler = "0x600800FF";

        /// <summary>
        /// The push security root and its _NN value share 0x818F810151, and _NN is the root without
        /// the trailing FF. The target name and key entries switch the fifth byte to 52 and end in
        /// 01 and 02.
        /// </summary>
        public const String OBIS_PushSecurity_Root = "0x818F810151FF";
        public const String OBIS_PushSecurity_List_NN = "0x818F810151";
        public const String OBIS_PushSecurity_PushTargetName = "0x818F81015201";
        public const String OBIS_PushSecurity_AESKey = "0x818F81015202";

        /// <summary>
        /// The summer/winter values share the five-byte prefix 0x810000090B, which _NN holds on its
        /// own. The root ends in 10 and the entries end in 03 to 07, so _NN plus "05" gives
        /// OBIS_DayOfMonthForTimeChange_SummerWinter.
        /// </summary>
        public const String OBIS_SummerWinter_Root = "0x810000090B10";
        public const String OBIS_SummerWinter_List_NN = "0x810000090B";
        public const String OBIS_OffsetOfCurrentTime_SummerWinter = "0x810000090B03";
        public const String OBIS_MonthOfTimeChange_SummerWinter = "0x810000090B04";
        public const String OBIS_DayOfMonthForTimeChange_SummerWinter = "0x810000090B05";
        public const String OBIS_DayOfWeekForTimeChange_SummerWinter = "0x810000090B06";
        public const String OBIS_MinuteOfDayForTimeChange_SummerWinter = "0x810000090B07";

        /// <summary>
        /// SweepMirror uses the prefix 0x81811106 with fifth byte FE. The activate, deactivate and
        /// delete sensor roots below use the same prefix with FB, FC and FD.
        /// </summary>
        public const String OBIS_SweepMirror = "0x81811106FEFF";

        // SQI-Schnittstelle
        public const String OBIS_BJ_SQI_Root = "0x8181C79000FF";
        /// <summary>
        /// The SQI values share 0x8181C790, with fifth byte 00 for the root and 01 to 03 for the
        /// entries.
        /// </summary>
        public const String OBIS_BJ_SQI_Schnittstelle_aktiv = "0x8181C79001FF";
        public const String OBIS_BJ_SQI_Port = "0x8181C79002FF";
        public const String OBIS_BJ_SQI_Dauer_Verbindungsaufbau = "0x8181C79003FF";

        // BSQI-Schnittstelle
        public const String OBIS_BJ_BSQI_Root = "0x8181C79200FF";
        /// <summary>
        /// The BSQI values keep the prefix 0x8181C792 and use fifth bytes 00 to 0E. KNXID takes 0E
        /// even though it is declared before the display entries.
        /// </summary>
        public const String OBIS_BJ_BSQI_Schnittstelle_aktiv = "0x8181C79201FF";
        public const String OBIS_BJ_BSQI_Username = "0x8181C79202FF";
        public const String OBIS_BJ_BSQI_Password = "0x8181C79203FF";
        public const String OBIS_BJ_BSQI_KNXID = "0x8181C7920EFF";
        public const String OBIS_BJ_BSQI_Display_List = "0x8181C79204FF";
        /// <summary>
        /// Each _NN constant in this group is its list value without the trailing FF, for example
        /// 0x8181C79204 from 0x8181C79204FF. Appending an instance byte such as 03 gives
        /// 0x8181C7920403, which has the full twelve digits.
        /// </summary>
        public const String OBIS_BJ_BSQI_Display_List_NN = "0x8181C79204"; // Keine vollständige PFAD! Nur Geeignet um Instanzen zu verwalten!
        public const String OBIS_BJ_BSQI_Display_ID = "0x8181C79205FF";
        public const String OBIS_BJ_BSQI_Display_Active = "0x8181C79206FF";
        public const String OBIS_BJ_BSQI_Display_AssignedMeter_List = "0x8181C79207FF";
        /// <summary>
        /// The assigned meter list and its _NN prefix follow the same pairing with fifth byte 07.
        /// The meter info list and its _NN below use 08.
        /// </summary>
        public const String OBIS_BJ_BSQI_Display_AssignedMeter_List_NN = "0x8181C79207"; // Keine vollständige PFAD! Nur Geeignet um Instanzen zu verwalten!
        public const String OBIS_BJ_BSQI_MeterInfo_List = "0x8181C79208FF";
        public const String OBIS_BJ_BSQI_MeterInfo_List_NN = "0x8181C79208"; // Keine vollständige PFAD! Nur Geeignet um Instanzen zu verwalten!
        /// <summary>
        /// The meter info fields take fifth bytes 09, 0A and 0B.
        /// </summary>
        public const String OBIS_BJ_BSQI_MeterInfo_Type = "0x8181C79209FF";
        public const String OBIS_BJ_BSQI_MeterInfo_ServerID = "0x8181C7920AFF";
        public const String OBIS_BJ_BSQI_MeterInfo_Description = "0x8181C7920BFF";
        public const String OBIS_BJ_BSQI_MappedCollector = "0x8181C7920CFF";
        /// <summary>
        /// MappedCollector and MappedMeasureValue follow the same list and _NN pairing, with fifth
        /// bytes 0C and 0D.
        /// </summary>
        public const String OBIS_BJ_BSQI_MappedCollector_NN = "0x8181C7920C"; // Keine vollständige PFAD! Nur Geeignet um Instanzen zu verwalten!
        public const String OBIS_BJ_BSQI_MappedMeasureValue = "0x8181C7920DFF";
        public const String OBIS_BJ_BSQI_MappedMeasureValue_NN = "0x8181C7920D"; // Keine vollständige PFAD! Nur Geeignet um Instanzen zu verwalten!


        /// <summary>
        /// The WAN interface list and its _NN prefix follow the same pairing with fifth byte 00.
        /// Name and status take 01 and 02.
        /// </summary>
        public const String OBIS_WAN_Interface_List = "0x8181C79400FF";
        public const String OBIS_WAN_Interface_List_NN = "0x8181C79400"; // Keine vollständige PFAD! Nur Geeignet um Instanzen zu verwalten!
        public const String OBIS_WAN_Interface_Name = "0x8181C79401FF";
        public const String OBIS_WAN_Interface_Status = "0x8181C79402FF";

        /// <summary>
        /// The WAN supervisor root and _NN share 0x818F810170. The reaction time and action entries
        /// use fifth byte 71 with last bytes 01 and 02.
        /// </summary>
        public const String OBIS_WAN_Supervisor_Root = "0x818F810170FF";
        public const String OBIS_WAN_Supervisor_List_NN = "0x818F810170";
        public const String OBIS_WAN_Supervisor_ReactionTime = "0x818F81017101";
        public const String OBIS_WAN_Supervisor_Action = "0x818F81017102";

        /// <summary>
        /// The interface name values have no common prefix. LANDSL's prefix, 0x81481707, is shared
        /// by the GPRS DNS entries. OBIS_InterfaceName_GPRS equals OBIS_GPRS_ProviderParam_Root.
        /// </summary>
        public const String OBIS_InterfaceName_LANDSL = "0x8148170700FF";
        public const String OBIS_InterfaceName_GSM = "0x8104020700FF";
        public const String OBIS_InterfaceName_GPRS = "0x81040D0700FF";
        public const String OBIS_InterfaceName_USERINTERFACE = "0x8102000700FF";
        public const String OBIS_InterfaceName_IPTINTERFACE = "0x81490D0700FF";
        public const String OBIS_InterfaceName_EDLMETERINTERFACE = "0x81050D0700FF";
        public const String OBIS_InterfaceName_WIRELESSMBUS = "0x8106190700FF";
        public const String OBIS_InterfaceName_PLC = "0x8104180700FF";
        /// <summary>
        /// Holds the same string as OBIS_InterfaceName_EDLMETERINTERFACE, so the two names cannot
        /// be told apart by value.
        /// </summary>
        public const String OBIS_InterfaceName_EXTENSION = "0x81050D0700FF";

        /// <summary>
        /// Root and Root_Head differ only in the trailing FF, so Root_Head plus a byte such as 02
        /// gives 0x8181C78A0102. The interval, delay, source and signed-values entries use fifth
        /// bytes 02 to 05.
        /// </summary>
        public const String OBIS_PushVorgaenge_Root = "0x8181C78A01FF";
        public const String OBIS_PushVorgaenge_Root_Head = "0x8181C78A01";
        public const String OBIS_PushVorgaenge_Intervall = "0x8181C78A02FF";
        public const String OBIS_PushVorgaenge_Delay = "0x8181C78A03FF";
        public const String OBIS_PushVorgaenge_Quelle = "0x8181C78A04FF";
        /// <summary>
        /// Ziel and Dienst take values outside the 0x8181C78A prefix used by the other push
        /// operation entries.
        /// </summary>
        public const String OBIS_PushVorgaenge_Ziel = "0x8147170700FF";
        public const String OBIS_PushVorgaenge_Dienst = "0x8149000010FF";
        public const String OBIS_PushVorgaenge_SignedValues = "0x8181C78A05FF";

        /// <summary>
        /// The push source values use fifth bytes 81 to 83 under 0x8181C78A.
        /// OBIS_PushQuelle_PushQuelle equals OBIS_Datensammler_Obis_Id.
        /// </summary>
        public const String OBIS_PushQuelle_ServerID = "0x8181C78A81FF";
        public const String OBIS_PushQuelle_MessGroesse = "0x8181C78A82FF";
        /// <summary>
        /// MessGroesse_Head is OBIS_PushQuelle_MessGroesse without the trailing FF.
        /// </summary>
        public const String OBIS_PushQuelle_MessGroesse_Head = "0x8181C78A82";
        public const String OBIS_PushQuelle_PushQuelle = "0x8181C78A83FF";

        /// <summary>
        /// The PLC distribution values share 0x8181000300 and differ in the last byte, 02 to 04,
        /// rather than in the fifth byte.
        /// </summary>
        public const String OBIS_FW_PLC_DIST_Name = "0x818100030002";
        public const String OBIS_FW_PLC_DIST_CountOfPackets = "0x818100030003";
        public const String OBIS_FW_NoOfLastPacket = "0x818100030004";
        /// <summary>
        /// FW_Name and FW_Active reuse the device identification prefix 0x8181C782, with fifth
        /// bytes 08 and 0E.
        /// </summary>
        public const String OBIS_FW_Name = "0x8181C78208FF";
        public const String OBIS_FW_Version = "0x818100020000";
        public const String OBIS_FW_Active = "0x8181C7820EFF";

        /// <summary>
        /// The provider root and its Head differ only in the trailing FF. The root equals
        /// OBIS_InterfaceName_GPRS. The PPP entries share 0x8104613C with fifth bytes 01 to 03, and
        /// the DNS entries share 0x81481707 with 04 to 06.
        /// </summary>
        public const String OBIS_GPRS_ProviderParam_Root = "0x81040D0700FF";
        public const String OBIS_GPRS_ProviderParam_Root_Head = "0x81040D0700";
        public const String OBIS_GPRS_ProviderParam_PPP_Username = "0x8104613C01FF";
        public const String OBIS_GPRS_ProviderParam_PPP_Password = "0x8104613C02FF";
        public const String OBIS_GPRS_ProviderParam_APN = "0x8104613C03FF";
        public const String OBIS_GPRS_ProviderParam_DNS1 = "0x8148170704FF";
        public const String OBIS_GPRS_ProviderParam_DNS2 = "0x8148170705FF";
        public const String OBIS_GPRS_ProviderParam_DNS3 = "0x8148170706FF";

        /// <summary>
        /// The allowed providers root and its Head follow the same pairing. Head plus "00" equals
        /// OBIS_Log_ProviderId.
        /// </summary>
        public const String OBIS_GPRS_allowedProviders_Root = "0x81040D0600FF";
        public const String OBIS_GPRS_allowedProviders_Root_Head = "0x81040D0600";

        /// <summary>
        /// Same string as OBIS_SichtbareSensoren_ParentServerID and
        /// OBIS_AktiveSensoren_ParentServerID.
        /// </summary>
        public const String OBIS_ParentServerID = "0x8181C78214FF";

        /// <summary>
        /// The sensor list is split into Root_Head, which has eight hex digits, and Root_Tail.
        /// Concatenating Head, a one-byte index and Tail builds a full value: "0x81811006" + "01" +
        /// "FF" gives "0x8181100601FF", and index FF reproduces OBIS_SichtbareSensoren_Root.
        /// </summary>
        public const String OBIS_SichtbareSensoren_Root = "0x81811006FFFF";
        public const String OBIS_SichtbareSensoren_Root_Head = "0x81811006";
        public const String OBIS_SichtbareSensoren_Root_Tail = "FF";
        public const String OBIS_SichtbareSensoren_ServerID = "0x8181C78204FF";
        public const String OBIS_SichtbareSensoren_Geraeteklasse = "0x8181C78202FF";
        /// <summary>
        /// The same string is used for the active sensor and data mirror UTC constants and for
        /// OBIS_Log_NTP_acc.
        /// </summary>
        public const String OBIS_SichtbareSensoren_UTC = "0x10000090B00";
        public const String OBIS_SichtbareSensoren_Betriebssekunden = "0x600800FF";
        public const String OBIS_SichtbareSensoren_ParentServerID = "0x8181C78214FF";

        /// <summary>
        /// Uses the same Head and Tail scheme as the visible sensors, with head 0x81811106.
        /// "0x81811106" + "FF" + "FF" gives OBIS_AktiveSensoren_Root.
        /// </summary>
        public const String OBIS_AktiveSensoren_Root = "0x81811106FFFF";
        public const String OBIS_OBIS_AktiveSensoren_Root_Head = "0x81811106";
        public const String OBIS_OBIS_AktiveSensoren_Root_Tail = "FF";
        public const String OBIS_AktiveSensoren_ServerID = "0x8181C78204FF";
        public const String OBIS_AktiveSensoren_Geraeteklasse = "0x8181C78202FF";
        public const String OBIS_AktiveSensoren_UTC = "0x10000090B00";
        public const String OBIS_AktiveSensoren_Betriebssekunden = "0x600800FF";
        public const String OBIS_AktiveSensoren_ParentServerID = "0x8181C78214FF";

        /// <summary>
        /// Activate, deactivate and delete each pair a Root with a Root_Head that lacks the
        /// trailing FF. Each group's ServerID reuses the shared device identification value.
        /// </summary>
        public const String OBIS_ActivateSensor_Root = "0x81811106FBFF";
        public const String OBIS_ActivateSensor_Root_Head = "0x81811106FB";
        public const String OBIS_ActivateSensor_ServerID = "0x8181C78204FF";

        public const String OBIS_DeactivateSensor_Root = "0x81811106FCFF";
        public const String OBIS_DeactivateSensor_Root_Head = "0x81811106FC";
        public const String OBIS_DeactivateSensor_ServerID = "0x8181C78204FF";

        public const String OBIS_DeleteSensor_Root = "0x81811106FDFF";
        public const String OBIS_DeleteSensor_Root_Head = "0x81811106FD";
        public const String OBIS_DeleteSensor_ServerID = "0x8181C78204FF";

        /// <summary>
        /// All EDL meter settings except SchaltprgNummer share the prefix 0x8181C78C. Their fifth
        /// bytes are 01 to 04 and 08 to 0D.
        /// </summary>
        public const String OBIS_EDLMeter_SchaltprgNummer = "0x100000202FF";
        public const String OBIS_EDLMeter_InfoInterface = "0x8181C78C01FF";
        public const String OBIS_EDLMeter_BetriebsartIsEDL40 = "0x8181C78C02FF";
        public const String OBIS_EDLMeter_LoeschenHistWerte = "0x8181C78C03FF";
        public const String OBIS_EDLMeter_AusgabeHistWerte = "0x8181C78C04FF";
        public const String OBIS_EDLMeter_AusgabeHerstDatenMSB = "0x8181C78C08FF";
        public const String OBIS_EDLMeter_AusführungLoeschenPerTaste = "0x8181C78C09FF";
        public const String OBIS_EDLMeter_PinDisplaySchutz = "0x8181C78C0AFF";
        public const String OBIS_EDLMeter_PinSetzen = "0x8181C78C0BFF";
        public const String OBIS_EDLMeter_EreigniszaehlerManipuVersuche = "0x8181C78C0CFF";
        public const String OBIS_EDLMeter_AktivierenPinSchutzBeiZeit = "0x8181C78C0DFF";

        /// <summary>
        /// OBIS_NTP_Server_Head is OBIS_NTP_Server_Root without FF, and Server1 to Server4 are that
        /// head plus 01 to 04. Server_Head + "03" equals OBIS_NTP_Server3.
        /// </summary>
        public const String OBIS_NTP_Root = "0x8181C78801FF";
        public const String OBIS_NTP_Server_Root = "0x8181C78802FF";
        public const String OBIS_NTP_Server_Head = "0x8181C78802";
        public const String OBIS_NTP_Server1 = "0x8181C7880201";
        public const String OBIS_NTP_Server2 = "0x8181C7880202";
        public const String OBIS_NTP_Server3 = "0x8181C7880203";
        public const String OBIS_NTP_Server4 = "0x8181C7880204";

        /// <summary>
        /// The rights roles share 0x81818160 with fifth bytes 01 to 08 and a trailing FF, while the
        /// root puts FF in the fifth byte.
        /// </summary>
        public const String OBIS_Rigths_Root = "0x81818160FFFF";
        public const String OBIS_Rigths_Gast = "0x8181816001FF";
        public const String OBIS_Rights_Endanwender = "0x8181816002FF";
        public const String OBIS_Rights_MucBetreiber = "0x8181816003FF";
        public const String OBIS_Rights_MessStBetreiber = "0x8181816004FF";
        public const String OBIS_Rights_MessDienstleister = "0x8181816005FF";
        public const String OBIS_Rights_Lieferanten = "0x8181816006FF";
        public const String OBIS_Rights_reserverd = "0x8181816007FF";
        public const String OBIS_Rights_Hersteller = "0x8181816008FF";

        /// <summary>
        /// User, Password and PublicKey differ in the fourth byte, 61 to 63, and end in FFFF.
        /// </summary>
        public const String OBIS_Rights_User = "0x81818161FFFF";
        public const String OBIS_Rights_Password = "0x81818162FFFF";
        public const String OBIS_Rights_PublicKey = "0x81818163FFFF";
        /// <summary>
        /// Berechtigung_Head has only four bytes, so two more are needed. Adding "03" and "FF"
        /// gives OBIS_Rights_MucBetreiber.
        /// </summary>
        public const String OBIS_Rights_Berechtigung_Head = "0x81818160";
        /// <summary>
        /// SId_Group_Head has five bytes and needs a final byte to be complete.
        /// </summary>
        public const String OBIS_Rights_SId_Group_Head = "0x8181816401";

        // Datenspiegel
        public const String OBIS_Datenspiegel_Root = "0x8181C78600FF";
        /// <summary>
        /// ServerID, GeraeteKlasse and Hersteller reuse the device identification values. PublicKey
        /// uses the same prefix with fifth byte 05.
        /// </summary>
        public const String OBIS_Datenspiegel_ServerID = "0x8181C78204FF";
        public const String OBIS_Datenspiegel_GeraeteKlasse = "0x8181C78202FF";
        public const String OBIS_Datenspiegel_Hersteller = "0x8181C78203FF";
        public const String OBIS_Datenspiegel_LastStatus = "0x810060050000";
        /// <summary>
        /// Bitmask, averageTime and AES_Key take fifth bytes 01 to 03 under 0x8181C786, whose root
        /// uses 00.
        /// </summary>
        public const String OBIS_Datenspiegel_Bitmask = "0x8181C78601FF";
        public const String OBIS_Datenspiegel_averageTime = "0x8181C78602FF";
        /// <summary>
        /// UTC and BSK reuse the strings shared with the sensor groups.
        /// </summary>
        public const String OBIS_Datenspiegel_UTC = "0x10000090B00";
        public const String OBIS_Datenspiegel_CurrentSensorTime = "0x810000090B00";
        public const String OBIS_Datenspiegel_LastSigningTime = "0x990000000021";
        public const String OBIS_Datenspiegel_BSK = "0x600800FF";
        public const String OBIS_Datenspiegel_PublicKey = "0x8181C78205FF";
        public const String OBIS_Datenspiegel_AES_Key = "0x8181C78603FF";
        public const String OBIS_Datenspiegel_UserName = "0x8181613C01FF";
        public const String OBIS_Datenspiegel_Password = "0x8181613C02FF";

        // Datensammler
        public const String OBIS_Datensammler_Root = "0x8181C78620FF";
        /// <summary>
        /// Root_Head is the collector root without FF. The active and PeriodCount entries continue
        /// the same prefix with fifth bytes 21 and 22.
        /// </summary>
        public const String OBIS_Datensammler_Root_Head = "0x8181C78620";
        public const String OBIS_Datensammler_active = "0x8181C78621FF";
        public const String OBIS_Datensammler_PeriodCount = "0x8181C78622FF";
        public const String OBIS_Datensammler_Periods = "0x8181C78781FF";
        /// <summary>
        /// Same string as OBIS_PushQuelle_PushQuelle.
        /// </summary>
        public const String OBIS_Datensammler_Obis_Id = "0x8181C78A83FF";
        public const String OBIS_Datensammler_Obis_List = "0x8181C78A23FF";
        /// <summary>
        /// Obis_List_Head is Obis_List without the trailing FF.
        /// </summary>
        public const String OBIS_Datensammler_Obis_List_Head = "0x8181C78A23";

        // Firmware_Management
        public const String OBIS_FW_Root = "0x8181C7838207";
        /// <summary>
        /// The firmware management values share 0x8181C783 and end in last bytes 07, 0E, 01, 03 and
        /// 04, not FF.
        /// </summary>
        public const String OBIS_FW_PLC_Dist_Roots = "0x8181C783820E";
        public const String OBIS_FW_ToActivate = "0x8181C7838301";
        public const String OBIS_FW_ActionToDo = "0x8181C7838303";
        public const String OBIS_FW_ActionToDoAt = "0x8181C7838304";

        // DeviceFirmwareList
        public const String OBIS_DeviceFirmwareListReadout_Root = "0x818F810153FF"; // Start
        /// <summary>
        /// Complete is the start root's prefix 0x818F810153 with 01 in place of FF. Start and stop
        /// differ in the fifth byte, 53 against 55.
        /// </summary>
        public const String OBIS_DeviceFirmwareListReadout_Complete = "0x818F81015301"; // Restart
        public const String OBIS_DeviceFirmwareListReadoutStop_Root = "0x818F810155FF"; // Stop
        public const String OBIS_DeviceFirmwareList_Root = "0x818F810154FF";
        public const String OBIS_DeviceFirmwareList_Status = "0x818F81015401";
        /// <summary>
        /// Both FWVersion _NN constants hold the same nine hex digits, half a byte short of five
        /// bytes. The trailing comment lists the single digits that complete the fifth byte, and a
        /// last byte must still be appended to reach twelve digits.
        /// </summary>
        public const String OBIS_DeviceFirmwareList_FWVersion_NN = "0x818F81016"; // 5,6,7,8,9,A,B
        public const String OBIS_DeviceFirmwareList_FWVersion_LE_NN = "0x818F81016"; // 5,6,7,8,9,A,B
        public const String OBIS_DeviceFirmwareList_ServerId = "0x8181C78204FF";
        /// <summary>
        /// The firmware list fields use the prefix 0x818F810154 with last bytes 01 to 07, starting
        /// with Status at 01.
        /// </summary>
        public const String OBIS_DeviceFirmwareList_FWName_Current = "0x818F81015402";
        public const String OBIS_DeviceFirmwareList_FWName_Production = "0x818F81015403";
        public const String OBIS_DeviceFirmwareList_FWName_Last = "0x818F81015404";
        public const String OBIS_DeviceFirmwareList_FWName_NextToLast = "0x818F81015405";
        public const String OBIS_DeviceFirmwareList_KernelName = "0x818F81015406";
        public const String OBIS_DeviceFirmwareList_Timestamp = "0x818F81015407";

        // Messstelle
        public const String OBIS_AllMeterValues = "0x000000000000";
        public const String OBIS_Messstelle_AktuellerDatensatz = "0x990000000003";
        /// <summary>
        /// The measurement point values use 0x8181C786 with fifth bytes 10 to 19. freieRP is
        /// OBIS_Messstelle_Einbauzustand without the trailing FF.
        /// </summary>
        public const String OBIS_Messstelle_Minutenwerte = "0x8181C78610FF";
        public const String OBIS_Messstelle_Viertelstundenwerte = "0x8181C78611FF";
        public const String OBIS_Messstelle_Stundenwerte = "0x8181C78612FF";
        public const String OBIS_Messstelle_Tageswerte = "0x8181C78613FF";
        public const String OBIS_Messstelle_Ereignisspeicher_letzte_2h = "0x8181C78614FF";
        public const String OBIS_Messstelle_Ereignisspeicher_letzte_Woche = "0x8181C78615FF";
        public const String OBIS_Messstelle_EreignisspeicherMonat = "0x8181C78616FF";
        public const String OBIS_Messstelle_EreignisspeicherJahr = "0x8181C78617FF";
        public const String OBIS_Messstelle_freieRP = "0x8181C78618";
        public const String OBIS_Messstelle_Einbauzustand = "0x8181C78618FF";
        public const String OBIS_Messstelle_Tarif = "0x8181C78619FF";

        // Log
        public const String OBIS_Log_PeerAdresse = "0x8181000000FF";
        /// <summary>
        /// CSQ, CID, LAC and ProviderId end in 0000 rather than FF. OBIS_Log_PLC_Sig equals
        /// OBIS_PLC_Childnode_SignalQuality.
        /// </summary>
        public const String OBIS_Log_CSQ = "0x81042B070000";
        public const String OBIS_Log_CID = "0x81041A070000";
        public const String OBIS_Log_LAC = "0x810417070000";
        public const String OBIS_Log_ProviderId = "0x81040D060000";
        public const String OBIS_Log_Event = "0x8181C789E2FF";
        public const String OBIS_Log_NTP_acc = "0x10000090B00";
        public const String OBIS_Log_PLC_Sig = "0x81040E0605FF";
        public const String OBIS_Log_WM_dBm = "0x8106000204FF";
        public const String OBIS_Log_Plaintext = "0x999900000007";

        // Snapshots
        public const String OBIS_GetSnapshot = "0x8181C78121FF";

        // EDL_Interface
        public const String OBIS_EDL_ProtocolMode = "0x81050D070001";
        /// <summary>
        /// The EDL interface settings extend the prefix 0x81050D0700 of
        /// OBIS_InterfaceName_EDLMETERINTERFACE with last bytes 01 and 02.
        /// </summary>
        public const String OBIS_EDL_Baudrate = "0x81050D070002";

        // Regeln
        // Regeln - Regelliste
        public const String OBIS_Regelliste_Regelsaetze_Root = "0x8181C7A001FF";
        /// <summary>
        /// Regelsatz_ID_Head and OBIS_Regelsaetze_Head are both the rule list root without FF, so
        /// they build identical strings.
        /// </summary>
        public const String OBIS_Regelliste_Regelsatz_ID_Head = "0x8181C7A001";

        // Regeln - Regelsaetze
        public const String OBIS_Regelsaetze_Head = "0x8181C7A001";
        /// <summary>
        /// The ServerIds and Saisonprogramme roots use fifth bytes 02 and 03, each with a Head
        /// lacking FF. Saisonprogramme_Head equals OBIS_Saison_Head.
        /// </summary>
        public const String OBIS_Regelsaetze_ServerIds_Root = "0x8181C7A002FF";
        public const String OBIS_Regelsaetze_ServerIds_Head = "0x8181C7A002";
        public const String OBIS_Regelsaetze_Saisonprogramme_Root = "0x8181C7A003FF";
        public const String OBIS_Regelsaetze_Saisonprogramme_Head = "0x8181C7A003";

        // Regeln - Saisonprogramme - Saison
        public const String OBIS_Saison_Head = "0x8181C7A003";
        /// <summary>
        /// The season entries continue the 0x8181C7A0 prefix with fifth bytes 04 to 09.
        /// Tagesprogramm_Head and Tarif_Preis_Head are their list values without FF.
        /// </summary>
        public const String OBIS_Saison_Startzeitpunkt = "0x8181C7A004FF";
        public const String OBIS_Saison_Einzelaktion = "0x8181C7A005FF";
        public const String OBIS_Saison_Liste_Tagesprogramme = "0x8181C7A006FF";
        public const String OBIS_Saison_Tagesprogramm_Head = "0x8181C7A006";
        public const String OBIS_Saison_Liste_Tarife = "0x8181C7A007FF";
        public const String OBIS_Saison_Tarif_Preis_Head = "0x8181C7A007";
        public const String OBIS_Saison_Tarifnummer = "0x8181C7A008FF";
        public const String OBIS_Saison_Preis = "0x8181C7A009FF";

        // Regeln - Saisonprogramme - Saison - Tagesprogramm
        public const String OBIS_Saison_Liste_RegelnAktionen = "0x8181C7A00AFF";
        public const String OBIS_Saison_Liste_RegelnAktionen_Head = "0x8181C7A00A";
        public const String OBIS_Saison_Tag_Definition = "0x8181C7A00BFF";
        public const String OBIS_Saison_Tag_Prio = "0x8181C7A00CFF";
        public const String OBIS_Saison_Tag_Wochentag = "0x8181C7A00DFF";
        public const String OBIS_Saison_Tag_Datum = "0x8181C7A00EFF";
        public const String OBIS_Saison_Tag_Offset_Ref = "0x8181C7A00FFF";
        public const String OBIS_Saison_Tag_Offset = "0x8181C7A010FF";
        public const String OBIS_Saison_Tag_Ref_Def = "0x8181C7A011FF";
        public const String OBIS_Saison_Tag_Ref_Bedeutung = "0x8181C7A01101";
        public const String OBIS_Saison_Tag_Referenzzeitpunkt = "0x8181C7A01102";

        // Regeln - Saisonprogramme - Saison - Tagesprogramm - Regel-/Aktionszuordnungen
        public const String OBIS_Saison_Tag_Regel = "0x8181C7A013FF";
        public const String OBIS_Saison_Tag_Aktionen = "0x8181C7A014FF";
        public const String OBIS_Saison_Tag_Aktionen_Head = "0x8181C7A014"; // nur für interne Verwaltung genutzt!

        // Regeln - Saisonprogramme - Saison - Tagesprogramm - Aktionen
        public const String OBIS_Aktion_Aktionsbeschreibungen = "0x8181C7A015FF";
        public const String OBIS_Aktion_Eigenschaften_Head = "0x8181C7A015";

        public const String OBIS_Aktion_RegisterOnOff = "0x8181C7A016FF";

        public const String OBIS_Aktion_RegisterOnOff_Intern = "0x8181C7A01BFF";

        public const String OBIS_Aktion_RegisterOnOff_Extern = "0x8181C7A01CFF";
        public const String OBIS_Aktion_RegisterOnOff_Extern_Name = "0x8181C7A020FF";
        public const String OBIS_Aktion_RegisterOnOff_Extern_Period = "0x8181C7A021FF";
        public const String OBIS_Aktion_RegisterOnOff_Extern_ServerId = "0x8181C7A022FF";
        public const String OBIS_Aktion_RegisterOnOff_Extern_Tarif = "0x8181C7A023FF";

        public const String OBIS_Aktion_RegisterOnOff_EDL40 = "0x8181C7A01DFF";
        public const String OBIS_Aktion_RegisterOnOff_EDL40_Total = "0x8181C7A024FF";
        public const String OBIS_Aktion_RegisterOnOff_EDL40_Tarif = "0x8181C7A025FF";
        public const String OBIS_Aktion_RegisterOnOff_EDL40_ServerId = "0x8181C7A026FF";

        public const String OBIS_Aktion_RegisterReset = "0x8181C7A017FF";
        public const String OBIS_Aktion_ZustandAusgeben = "0x8181C7A018FF";
        public const String OBIS_Aktion_ImpulsAusgeben = "0x8181C7A019FF";
        public const String OBIS_Aktion_Smldatei = "0x8181C7A01AFF";

        // Regeln - Regeldefinitionen
        public const String OBIS_Rules_RuleDefList = "0x8181C7A035FF";
        public const String OBIS_Rules_RuleDef_Head = "0x8181C7A035";

        public const String OBIS_Rules_RuleDef_Trigger = "0x8181C7A037FF";

        /// <summary>
        /// Konstante für die Anbindung der Messgröße, auf der die statistische Regel arbeitet.
        /// Bezieht sich dabei auf die Regeldefinition (=RuleDef).
        /// </summary>
        public const String OBIS_Rules_RuleDef_StatResult = "0x8181C7A03BFF";

        public const String OBIS_Rules_RuleDef_Operation = "0x8181C7A03CFF";
        /// <summary>
        /// OperandL, Operator and OperandR replace the FF of OBIS_Rules_RuleDef_Operation with 01,
        /// 02 and 03.
        /// </summary>
        public const String OBIS_Rules_RuleDef_OperandL = "0x8181C7A03C01";
        public const String OBIS_Rules_RuleDef_Operator = "0x8181C7A03C02";
        public const String OBIS_Rules_RuleDef_OperandR = "0x8181C7A03C03";
        public const String OBIS_Rules_RuleDef_Reset = "0x8181C7A03DFF";

        public const String OBIS_Rules_RuleDef_Threshold = "0x8181C7A038FF";
        /// <summary>
        /// The threshold fields replace the FF of OBIS_Rules_RuleDef_Threshold with 01 to 05.
        /// </summary>
        public const String OBIS_Rules_RuleDef_Threshold_ServerId = "0x8181C7A03801";
        public const String OBIS_Rules_RuleDef_Threshold_ObjName = "0x8181C7A03802";
        public const String OBIS_Rules_RuleDef_Threshold_UpperThreshold = "0x8181C7A03803";
        public const String OBIS_Rules_RuleDef_Threshold_LowerThreshold = "0x8181C7A03804";
        public const String OBIS_Rules_RuleDef_Threshold_Condition = "0x8181C7A03805";

        public const String OBIS_Rules_RuleDef_SignalInput = "0x8181C7A039FF";
        /// <summary>
        /// The signal input fields replace the FF of OBIS_Rules_RuleDef_SignalInput with 01 to 03.
        /// </summary>
        public const String OBIS_Rules_RuleDef_SignalInput_ServerId = "0x8181C7A03901";
        public const String OBIS_Rules_RuleDef_SignalInput_ObjName = "0x8181C7A03902";
        public const String OBIS_Rules_RuleDef_SignalInput_FlankStateOfArt = "0x8181C7A03903";



        public const String OBIS_IF_1107_Meter_Root = "0x8181C79300FF"; // 8181C79300FF = Liste
        public const String OBIS_IF_1107_MeterNode = "0x8181C79309FF"; // 8181C79309FF = Element 
        /// <summary>
        /// Head is OBIS_IF_1107_MeterNode without FF. The meter id, baud and address entries use
        /// fifth bytes 0A to 0C under 0x8181C793.
        /// </summary>
        public const String OBIS_IF_1107_MeterNode_Head = "0x8181C79309"; 
        public const String OBIS_IF_1107_MeterId = "0x8181C7930AFF";
        public const String OBIS_IF_1107_Meter_Baud = "0x8181C7930BFF";
        public const String OBIS_IF_1107_Meter_Address = "0x8181C7930CFF";
    }
}
