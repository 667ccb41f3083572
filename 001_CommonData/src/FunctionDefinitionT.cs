/*
 * Declares two sets of string constants: collection ids in FunctionCollectionId and item ids in
 * FunctionItemId. Both sets are plain classes of public const strings with no methods. Several
 * values, such as "DUMMY", "GSM", "NTP" and the BJ_ ones, appear in both, so a bare string does
 * not tell which set it came from.
 */
namespace CommonData
{
    /// <summary>
    /// Most ids here use a base name with an optional _DC, _DSL, _GPRS or _PLC suffix, for example
    /// Push, Push_DC, Push_DSL and Push_GPRS; Interfaces_DC_DSL carries two suffixes.
    /// </summary>
    public class FunctionCollectionId
    {
        /// <summary>
        /// Because these are const, their values are copied into each assembly that uses them at
        /// compile time, so changing one needs those assemblies rebuilt before they see it.
        /// </summary>
        public const string DUMMY = "DUMMY";
        public const string GSM = "GSM";
        public const string GPRS = "GPRS";
        public const string IPT = "IPT";
        public const string PLC = "PLC";
        public const string PLC_DC = "PLC_DC";
        public const string LAN_DSL = "LAN_DSL";
        /// <summary>
        /// Every other value in this class equals its constant's name, but Firmware_DC holds
        /// "Firmware", so code comparing against the name text would miss it.
        /// </summary>
        public const string Firmware_DC = "Firmware";
        public const string Firmware_DSL = "Firmware_DSL";
        public const string Firmware_PLC = "Firmware_PLC";
        public const string Firmware_GPRS = "Firmware_GPRS";
        public const string Interfaces_DC = "Interfaces_DC";
        public const string Interfaces_DC_DSL = "Interfaces_DC_DSL";
        public const string Interfaces_GPRS = "Interfaces_GPRS";
        public const string Interfaces_GPRS_DSL = "Interfaces_GPRS_DSL";
        public const string Interfaces_PLC = "Interfaces_PLC";
        public const string Interfaces_DSL = "Interfaces_DSL";
        public const string NTP = "NTP";
        public const string NTP_PLC = "NTP_PLC";
        public const string Rights = "Rights";
        public const string BJ_SQI = "BJ_SQI";
        public const string BJ_XQI = "BJ_XQI";
        public const string BJ_BSQI = "BJ_BSQI";
        public const string Misc = "Misc";
        public const string Misc_DC = "Misc_DC";
        public const string Misc_GPRS = "Misc_GPRS";
        public const string Misc_DSL = "Misc_DSL";
        public const string Devices = "Devices";
        public const string Devices_DSL = "Devices_DSL";
        public const string Devices_GPRS = "Devices_GPRS";
        public const string Devices_PLC = "Devices_PLC";
        public const string Push_DC = "Push_DC";
        public const string Push_DSL = "Push_DSL";
        public const string Push_GPRS = "Push_GPRS";
        public const string Push = "Push";
        public const string WmBus = "WmBus";
        public const string General = "General";
        public const string GeneralDC = "GeneralDC";
        public const string Installation = "Installation";
        public const string MeterData = "MeterData";
        public const string MeterDataDC = "MeterDataDC";
        public const string EDL_PLC = "EDL_PLC";
        public const string EDL_GPRS = "EDL_GPRS";
        public const string EDL_DSL = "EDL_DSL";

    }
    /// <summary>
    /// Item ids mostly use upper-case names without separators; for example, PLCDC here differs
    /// from PLC_DC in FunctionCollectionId, so the two spellings are separate strings.
    /// </summary>
    public class FunctionItemId
    {
           /// <summary>
           /// DUMMY through PLC repeat FunctionCollectionId's values exactly.
           /// </summary>
           public const string DUMMY = "DUMMY";
           public const string GSM = "GSM";
           public const string GPRS = "GPRS";
           public const string IPT = "IPT";
           public const string PLC = "PLC";
           public const string PLCDC = "PLCDC";
           public const string PLCDCStatus = "PLCDCStatus";
           public const string FWMANAGEMENT = "FWMANAGEMENT";
           public const string FWUPLOAD = "FWUPLOAD";
           public const string FWPLCDISTUPLOAD = "FWPLCDISTUPLOAD";
           public const string FWPLCDISTACTIVATION = "FWPLCDISTACTIVATION";
           public const string FWDCPLCFW = "FWDCPLCFW";
           public const string INTERFACE = "INTERFACE";
           public const string WANIF = "WANIF";
           public const string WANSUPERVISOR = "WANSUPERVISOR";
           public const string METERINTERFACE = "METERINTERFACE";
           public const string NTP = "NTP";
           public const string UTCTIME = "UTCTIME";
           public const string CREATENEWUSER = "CREATENEWUSER";
           public const string RIGHTS = "RIGHTS";
           public const string BJ_SQI = "BJ_SQI";
           public const string BJ_XQI = "BJ_XQI";
           public const string BJ_BSQI = "BJ_BSQI";
           public const string MISCELLENOUS = "MISCELLENOUS";
           public const string INSTALLATIONPARAMETER = "INSTALLATIONPARAMETER";
           public const string ROUTINGTABLE = "ROUTINGTABLE";
           public const string METERLIST = "METERLIST";
           public const string METERLISTEDL = "METERLISTEDL";
           public const string ACTIVATE = "ACTIVATE";
           public const string DEACTIVATE = "DEACTIVATE";
           public const string ERASE = "ERASE";
           public const string PUSH = "PUSH";
           public const string PUSHSECURITY = "PUSHSECURITY";
           public const string WMBUS = "WMBUS";
           public const string STATUS = "STATUS";
           public const string STATUSRESET = "STATUSRESET";
           public const string LOGBOOK  = "LOGBOOK";
           public const string LOGBOOKERASE  = "LOGBOOKERASE";
           public const string METERTEMPLATE = "METERTEMPLATE";
           public const string SNAPSHOT = "SNAPSHOT";
           public const string SUMMERWINTERTIME = "SUMMERWINTERTIME";
           public const string SWEEPMIRROR  = "SWEEPMIRROR";
           public const string SEASONRULES  = "SEASONRULES";
           /// <summary>
           /// EDLINTERFACE holds the mixed-case "EDL_Interface", the one value in this class that
           /// differs from its name. Default string equality is case-sensitive, so "EDL_INTERFACE"
           /// would not match it.
           /// </summary>
           public const string EDLINTERFACE = "EDL_Interface";
           public const string FILETRANSFER = "FILETRANSFER";
           public const string RESET = "RESET";
           public const string INSTALLATION = "INSTALLATION";
           public const string READCOMPLETE = "READCOMPLETE";
           public const string READTOXML = "READTOXML";

           /// <summary>
           /// COLLECTORWIZARD, COLLECTOR, DSL and PLCTOPOLOGY exist only in this class; "DSL" on
           /// its own is not a value in FunctionCollectionId.
           /// </summary>
           public const string COLLECTORWIZARD = "COLLECTORWIZARD";
           public const string COLLECTOR = "COLLECTOR";
           public const string DSL = "DSL";
           public const string PLCTOPOLOGY = "PLCTOPOLOGY";

    }
}
