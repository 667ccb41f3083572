namespace MUCcontrol
{
    public static partial class PathList
    {
        /// <summary>
        /// Fills Path, the friendly names the requests, search lists, pages and control states look
        /// up, where the program gives their place: the OBIS number from the constants of PathList
        /// (by name, or by the number a page or request builder uses for the same value), the parent
        /// (path1, outward path2...) from the list or root the builders and AccessRightTrees put the
        /// value under, and the value type from how the writers form the value ("data" octet string,
        /// "uint", "int", "bool", "record" for SmlTime and period entries). A list or root gets no
        /// type; a value no writer forms gets none either. Where the program shows no OBIS number,
        /// the number is the one public SML libraries' OBIS tables give that parameter (interface
        /// settings, IPT ports and logins, NTP switch and port, logbook, restart); names no such
        /// table gives (GSM settings, WAN parameters, BJ XQI ...) are not in the table.
        /// </summary>
        public static void InitPathList()
        {
            // device identification and its firmware list (entries 8181C78207NN, as SMLInteropt
            // reads them: name, version, active flag)
            AddPath("GeraeteIdentifikation_Root", "", OBIS_DeviceIdentification_Root, "");
            AddPath("GeraeteIdentifikation_GeraeteKlasse", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_Class, "data");
            AddPath("GeraeteIdentifikation_Hersteller", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_Manufacturer, "data");
            AddPath("GeraeteIdentifikation_EDLMeterHersteller", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_Manufacturer, "data");
            AddPath("GeraeteIdentifikation_ServerID", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_ServerId, "data");
            AddPath("GeraeteIdentifikation_PublicKey", OBIS_DeviceIdentification_Root, OBIS_Datenspiegel_PublicKey, "");
            AddPath("GeraeteIdentifikation_FwListe", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_FirmwareList, "");
            AddPath("GeraeteIdentifikation_FwListe_Name", OBIS_DeviceIdentification_FirmwareList, OBIS_FW_Name, "", OBIS_DeviceIdentification_Root);
            AddPath("GeraeteIdentifikation_FwListe_Version", OBIS_DeviceIdentification_FirmwareList, OBIS_FW_Version, "", OBIS_DeviceIdentification_Root);
            for (int i = 1; i <= 4; i++)
            {
                string entry = "0x8181C78207" + i.ToString("X2");
                AddPath("GeraeteIdentifikation_FwListe_Info_FW_" + i.ToString("D2"), OBIS_DeviceIdentification_FirmwareList, entry, "", OBIS_DeviceIdentification_Root);
                AddPath("GeraeteIdentifikation_FwListe_Info_aktiv_" + i.ToString("D2"), entry, OBIS_FW_Active, "", OBIS_DeviceIdentification_FirmwareList, OBIS_DeviceIdentification_Root);
            }
            AddPath("DeviceFirmwareListReadout_Root", "", OBIS_DeviceFirmwareListReadout_Root, "");
            AddPath("DeviceFirmwareListReadout_Complete", OBIS_DeviceFirmwareListReadout_Root, OBIS_DeviceFirmwareListReadout_Complete, "bool");
            AddPath("DeviceFirmwareListReadoutStop_Root", "", OBIS_DeviceFirmwareListReadoutStop_Root, "data"); // a command without value, as the PLC commands
            AddPath("DeviceFirmwareList_Root", "", OBIS_DeviceFirmwareList_Root, "");
            AddPath("DeviceFirmwareList_Status", OBIS_DeviceFirmwareList_Root, OBIS_DeviceFirmwareList_Status, "");

            // meters and devices: visible, active, activate/deactivate/delete, extended info
            AddPath("SichtbareSensoren_Root", "", OBIS_SichtbareSensoren_Root, "");
            AddPath("AktiveSensoren_Root", "", OBIS_AktiveSensoren_Root, "");
            AddPath("ActivateSensor_Root", "", OBIS_ActivateSensor_Root, "");
            AddPath("DeactivateSensor_Root", "", OBIS_DeactivateSensor_Root, "");
            AddPath("DeleteSensor_Root", "", OBIS_DeleteSensor_Root, "");
            AddPath("Dev_ExtInfo_Root", "", OBIS_DEVICE_EXTINFO_ROOT, "");

            // time and operation: the UTC time is written as an SmlTime (Build_WriteSetTime_Request),
            // the operation seconds are read as a record (Build_DevicesEachOneRead_Request); the
            // status word is the one status code the program names
            AddPath("MUC_UTC_Time", "", OBIS_SichtbareSensoren_UTC, "record");
            AddPath("MUC_Time_Offset", "", "0x810000090B01", "int"); // the time zone's offset in minutes
            AddPath("MUC_Betriebssekundenzaehler", "", OBIS_Betriebssekundenzaehler, "record");
            AddPath("MUC_Statuswort", "", OBIS_Datenspiegel_LastStatus, "uint");
            // summer/winter list: offset -120..180 min, month, day, weekday, minute (SummerWinter)
            AddPath("SummerWinter_Root", "", OBIS_SummerWinter_Root, "");
            AddPath("OffsetOfCurrentTime_SummerWinter", OBIS_SummerWinter_Root, OBIS_OffsetOfCurrentTime_SummerWinter, "int");
            AddPath("MonthOfTimeChange_SummerWinter", OBIS_SummerWinter_Root, OBIS_MonthOfTimeChange_SummerWinter, "uint");
            AddPath("DayOfMonthForTimeChange_SummerWinter", OBIS_SummerWinter_Root, OBIS_DayOfMonthForTimeChange_SummerWinter, "uint");
            AddPath("DayOfWeekForTimeChange_SummerWinter", OBIS_SummerWinter_Root, OBIS_DayOfWeekForTimeChange_SummerWinter, "uint");
            AddPath("MinuteOfDayForTimeChange_SummerWinter", OBIS_SummerWinter_Root, OBIS_MinuteOfDayForTimeChange_SummerWinter, "uint");
            // NTP: the server list 8181C78802NN under the NTP root
            AddPath("NTP_Root", "", OBIS_NTP_Root, "");
            AddPath("NTP_ServerIP_root", OBIS_NTP_Root, OBIS_NTP_Server_Root, "");
            AddPath("NTP_Server1", OBIS_NTP_Server_Root, OBIS_NTP_Server1, "data", OBIS_NTP_Root);
            AddPath("NTP_Server2", OBIS_NTP_Server_Root, OBIS_NTP_Server2, "data", OBIS_NTP_Root);
            AddPath("NTP_Server3", OBIS_NTP_Server_Root, OBIS_NTP_Server3, "data", OBIS_NTP_Root);
            AddPath("NTP_Server4", OBIS_NTP_Server_Root, OBIS_NTP_Server4, "data", OBIS_NTP_Root);
            // its port and switch
            AddPath("NTP_ServerPort", OBIS_NTP_Root, "0x8181C78803FF", "uint");
            AddPath("NTP_Enable", OBIS_NTP_Root, "0x8181C78806FF", "bool");
            // snapshot: created by writing 0, read as a profile; sweep of the data mirror
            AddPath("ServiceSnapshot", "", OBIS_GetSnapshot, "uint");
            AddPath("SweepMirror", "", OBIS_SweepMirror, "uint");
            // operation logbook: the profile whose entries carry the event 8181C789E2FF, erased by
            // writing to it (UC_Log_erase), and its recording period; the restart command
            AddPath("MUC_Betriebslogbuch_Root", "", "0x8181C789E1FF", "bool");
            AddPath("MUC_Betriebslogbuch_Periode", "", "0x818127320701", "uint");
            AddPath("Kommando_Reset_Root", "", "0x8181C7838201", "bool");

            // interface roots (the interface names UC_WAN_IF compares: 8148170700FF LAN/DSL,
            // 8104020700FF GSM, 81040D0700FF GPRS)
            AddPath("GSM_Root", "", OBIS_InterfaceName_GSM, "");
            AddPath("LAN_DSL_Root", "", OBIS_InterfaceName_LANDSL, "");
            AddPath("User_IF_Root", "", OBIS_InterfaceName_USERINTERFACE, "");
            AddPath("IPT_Param_Root", "", OBIS_InterfaceName_IPTINTERFACE, "");
            AddPath("IF_EDL_Root", "", OBIS_InterfaceName_EDLMETERINTERFACE, "");
            AddPath("WMBUS_Param_Root", "", OBIS_InterfaceName_WIRELESSMBUS, "");
            AddPath("PLC_Root", "", OBIS_WANPLC_ROOT, "");
            // WAN interface list (UC_WAN_IF: entries 8181C79400NN, name, enabled) and supervisor
            AddPath("List_IF_Root", "", OBIS_WAN_Interface_List, "");
            AddPath("WAN_Supervisor_Root", "", OBIS_WAN_Supervisor_Root, "");
            // DNS servers 8148170704FF..06FF belong to the LAN/DSL family 81481707
            AddPath("LAN_DSL_DNS1", OBIS_InterfaceName_LANDSL, OBIS_GPRS_ProviderParam_DNS1, "data");
            AddPath("LAN_DSL_DNS2", OBIS_InterfaceName_LANDSL, OBIS_GPRS_ProviderParam_DNS2, "data");
            AddPath("LAN_DSL_DNS3", OBIS_InterfaceName_LANDSL, OBIS_GPRS_ProviderParam_DNS3, "data");
            // LAN/DSL: host name, address, mask and gateway 814817070000/0100/0200, DHCP and PPPoE
            // switches, ping answer, PPPoE login, password (of firmware from 1.301 on) and mode;
            // the values in use below 81480D0600FF
            AddPath("LAN_DSL_RechnerName", OBIS_InterfaceName_LANDSL, "0x814800000000", "data");
            AddPath("LAN_DSL_OwnIP", OBIS_InterfaceName_LANDSL, "0x814817070000", "data");
            AddPath("LAN_DSL_SubMask", OBIS_InterfaceName_LANDSL, "0x814817070100", "data");
            AddPath("LAN_DSL_GatewayIP", OBIS_InterfaceName_LANDSL, "0x814817070200", "data");
            AddPath("LAN_DSL_DHCP_Enabled", OBIS_InterfaceName_LANDSL, "0x814800320201", "bool");
            AddPath("LAN_DSL_PPPoE_Enabled", OBIS_InterfaceName_LANDSL, "0x814800320101", "bool");
            AddPath("LAN_DSL_ICMP_Response", OBIS_InterfaceName_LANDSL, "0x814831320701", "bool");
            AddPath("LAN_DSL_PPPoE_Username", OBIS_InterfaceName_LANDSL, "0x8104623C0101", "data");
            AddPath("LAN_DSL_PPPoE_Passwort_new", OBIS_InterfaceName_LANDSL, "0x8104623C0201", "data");
            AddPath("LAN_DSL_PPPoE_Modus", OBIS_InterfaceName_LANDSL, "0x8104623C0301", "uint");
            AddPath("LAN_DSL_Dyn_Root", "", "0x81480D0600FF", "");
            AddPath("LAN_DSL_Dyn_OwnIP", "0x81480D0600FF", "0x814817070000", "");
            AddPath("LAN_DSL_Dyn_SubMask", "0x81480D0600FF", "0x814817070100", "");
            AddPath("LAN_DSL_Dyn_GatewayIP", "0x81480D0600FF", "0x814817070200", "");
            AddPath("LAN_DSL_Dyn_DNS1", "0x81480D0600FF", "0x814817070400", "");
            AddPath("LAN_DSL_Dyn_DNS2", "0x81480D0600FF", "0x814817070500", "");
            AddPath("LAN_DSL_Dyn_DNS3", "0x81480D0600FF", "0x814817070600", "");
            // IPT: primary and secondary master 81490D0700NN, their address 8149170700NN (the
            // parameter path of SMLInteropt's sample request)
            AddPath("IPT_Param_Primary_Root", OBIS_InterfaceName_IPTINTERFACE, "0x81490D070001", "");
            AddPath("IPT_Param_Secondary_Root", OBIS_InterfaceName_IPTINTERFACE, "0x81490D070002", "");
            AddPath("IPT_Param_Primary_DstIP", "0x81490D070001", "0x814917070001", "data", OBIS_InterfaceName_IPTINTERFACE);
            AddPath("IPT_Param_Secondary_DstIP", "0x81490D070002", "0x814917070002", "data", OBIS_InterfaceName_IPTINTERFACE);
            // their target and source port 81491A0700NN/8149190700NN, login and password
            // 8149633C01NN/02NN; the wait before a new TCP connect and the connect retries; the
            // connection in use (81490D0600FF, NN 00)
            for (int i = 1; i <= 2; i++)
            {
                string nn = i.ToString("X2"), master = "0x81490D0700" + nn, name = i == 1 ? "IPT_Param_Primary_" : "IPT_Param_Secondary_";
                AddPath(name + "DstPort", master, "0x81491A0700" + nn, "uint", OBIS_InterfaceName_IPTINTERFACE);
                AddPath(name + "ScrPort", master, "0x8149190700" + nn, "uint", OBIS_InterfaceName_IPTINTERFACE);
                AddPath(name + "Username", master, "0x8149633C01" + nn, "data", OBIS_InterfaceName_IPTINTERFACE);
                AddPath(name + "Password", master, "0x8149633C02" + nn, "data", OBIS_InterfaceName_IPTINTERFACE);
            }
            AddPath("IPT_Param_TCP_Timeout", OBIS_InterfaceName_IPTINTERFACE, "0x814827320601", "uint");
            AddPath("IPT_Param_TCP_RepeatCnt", OBIS_InterfaceName_IPTINTERFACE, "0x814831320201", "uint");
            AddPath("IPT_Status_Root", "", "0x81490D0600FF", "");
            AddPath("IPT_Status_DstIP", "0x81490D0600FF", "0x814917070000", "");
            AddPath("IPT_Status_DstPort", "0x81490D0600FF", "0x81491A070000", "");
            AddPath("IPT_Status_SrcPort", "0x81490D0600FF", "0x814919070000", "");
            // user interface: address source (0 fixed, 1 DHCP), addresses and masks 81021707000N/010N,
            // DHCP server switch and its values 81020007020N; the address in use below 8102000710FF
            AddPath("User_IF_IPsource", OBIS_InterfaceName_USERINTERFACE, "0x8102000701FF", "uint");
            AddPath("User_IF_ManualIP", OBIS_InterfaceName_USERINTERFACE, "0x810217070001", "data");
            AddPath("User_IF_ManualIP_2", OBIS_InterfaceName_USERINTERFACE, "0x810217070002", "data");
            AddPath("User_IF_NetMask", OBIS_InterfaceName_USERINTERFACE, "0x810217070101", "data");
            AddPath("User_IF_NetMask_2", OBIS_InterfaceName_USERINTERFACE, "0x810217070102", "data");
            AddPath("User_IF_DHCP_Srv_enable", OBIS_InterfaceName_USERINTERFACE, "0x8102000702FF", "bool");
            AddPath("User_IF_DHCP_Srv_NetMask", OBIS_InterfaceName_USERINTERFACE, "0x810200070201", "data");
            AddPath("User_IF_DHCP_Srv_Gateway", OBIS_InterfaceName_USERINTERFACE, "0x810200070202", "data");
            AddPath("User_IF_DHCP_Srv_DNSsrv", OBIS_InterfaceName_USERINTERFACE, "0x810200070203", "data");
            AddPath("User_IF_DHCP_Srv_IpPoolStart", OBIS_InterfaceName_USERINTERFACE, "0x810200070204", "data");
            AddPath("User_IF_DHCP_IpPoolEnd", OBIS_InterfaceName_USERINTERFACE, "0x810200070205", "data");
            AddPath("I3_IF_Root", "", "0x8102000710FF", "");
            AddPath("I3_IF_ownIP", "0x8102000710FF", "0x810217070000", "");
            // wM-Bus: protocol, S and T mode durations, transmit power 8106190701FF..04FF, reboot
            // period, longest time between messages; the radio adapter below 81060F0600FF
            AddPath("WMBUS_Param_Protocol", OBIS_InterfaceName_WIRELESSMBUS, "0x8106190701FF", "uint");
            AddPath("WMBUS_Param_S_Mode_Duration", OBIS_InterfaceName_WIRELESSMBUS, "0x8106190702FF", "uint");
            AddPath("WMBUS_Param_T_Mode_Duration", OBIS_InterfaceName_WIRELESSMBUS, "0x8106190703FF", "uint");
            AddPath("WMBUS_Param_Sendeleistung", OBIS_InterfaceName_WIRELESSMBUS, "0x8106190704FF", "uint");
            AddPath("WMBUS_Param_RebootPeriod", OBIS_InterfaceName_WIRELESSMBUS, "0x810627320301", "uint");
            AddPath("WMBUS_Param_MaxInterMsgTimeout", OBIS_InterfaceName_WIRELESSMBUS, "0x8106643C0101", "uint");
            AddPath("WMBUS_Status_Root", "", "0x81060F0600FF", "");
            AddPath("WMBUS_Status_Manufacturer", "0x81060F0600FF", "0x810600000100", "");
            AddPath("WMBUS_Status_AdapterID", "0x81060F0600FF", "0x810600000300", "");
            AddPath("WMBUS_Status_FW_Version", "0x81060F0600FF", "0x810600020000", "");
            AddPath("WMBUS_Status_HW_Version", "0x81060F0600FF", "0x8106000203FF", "");
            // WAN: the parameter root (none of its values has a number here); the interface's name
            // below the WAN state 8104000600FF
            AddPath("WAN_Param_Root", "", "0x8104000700FF", "");
            AddPath("WAN_IF_Root", "", "0x8104000600FF", "");
            AddPath("WAN_IF_Name", "0x8104000600FF", "0x810400000100", "");
            // EDL interface 81050D0700FF: protocol mode and baud rate 81050D070001/02
            AddPath("IF_EDL_ProtocolMode", OBIS_InterfaceName_EDLMETERINTERFACE, OBIS_EDL_ProtocolMode, "uint");
            AddPath("IF_EDL_Baudrate", OBIS_InterfaceName_EDLMETERINTERFACE, OBIS_EDL_Baudrate, "uint");
            // 1107 meter list: list, element 8181C79309FF with entries 8181C79309NN, their fields
            // (Build_Write1107_Request)
            AddPath("IF_1107_Meter_Root", "", OBIS_IF_1107_Meter_Root, "");
            AddPath("IF_1107_Meter_Node", OBIS_IF_1107_Meter_Root, OBIS_IF_1107_MeterNode, "");
            AddPath("IF_1107_MeterId", OBIS_IF_1107_MeterNode, OBIS_IF_1107_MeterId, "", OBIS_IF_1107_Meter_Root);
            AddPath("IF_1107_Meter_Baud", OBIS_IF_1107_MeterNode, OBIS_IF_1107_Meter_Baud, "", OBIS_IF_1107_Meter_Root);
            AddPath("IF_1107_Meter_Address", OBIS_IF_1107_MeterNode, OBIS_IF_1107_Meter_Address, "", OBIS_IF_1107_Meter_Root);
            // the interface's own settings 8181C79301FF..08FF beside the meter list: on, loop
            // timeout, retries, shortest and longest answer time, most data bytes, RS485, mode
            AddPath("IF_1107_Root", "", OBIS_IF_1107_Meter_Root, "");
            string[] if1107 = { "Enabled", "LoopTimeout", "Retries", "MinTimeout", "MaxAnswerTimeout", "MaxDatabytes", "RS485", "ProtocolMode" };
            for (int i = 1; i <= if1107.Length; i++)
                AddPath("IF_1107_" + if1107[i - 1], OBIS_IF_1107_Meter_Root, "0x8181C793" + i.ToString("X2") + "FF", i == 1 || i == 7 ? "bool" : "uint");

            // GPRS: provider parameters (entries 81040D0700NN), allowed providers (81040D0600NN)
            AddPath("GPRS_ProviderParam_Root", "", OBIS_GPRS_ProviderParam_Root, "");
            AddPath("GPRS_ProviderParam_PPP_Username", OBIS_GPRS_ProviderParam_Root, OBIS_GPRS_ProviderParam_PPP_Username, "data");
            AddPath("GPRS_ProviderParam_PPP_Password", OBIS_GPRS_ProviderParam_Root, OBIS_GPRS_ProviderParam_PPP_Password, "data");
            AddPath("GPRS_ProviderParam_APN", OBIS_GPRS_ProviderParam_Root, OBIS_GPRS_ProviderParam_APN, "data");
            AddPath("GPRS_ProviderParam_DNS1", OBIS_GPRS_ProviderParam_Root, OBIS_GPRS_ProviderParam_DNS1, "data");
            AddPath("GPRS_ProviderParam_DNS2", OBIS_GPRS_ProviderParam_Root, OBIS_GPRS_ProviderParam_DNS2, "data");
            AddPath("GPRS_ProviderParam_DNS3", OBIS_GPRS_ProviderParam_Root, OBIS_GPRS_ProviderParam_DNS3, "data");
            AddPath("GPRS_allowedProviders_Root", "", OBIS_GPRS_allowedProviders_Root, "");
            for (int i = 1; i <= 10; i++)
            {
                AddPath("GPRS_ProviderParam_ProviderId_" + i.ToString("D2"), OBIS_GPRS_ProviderParam_Root, OBIS_GPRS_ProviderParam_Root_Head + i.ToString("X2"), "");
                AddPath("GPRS_allowedProviders_" + i.ToString("D2"), OBIS_GPRS_allowedProviders_Root, OBIS_GPRS_allowedProviders_Root_Head + i.ToString("X2"), "");
            }
            // radio values, read one by one (the codes the logbook entries carry them under)
            AddPath("GPRS_Dyn_CSQ", "", OBIS_Log_CSQ, "");
            AddPath("GPRS_Dyn_CID", "", OBIS_Log_CID, "");
            AddPath("GPRS_Dyn_LAC", "", OBIS_Log_LAC, "");
            AddPath("GPRS_Dyn_ProviderID_Net", "", OBIS_Log_ProviderId, "");

            // PLC parameters (UC_DC_PLC, UC_PLC: numbers and drop-down numbers uint, switches bool,
            // the utility ID a text), the node's own values and the element list (UC_DC_PLC_Topo),
            // commands
            AddPath("PLC_UtilityID", OBIS_WANPLC_ROOT, OBIS_PLC_UtilityID, "data");
            AddPath("PLC_Sendeleistung", OBIS_WANPLC_ROOT, OBIS_PLC_Sendeleistung, "uint");
            AddPath("PLC_HourSyncInterval", OBIS_WANPLC_ROOT, OBIS_PLC_HourSyncInterval, "uint");
            AddPath("PLC_compression", OBIS_WANPLC_ROOT, OBIS_PLC_COMPRESSION, "bool");
            AddPath("PLC_synchronisationHistValues", OBIS_WANPLC_ROOT, OBIS_PLC_SYNC_HISTORIC_VALUES, "bool");
            AddPath("PLC_synchronisationRetries", OBIS_WANPLC_ROOT, OBIS_PLC_SYNC_RETRIES, "uint");
            AddPath("PLC_synchronisationDutyCycle", OBIS_WANPLC_ROOT, OBIS_PLC_SYNC_DUTY_CYCLE, "uint");
            AddPath("PLC_synchronisationDutyCycleMinUsage", OBIS_WANPLC_ROOT, OBIS_PLC_SYNC_DUTY_CYCLE_MIN_USAGE, "uint");
            AddPath("PLC_connectionsPerDay", OBIS_WANPLC_ROOT, OBIS_PLC_CONNECTS_PER_DAY, "uint");
            AddPath("PLC_networkSizeMax", OBIS_WANPLC_ROOT, OBIS_PLC_NETSIZE_MAX, "uint");
            AddPath("PLC_networkRunMLevelMax", OBIS_WANPLC_ROOT, OBIS_PLC_RUN_M_LEVEL_MAX, "uint");
            AddPath("PLC_synchronisationStarttime", OBIS_WANPLC_ROOT, OBIS_PLC_SYNC_START_TIME, "uint");
            AddPath("PLC_trace", OBIS_WANPLC_ROOT, OBIS_PLC_Trace, "bool");
            AddPath("DutyCycle_Fw", OBIS_WANPLC_ROOT, OBIS_PLC_BroadcastDutyCycle, "uint");
            AddPath("PLC_Dyn_Root", "", OBIS_PLC_Parameter_Root, "");
            AddPath("PLC_Dyn_DSN", OBIS_PLC_Parameter_Root, OBIS_WANPLC_DSN, "");
            AddPath("PLC_Dyn_DeviceNode_ID", OBIS_PLC_Parameter_Root, OBIS_PLC_Childnode_NodeId, "");
            AddPath("PLC_Dyn_ParentNode_ID", OBIS_PLC_Parameter_Root, OBIS_PLC_Childnode_ParentNodeId, "");
            AddPath("PLC_Dyn_NW_ID", OBIS_PLC_Parameter_Root, OBIS_PLC_Childnode_Network_Id, "");
            AddPath("PLC_Dyn_SigQ", OBIS_PLC_Parameter_Root, OBIS_PLC_Childnode_SignalQuality, "");
            AddPath("PLC_Status_ConnectsRemaining", OBIS_PLC_Parameter_Root, OBIS_PLC_Connects_Remaining, "");
            AddPath("PLC_Status_EndTimeOfSynchronisation", OBIS_PLC_Parameter_Root, OBIS_PLC_Sync_End_Time, "");
            AddPath("PLC_ElementList_Root", "", OBIS_PLC_Childnode_List_Root, "");
            // the broadcast state of the firmware distribution by layer (UC_FW_Dist_Activatation): the code
            // names its entries 81040E0700xx and their values 81040E07xxFF, laid out as the element list
            AddPath("PLC_Broadcast_Status", "", "0x81040E07FFFF", "");
            AddPath("Kommando_PLC_NET_REBUILD_Root", "", OBIS_CMD_PLC_NET_REBUILD, "data");
            AddPath("Kommando_PLC_DEVICE_DISC_Root", "", OBIS_CMD_PLC_DEVICE_DISC, "data");

            // firmware: activation (a record of when and what, UC_FW_Dist_Activatation), the
            // distribution over PLC and its transfer state
            AddPath("Firmware_Aktivierung", "", OBIS_FW_Root, "");
            AddPath("Firmware_Verteilung_Aktivierung", "", OBIS_FW_PLC_Dist_Roots, "");
            // the firmware file's transfer node 818100030001 (updateHandler), its fields 02..04
            AddPath("Transport_Fw_PLC_Dist_Info", "", "0x818100030001", "");
            AddPath("Transport_Fw_PLC_Dist_Info_Filename", "0x818100030001", OBIS_FW_PLC_DIST_Name, "");
            AddPath("Transport_Fw_PLC_Dist_Info_CountOfPackets", "0x818100030001", OBIS_FW_PLC_DIST_CountOfPackets, "");
            AddPath("Transport_Fw_PLC_Dist_Info_NoOfLastPacket", "0x818100030001", OBIS_FW_NoOfLastPacket, "");

            // user rights: roles 8181816001FF..08FF, their users 81818160RRNN (Build_RightsUser_Request)
            AddPath("Benutzerrechte_Root", "", OBIS_Rigths_Root, "");
            AddPath("Benutzerrechte_Name", OBIS_Rigths_Root, OBIS_Rights_User, "data");
            AddPath("Benutzerrechte_Passwort", OBIS_Rigths_Root, OBIS_Rights_Password, "data");
            AddPath("Benutzerrechte_Key", OBIS_Rigths_Root, OBIS_Rights_PublicKey, "data");
            string[] roles = { "Gastzugang", "Endanwender", "MUC_Betreiber", "MessStellenBetreiber", "MessDienstleister", "Lieferanten", "reserved", "Hersteller" };
            for (int r = 1; r <= roles.Length; r++)
            {
                string role = OBIS_Rights_Berechtigung_Head + r.ToString("X2") + "FF";
                AddPath("Benutzerrechte_" + roles[r - 1], OBIS_Rigths_Root, role, "");
                for (int u = 1; u <= 10; u++)
                    AddPath("Benutzerrechte_" + roles[r - 1] + "_" + u.ToString("D2"), role, OBIS_Rights_Berechtigung_Head + r.ToString("X2") + u.ToString("X2"), "", OBIS_Rigths_Root);
            }

            // push jobs (CtrlStatePush: entries 8181C78A01NN with interval, delay, target, service,
            // source), signed values (UC_Push: a check box), push security (UC_PushSecurity)
            AddPath("TransportEigenschaftenPushVorgaenge_Root", "", OBIS_PushVorgaenge_Root, "");
            AddPath("TransportEigenschaftenPushVorgaenge_Intervall", OBIS_PushVorgaenge_Root, OBIS_PushVorgaenge_Intervall, "uint");
            AddPath("TransportEigenschaftenPushVorgaenge_Delay", OBIS_PushVorgaenge_Root, OBIS_PushVorgaenge_Delay, "uint");
            AddPath("TransportEigenschaftenPushVorgaenge_Quelle", OBIS_PushVorgaenge_Root, OBIS_PushVorgaenge_Quelle, "data");
            AddPath("TransportEigenschaftenPushVorgaenge_Ziel", OBIS_PushVorgaenge_Root, OBIS_PushVorgaenge_Ziel, "data");
            AddPath("TransportEigenschaftenPushVorgaenge_Dienst", OBIS_PushVorgaenge_Root, OBIS_PushVorgaenge_Dienst, "data");
            AddPath("TransportEigenschaftenPushVorgaenge_SignedValues", "", OBIS_PushVorgaenge_SignedValues, "bool");
            AddPath("PushSecurity_Root", "", OBIS_PushSecurity_Root, "");
            AddPath("PushSecurity_PushTargetName", OBIS_PushSecurity_Root, OBIS_PushSecurity_PushTargetName, "data");
            AddPath("PushSecurity_AESKey", OBIS_PushSecurity_Root, OBIS_PushSecurity_AESKey, "data");

            // data mirror and collectors (CtrlStateMirror, Build_DataCol_Request)
            AddPath("Datenspiegel_Root", "", OBIS_Datenspiegel_Root, "");
            AddPath("Datenspiegel_ServerID", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_ServerID, "data");
            AddPath("Datenspiegel_GeraeteKlasse", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_GeraeteKlasse, "data");
            AddPath("Datenspiegel_Hersteller", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_Hersteller, "data");
            AddPath("Datenspiegel_lastStatus", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_LastStatus, "");
            AddPath("Datenspiegel_Bitmask", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_Bitmask, "");
            AddPath("Datenspiegel_averageTime", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_averageTime, "");
            AddPath("Datenspiegel_UTC", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_UTC, "");
            AddPath("Datenspiegel_BSK", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_BSK, "");
            AddPath("Datenspiegel_PublicKey", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_PublicKey, "");
            AddPath("Datenspiegel_AES_Key", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_AES_Key, "data");
            AddPath("Datenspiegel_UserName", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_UserName, "data");
            AddPath("Datenspiegel_Password", OBIS_Datenspiegel_Root, OBIS_Datenspiegel_Password, "data");
            AddPath("Datensammler_Root", "", OBIS_Datensammler_Root, "");
            AddPath("Datensammler_active", OBIS_Datensammler_Root, OBIS_Datensammler_active, "bool");
            AddPath("Datensammler_PeriodCount", OBIS_Datensammler_Root, OBIS_Datensammler_PeriodCount, "uint");
            AddPath("Datensammler_Periods", OBIS_Datensammler_Root, OBIS_Datensammler_Periods, "uint");
            AddPath("Datensammler_Obis_Id", OBIS_Datensammler_Root, OBIS_Datensammler_Obis_Id, "data");
            AddPath("Datensammler_Obis_List", OBIS_Datensammler_Root, OBIS_Datensammler_Obis_List, "");
            // measuring point profiles and registers (templates)
            AddPath("Messstelle_AktuellerDatensatz", "", OBIS_Messstelle_AktuellerDatensatz, "");
            AddPath("Messstelle_Minutenwerte", "", OBIS_Messstelle_Minutenwerte, "");
            AddPath("Messstelle_Viertelstundenwerte", "", OBIS_Messstelle_Viertelstundenwerte, "");
            AddPath("Messstelle_Stundenwerte", "", OBIS_Messstelle_Stundenwerte, "");
            AddPath("Messstelle_Tageswerte", "", OBIS_Messstelle_Tageswerte, "");
            AddPath("Messstelle_Ereignisspeicher_letzte_2h", "", OBIS_Messstelle_Ereignisspeicher_letzte_2h, "");
            AddPath("Messstelle_Ereignisspeicher_letzte_Woche", "", OBIS_Messstelle_Ereignisspeicher_letzte_Woche, "");
            AddPath("Messstelle_EreignisspeicherMonat", "", OBIS_Messstelle_EreignisspeicherMonat, "");
            AddPath("Messstelle_EreignisspeicherJahr", "", OBIS_Messstelle_EreignisspeicherJahr, "");
            AddPath("Messstelle_freieRP", "", OBIS_Messstelle_freieRP, "");
            AddPath("Messstelle_Tarif", "", OBIS_Messstelle_Tarif, "");

            // EDL meter settings and security (UC_EDLMeter_Settings/_Security write "True"/"False",
            // the PIN as text)
            AddPath("EDLMeter_SchaltprgNummer", "", OBIS_EDLMeter_SchaltprgNummer, "");
            AddPath("EDLMeter_InfoInterface", "", OBIS_EDLMeter_InfoInterface, "bool");
            AddPath("EDLMeter_BetriebsartIsEDL40", "", OBIS_EDLMeter_BetriebsartIsEDL40, "");
            AddPath("EDLMeter_LoeschenHistWerte", "", OBIS_EDLMeter_LoeschenHistWerte, "bool");
            AddPath("EDLMeter_AusgabeHistWerte", "", OBIS_EDLMeter_AusgabeHistWerte, "bool");
            AddPath("EDLMeter_AusgabeHerstDatenMSB", "", OBIS_EDLMeter_AusgabeHerstDatenMSB, "bool");
            AddPath("EDLMeter_AusführungLoeschenPerTaste", "", OBIS_EDLMeter_AusführungLoeschenPerTaste, "bool");
            AddPath("EDLMeter_PinDisplaySchutz", "", OBIS_EDLMeter_PinDisplaySchutz, "bool");
            AddPath("EDLMeter_PinSetzen", "", OBIS_EDLMeter_PinSetzen, "data");
            AddPath("EDLMeter_EreigniszaehlerManipuVersuche", "", OBIS_EDLMeter_EreigniszaehlerManipuVersuche, "");
            AddPath("EDLMeter_AktivierenPinSchutzBeiZeit", "", OBIS_EDLMeter_AktivierenPinSchutzBeiZeit, "");

            // SQI and BSQI interfaces (switch bool, port and time uint, as UC_BJ_XQI writes its own)
            AddPath("BJSQI_Root", "", OBIS_BJ_SQI_Root, "");
            AddPath("BJSQI_Schnittstelle_aktiv", OBIS_BJ_SQI_Root, OBIS_BJ_SQI_Schnittstelle_aktiv, "bool");
            AddPath("BJSQI_Port", OBIS_BJ_SQI_Root, OBIS_BJ_SQI_Port, "uint");
            AddPath("BJSQI_Dauer_Verbindungsaufbau", OBIS_BJ_SQI_Root, OBIS_BJ_SQI_Dauer_Verbindungsaufbau, "uint");
            AddPath("BJBSQI_Root", "", OBIS_BJ_BSQI_Root, "");
            AddPath("BJBSQI_Schnittstelle_aktiv", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_Schnittstelle_aktiv, "bool");
            AddPath("BJBSQI_Username", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_Username, "data");
            AddPath("BJBSQI_Passwort", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_Password, "data");
            AddPath("BJBSQI_KNX_RF_Id", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_KNXID, "data");
            AddPath("BJBSQI_Displays", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_Display_List, "");
            AddPath("BJBSQI_MeterInfo", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_MeterInfo_List, "");
            AddPath("BJBSQI_MappedCollectors", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_MappedCollector, "");
            AddPath("BJBSQI_MappedMeters", OBIS_BJ_BSQI_Root, OBIS_BJ_BSQI_MappedMeasureValue, "");

            // switching programs: lists of rule sets, action descriptions and rule definitions
            AddPath("Rules_Rulelist_Root", "", OBIS_Regelliste_Regelsaetze_Root, "");
            AddPath("Aktion_Aktionsbeschreibungen_Root", "", OBIS_Aktion_Aktionsbeschreibungen, "");
            AddPath("Rules_RuleDefList_Root", "", OBIS_Rules_RuleDefList, "");
            // the numbered entries of the lists (AccessRightTrees: rule sets 01..0F, season and
            // day programs, tariffs and rule/action assignments 01..32)
            AddPath("Rules_Seasonprogram_Root", "", OBIS_Regelsaetze_Saisonprogramme_Root, "");
            AddPath("Rules_Saison_Liste_Tagesprogramme", "", OBIS_Saison_Liste_Tagesprogramme, "");
            AddPath("Rules_Saison_Tag_Regel_Root", "", OBIS_Saison_Liste_RegelnAktionen, "");
            for (int i = 0x01; i <= 0x32; i++)
            {
                string nn = i.ToString("X2");
                if (i <= 0x0F)
                    AddPath("Rules_RuleSet_" + nn, OBIS_Regelliste_Regelsaetze_Root, OBIS_Regelliste_Regelsatz_ID_Head + nn, "");
                AddPath("Rules_Seasonprogram_" + nn, OBIS_Regelsaetze_Saisonprogramme_Root, OBIS_Regelsaetze_Saisonprogramme_Head + nn, "");
                AddPath("Rules_Tagesprogramm_" + nn, OBIS_Saison_Liste_Tagesprogramme, OBIS_Saison_Tagesprogramm_Head + nn, "");
                AddPath("Rules_Saison_Tarif_" + nn, OBIS_Saison_Liste_Tarife, OBIS_Saison_Tarif_Preis_Head + nn, "");
                AddPath("Rules_Saison_Tag_Aktion_" + nn, OBIS_Saison_Liste_RegelnAktionen, OBIS_Saison_Liste_RegelnAktionen_Head + nn, "");
            }
            // season program: start (SmlTime), single shot, tariffs (number, price as period entry)
            AddPath("Rules_Saison_Startzeitpunkt", "", OBIS_Saison_Startzeitpunkt, "record");
            AddPath("Rules_Saison_Einzelaktion", "", OBIS_Saison_Einzelaktion, "bool");
            AddPath("Rules_Saison_Liste_Tarife", "", OBIS_Saison_Liste_Tarife, "");
            AddPath("Rules_Saison_Tarifnummer", "", OBIS_Saison_Tarifnummer, "data");
            AddPath("Rules_Saison_Preis", "", OBIS_Saison_Preis, "record");
            // day program: its rule with the actions, and the day definition
            AddPath("Rules_Saison_Tag_Regel", "", OBIS_Saison_Tag_Regel, "data");
            AddPath("Rules_Saison_Tag_Aktionen", "", OBIS_Saison_Tag_Aktionen, "");
            AddPath("Rules_Saison_Tag_Definition", "", OBIS_Saison_Tag_Definition, "");
            AddPath("Rules_Saison_Tag_Prio", "", OBIS_Saison_Tag_Prio, "uint");
            AddPath("Rules_Saison_Tag_Wochentag", "", OBIS_Saison_Tag_Wochentag, "uint");
            AddPath("Rules_Saison_Tag_Datum", "", OBIS_Saison_Tag_Datum, "record");
            AddPath("Rules_Saison_Tag_Offset_Ref", "", OBIS_Saison_Tag_Offset_Ref, "");
            AddPath("Rules_Saison_Tag_Offset_Ref_Offset", "", OBIS_Saison_Tag_Offset, "int");
            AddPath("Rules_Saison_Tag_Offset_Ref_Def", "", OBIS_Saison_Tag_Ref_Def, "");
            AddPath("Rules_Saison_Tag_Offset_Ref_Bedeutung", "", OBIS_Saison_Tag_Ref_Bedeutung, "uint");
            AddPath("Rules_Saison_Tag_Offset_Ref_Referenzzeitpunkt", "", OBIS_Saison_Tag_Referenzzeitpunkt, "uint");
            // action: switch a register on/off, an external one or an EDL40 meter's
            AddPath("Aktion_RegisterOnOff_Root", "", OBIS_Aktion_RegisterOnOff, "");
            AddPath("Aktion_RegisterOnOff_Extern", "", OBIS_Aktion_RegisterOnOff_Extern, "");
            AddPath("Aktion_RegisterOnOff_Extern_Name", "", OBIS_Aktion_RegisterOnOff_Extern_Name, "data");
            AddPath("Aktion_RegisterOnOff_Extern_Period", "", OBIS_Aktion_RegisterOnOff_Extern_Period, "uint");
            AddPath("Aktion_RegisterOnOff_Extern_ServerId", "", OBIS_Aktion_RegisterOnOff_Extern_ServerId, "data");
            AddPath("Aktion_RegisterOnOff_Extern_Tarif", "", OBIS_Aktion_RegisterOnOff_Extern_Tarif, "uint");
            AddPath("Aktion_RegisterOnOff_EDL40_Root", "", OBIS_Aktion_RegisterOnOff_EDL40, "");
            AddPath("Aktion_RegisterOnOff_EDL40_Total", "", OBIS_Aktion_RegisterOnOff_EDL40_Total, "data");
            AddPath("Aktion_RegisterOnOff_EDL40_Tarif", "", OBIS_Aktion_RegisterOnOff_EDL40_Tarif, "data");
            AddPath("Aktion_RegisterOnOff_EDL40_ServerId", "", OBIS_Aktion_RegisterOnOff_EDL40_ServerId, "data");
            // rule definition: timed, static, threshold or signal input
            AddPath("Rules_RuleDef_Trigger", "", OBIS_Rules_RuleDef_Trigger, "record");
            AddPath("Rules_RuleDef_Reset", "", OBIS_Rules_RuleDef_Reset, "record");
            AddPath("Rules_RuleDef_StatResult", "", OBIS_Rules_RuleDef_StatResult, "bool");
            AddPath("Rules_RuleDef_Threshold", "", OBIS_Rules_RuleDef_Threshold, "");
            AddPath("Rules_RuleDef_Threshold_ServerId", "", OBIS_Rules_RuleDef_Threshold_ServerId, "data");
            AddPath("Rules_RuleDef_Threshold_ObjName", "", OBIS_Rules_RuleDef_Threshold_ObjName, "data");
            AddPath("Rules_RuleDef_Threshold_UpperThreshold", "", OBIS_Rules_RuleDef_Threshold_UpperThreshold, "record");
            AddPath("Rules_RuleDef_Threshold_LowerThreshold", "", OBIS_Rules_RuleDef_Threshold_LowerThreshold, "record");
            AddPath("Rules_RuleDef_Threshold_Condition", "", OBIS_Rules_RuleDef_Threshold_Condition, "uint");
            AddPath("Rules_RuleDef_SignalInput", "", OBIS_Rules_RuleDef_SignalInput, "");
            AddPath("Rules_RuleDef_SignalInput_ServerId", "", OBIS_Rules_RuleDef_SignalInput_ServerId, "data");
            AddPath("Rules_RuleDef_SignalInput_ObjName", "", OBIS_Rules_RuleDef_SignalInput_ObjName, "data");
            AddPath("Rules_RuleDef_SignalInput_FlankStateOfArt", "", OBIS_Rules_RuleDef_SignalInput_FlankStateOfArt, "uint");
        }

        /// <summary>
        /// path1 is the parent, path2 and path3 the levels above it (outward).
        /// </summary>
        static void AddPath(string friendlyName, string path1, string obisNr, string type, string path2 = "", string path3 = "")
        {
            SearchPath sp = new SearchPath(obisNr);
            sp.path1 = path1;
            sp.path2 = path2;
            sp.path3 = path3;
            sp.type = type;
            Path[friendlyName] = sp;
        }
    }
}
