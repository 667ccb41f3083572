using System;
using System.Collections.Generic;
using CommonData;
using MUCcontrol;

namespace MUC_Cfg_ResponseParser
{
    /// <summary>
    /// Search lists of the pages, each holding the names under which its RequestGenerator request
    /// keeps its TIDs: a read by the friendly names it reads, a write by the friendly names of its
    /// values and the key of each list object it writes.
    /// </summary>
    public partial class ResponseParser
    {
        static SearchList Named(params string[] friendlyNames)
        {
            return Named((IEnumerable<string>)friendlyNames);
        }

        static SearchList Named(IEnumerable<string> friendlyNames)
        {
            SearchList sl = new SearchList();
            if (friendlyNames != null)
                foreach (string name in friendlyNames) AddNamed(sl, name);
            return sl;
        }

        /// <summary>
        /// A write: each value by its friendly name, then each list object under key(object).
        /// </summary>
        static SearchList Written(Value_List values, IEnumerable<ObisObj> lists, Func<ObisObj, string> key)
        {
            SearchList sl = Named(values == null ? null : values.Values.Keys);
            if (lists != null)
                foreach (ObisObj obj in lists) AddEntry(sl, key(obj), obj.path);
            return sl;
        }

        /// <summary>
        /// A write of values and of the children of valueList, each child in a request of its own
        /// named by the child (Build_DcPlcNetworkWrite_Request).
        /// </summary>
        static SearchList Written(ObisObj valueList, Value_List values)
        {
            ObisList children = valueList == null ? null : valueList.value as ObisList;
            return Written(values, children == null ? null : children.ElementList.Values, o => o.FriendlyName);
        }

        /// <summary>
        /// No entries: a parser's list before its page sends a request.
        /// </summary>
        public SearchList Build_ReadDummy_SearchList()
        {
            return new SearchList();
        }

        public SearchList BuildReadBJXQISearchList()
        {
            return Named("BJXQI_Schnittstelle_aktiv", "BJXQI_Http_Port", "BJXQI_Https_Port");
        }

        public SearchList BuildWriteBJXQISearchList(ObisObj valueList, Value_List values)
        {
            return Written(valueList, values);
        }

        public SearchList BuildReadPlcSearchList()
        {
            return Named("PLC_UtilityID", "PLC_Sendeleistung", "PLC_Dyn_DSN", "PLC_Dyn_NW_ID", "PLC_Dyn_SigQ");
        }

        public SearchList BuildReadDcPlcSearchList()
        {
            return Named("PLC_UtilityID", "PLC_Sendeleistung", "PLC_Dyn_DSN", "PLC_Dyn_NW_ID", "PLC_Dyn_SigQ",
                "PLC_HourSyncInterval", "PLC_Status_ConnectsRemaining", "PLC_Status_EndTimeOfSynchronisation");
        }

        /// <summary>
        /// The PLC page writes the utility ID and transmit power, a DT360 also its sync interval.
        /// </summary>
        public SearchList BuildWriteDcPlcSearchList(eDeviceType deviceType)
        {
            SearchList sl = Named("PLC_UtilityID", "PLC_Sendeleistung");
            if (deviceType == eDeviceType.DT360) AddNamed(sl, "PLC_HourSyncInterval");
            return sl;
        }

        public SearchList BuildReadDcPlcNetworkSearchList()
        {
            return Named("PLC_networkSizeMax", "PLC_networkRunMLevelMax", "PLC_connectionsPerDay", "PLC_synchronisationDutyCycle",
                "PLC_synchronisationDutyCycleMinUsage", "PLC_synchronisationRetries", "PLC_synchronisationStarttime",
                "PLC_compression", "PLC_synchronisationHistValues", "PLC_trace");
        }

        public SearchList BuildWriteDcPlcNetworkSearchList(ObisObj valueList, Value_List values)
        {
            return Written(valueList, values);
        }

        /// <summary>
        /// The rebuild command of the PLC network (the same for every device type).
        /// </summary>
        public SearchList BuildWriteDcPlcCmdSearchList(eDeviceType deviceType)
        {
            return Named("Kommando_PLC_NET_REBUILD_Root");
        }

        public SearchList BuildReadDcPlcNetworkStatusSearchList()
        {
            return Named("PLC_Status_ConnectsRemaining", "PLC_Status_EndTimeOfSynchronisation");
        }

        public SearchList BuildReadDcPlcTopoSearchList()
        {
            return Named("PLC_ElementList_Root");
        }

        /// <summary>
        /// The push settings every firmware version answers (Build_DcPush_Request reads the signed
        /// values from 2.100 on only).
        /// </summary>
        public SearchList BuildReadDcPushSearchList()
        {
            return Named("TransportEigenschaftenPushVorgaenge_Root");
        }

        public SearchList BuildReadDc_PLCFwListSearchList()
        {
            return Named("DeviceFirmwareList_Root");
        }

        /// <summary>
        /// The read of the PLC firmware list's status (Build_ReadDc_PLCFwStatus_Request).
        /// </summary>
        public SearchList BuildWriteDc_PLCFwStatusSearchList()
        {
            return Named("DeviceFirmwareList_Status");
        }

        public SearchList BuildWriteDc_PLCFwTriggerSearchList()
        {
            return Named("DeviceFirmwareListReadout_Complete");
        }

        public SearchList BuildWriteDc_PLCFwStopSearchList()
        {
            return Named("DeviceFirmwareListReadoutStop_Root");
        }

        /// <summary>
        /// Each device to be disconnected from the PLC network, under its object's name.
        /// </summary>
        public SearchList BuildDevDisconnectPLCNetworkWriteSearchList(List<ObisObj> discRootObjList)
        {
            return Written(null, discRootObjList, o => o.FriendlyName);
        }

        public SearchList BuildReadDevicesSearchList()
        {
            return Named("SichtbareSensoren_Root", "AktiveSensoren_Root");
        }

        /// <summary>
        /// The reads of a meter, one request per friendly name (the names of its TID list).
        /// </summary>
        public SearchList BuildReadEDLMeterStatusSearchList(List<string> friendlyNames)
        {
            return Named(friendlyNames);
        }

        public SearchList BuildReadEDLMeterSettingsSearchList(List<string> friendlyNames)
        {
            return Named(friendlyNames);
        }

        public SearchList BuildReadEDLMeterSecuritySearchList(List<string> friendlyNames)
        {
            return Named(friendlyNames);
        }

        public SearchList BuildWriteEDLMeterSettingsSearchList(ObisObj valueList, Value_List values)
        {
            return Written(valueList, values);
        }

        public SearchList BuildCreateSnapshotSearchList(ObisObj valueList, Value_List values)
        {
            return Written(valueList, values);
        }

        public SearchList BuildReadFwListSearchList()
        {
            return Named("GeraeteIdentifikation_FwListe");
        }

        public SearchList BuildReadFwPLCDistListSearchList()
        {
            return Named("Transport_Fw_PLC_Dist_Info");
        }

        public SearchList BuildReadFwBroadcastSearchList()
        {
            return Named("PLC_Broadcast_Status");
        }

        public SearchList BuildReadFwDutyCycleSearchList()
        {
            return Named("DutyCycle_Fw");
        }

        public SearchList Build_FwDutyCycleWrite_SearchList()
        {
            return Named("DutyCycle_Fw");
        }

        public SearchList Build_FWDistActivationWriteSearchList()
        {
            return Named("Firmware_Verteilung_Aktivierung");
        }

        public SearchList BuildReadNTPPLCSearchList()
        {
            return Named("MUC_Betriebssekundenzaehler", "MUC_UTC_Time", "MUC_Time_Offset");
        }

        /// <summary>
        /// The values and the server list object, under its name.
        /// </summary>
        public SearchList BuildWriteNTPPLCSearchList(Value_List values, ObisObj valueList)
        {
            return Written(values, valueList == null ? null : new ObisObj[] { valueList }, o => o.FriendlyName);
        }

        public SearchList BuildReadPushSecuritySearchList()
        {
            return Named("PushSecurity_Root");
        }

        /// <summary>
        /// The values and each list object, as "N" + path1 + ";" + OBIS number.
        /// </summary>
        public SearchList BuildWritePushSecuritySearchList(Value_List values, List<ObisObj> swList)
        {
            return Written(values, swList, o => "N" + o.path.path1 + ";" + o.path.obisNr);
        }

        /// <summary>
        /// Build_ReadSweepMirror_Request reads the device time.
        /// </summary>
        public SearchList BuildReadSweepMirrorSearchList()
        {
            return Named("MUC_UTC_Time");
        }

        public SearchList BuildWriteSweepMirrorSearchList(Value_List values)
        {
            return Written(values, null, null);
        }

        public SearchList BuildReadWANIFSearchList()
        {
            return Named("List_IF_Root");
        }

        /// <summary>
        /// The values and each list object, as path1 + ";" + OBIS number.
        /// </summary>
        public SearchList BuildWriteWANIFSearchList(Value_List values, List<ObisObj> listObjects)
        {
            return Written(values, listObjects, o => o.path.path1 + ";" + o.path.obisNr);
        }
    }
}
