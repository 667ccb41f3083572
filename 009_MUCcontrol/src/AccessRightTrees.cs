/*
 * Builds a fixed set of named access-right trees, one AccessObisRights per device kind, and stores
 * them in the public DeviceTrees dictionary under an eDeviceType key. The constructor runs five
 * private builders in turn. Each builder creates its own tree, fills it with a long run of AddNode
 * calls, and then stores the tree under its own key. Every AddNode call passes an entry name and,
 * as second argument, either null or the name of an entry added earlier in the same builder. What
 * a tree holds depends on VersionInfo.ToolType, read while building, and, for the DC_GPRS tree
 * alone, on the MUC_Version string passed to the constructor. Nothing here reads the trees back;
 * callers use DeviceTrees after the constructor returns.
 */
using System.Collections.Generic;
using CommonData;


namespace MUCcontrol
{
    /// <summary>
    /// Holds the per-device trees built at construction time. After the constructor returns, the
    /// class adds no further entries on its own. Each new instance builds a complete, separate set
    /// of trees from scratch. VersionInfo.ToolType is read while the trees are built, so a later
    /// change to it does not affect an instance that already exists.
    /// </summary>
    public class AccessRightTrees
    {
        /// <summary>
        /// Filled only by the builders, with exactly five keys: DC_GPRS, PLC, GPRS, LANDSL and
        /// Meter. Dictionary indexing with any other eDeviceType throws KeyNotFoundException, so
        /// callers that may meet other device kinds should use TryGetValue or ContainsKey. The
        /// field is public and mutable, so outside code can replace or edit the trees after
        /// construction. Builders use Add, not the indexer, which makes a second entry for the same
        /// key fail with ArgumentException rather than overwrite the first.
        /// </summary>
        public Dictionary<eDeviceType, AccessObisRights> DeviceTrees = new Dictionary<eDeviceType, AccessObisRights>();

        /// <summary>
        /// MUC_Version is passed to every builder, but only the DC_GPRS tree varies with it. The
        /// other four trees vary only with VersionInfo.ToolType. If any builder throws, the
        /// exception leaves the constructor, and the object and its partly filled dictionary are
        /// never handed to the caller.
        /// </summary>
        public AccessRightTrees(string MUC_Version)
        {
            // Each builder writes a different key and touches no other shared state, so the five
            // calls are independent. Changing their order changes no tree's content. Calling any
            // builder a second time on the same instance would make its DeviceTrees.Add throw,
            // because the key already exists.
            Build_DC_Tree(MUC_Version);
            Build_PLC_Tree(MUC_Version);
            Build_GPRS_Tree(MUC_Version);
            Build_LANDSL_Tree(MUC_Version);
            // The meter tree is built last but has nothing to do with the four device trees before
            // it. It shares a single entry name with them, MUC_Betriebslogbuch_Root, and its
            // entries come from a separate set of groups.
            Build_Meter_Tree(MUC_Version);
        }

        /// <summary>
        /// Builds the tree stored under eDeviceType.DC_GPRS. It is the largest of the five trees
        /// and the only one whose content depends on MUC_Version. It combines the GSM/GPRS groups
        /// with the full PLC parameter list, and adds LAN/DSL groups when the version check passes.
        /// Its optional groups also depend on VersionInfo.ToolType. Unlike the PLC, GPRS and
        /// LAN/DSL trees, it has no IF_1107 or IF_EDL groups.
        /// </summary>
        private void Build_DC_Tree(string MUC_Version)
        {
            // Every builder uses a fresh AccessObisRights. No two keys share one instance, so
            // changing the tree of one device type never alters another.
            AccessObisRights tree = new AccessObisRights();

            // Six flat entries, each added with a null second argument and with no entries below
            // them. The DC_GPRS, PLC, GPRS and LAN/DSL trees all begin with the same six names in
            // the same order. The meter tree keeps only MUC_Betriebslogbuch_Root.
            tree.AddNode("MUC_Betriebssekundenzaehler", null);
            tree.AddNode("MUC_Statuswort", null);
            tree.AddNode("MUC_UTC_Time", null);
            tree.AddNode("MUC_Betriebslogbuch_Periode", null);
            tree.AddNode("MUC_Time_Offset", null);
            tree.AddNode("MUC_Betriebslogbuch_Root", null);

            // Pattern used throughout: a group name is added first with null, then each member
            // passes that group name as its second argument. In every builder, the entry that
            // names a parent comes after the call that adds that parent. Keep that order when
            // inserting entries, and spell the parent argument exactly as the parent's own entry.
            tree.AddNode("WAN_Param_Root", null);
            tree.AddNode("WAN_Param_RebootPeriod", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxInterMsgTimeout", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxCloseOpenTimeout", "WAN_Param_Root");

            // Two-member group. It appears unchanged in all four device trees.
            tree.AddNode("WAN_IF_Root", null);
            tree.AddNode("WAN_IF_Name", "WAN_IF_Root");
            tree.AddNode("WAN_IF_FwVers", "WAN_IF_Root");

            // GSM group with seven members. Only the DC_GPRS and GPRS trees contain it. The PLC
            // and LAN/DSL builders skip the GSM and GPRS groups entirely.
            tree.AddNode("GSM_Root", null);
            tree.AddNode("GSM_Pin", "GSM_Root");
            tree.AddNode("GSM_Betriebsart", "GSM_Root");
            tree.AddNode("GSM_BearerService", "GSM_Root");
            tree.AddNode("GSM_QoS", "GSM_Root");
            tree.AddNode("GSM_MaxConnectTime", "GSM_Root");
            tree.AddNode("GSM_MaxIdleTime", "GSM_Root");
            tree.AddNode("GSM_MaxRing", "GSM_Root");

            // Six fixed members followed by ten ProviderId entries numbered 01 to 10, written out
            // by hand with two-digit decimal suffixes. This differs from the loops in the PLC
            // builder, which use hex suffixes. Adding an eleventh provider means adding one more
            // explicit line here and the same line in the GPRS builder.
            tree.AddNode("GPRS_ProviderParam_Root", null);
            tree.AddNode("GPRS_ProviderParam_PPP_Username", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_PPP_Password", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_APN", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_DNS1", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_DNS2", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_DNS3", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_01", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_02", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_03", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_04", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_05", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_06", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_07", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_08", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_09", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_10", "GPRS_ProviderParam_Root");

            // Ten numbered members, 01 to 10, matching the ten ProviderId entries above in count.
            // Like the provider group, it is present only in the DC_GPRS and GPRS trees.
            tree.AddNode("GPRS_allowedProviders_Root", null);
            tree.AddNode("GPRS_allowedProviders_01", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_02", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_03", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_04", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_05", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_06", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_07", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_08", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_09", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_10", "GPRS_allowedProviders_Root");

            // Thirteen members below GPRS_Dyn_Root. The set is identical in the DC_GPRS and GPRS
            // builders, so a change here normally needs the same change in both.
            tree.AddNode("GPRS_Dyn_Root", null);
            tree.AddNode("GPRS_Dyn_ProviderID_APN", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_ProviderID_Net", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_OwnIP", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_DNS1", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_DNS2", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_DNS3", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_CID", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_LAC", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_CSQ", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_IMSI", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_IMEI", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_ICC", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_OwnNumber", "GPRS_Dyn_Root");

            // Three-member IPT status group. It appears in all four device trees with the same
            // member order.
            tree.AddNode("IPT_Status_Root", null);
            tree.AddNode("IPT_Status_DstIP", "IPT_Status_Root");
            tree.AddNode("IPT_Status_DstPort", "IPT_Status_Root");
            tree.AddNode("IPT_Status_SrcPort", "IPT_Status_Root");

            // This group is three levels deep. IPT_Param_Root holds two sub-group entries, Primary
            // and Secondary, each with five members, plus two direct members added further down.
            // The sub-group entry itself passes IPT_Param_Root as its parent, and its members pass
            // the sub-group name.
            tree.AddNode("IPT_Param_Root", null);
            tree.AddNode("IPT_Param_Primary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Primary_DstIP", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_DstPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_ScrPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Username", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Password", "IPT_Param_Primary_Root");

            // Mirrors the Primary sub-group member for member, including the ScrPort spelling.
            // Entries are matched by the exact strings used, so a renamed member must be renamed
            // in both sub-groups and in every builder that repeats them.
            tree.AddNode("IPT_Param_Secondary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Secondary_DstIP", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_DstPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_ScrPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Username", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Password", "IPT_Param_Secondary_Root");

            // These two entries name IPT_Param_Root directly, not one of the sub-groups. They
            // therefore sit beside Primary and Secondary rather than inside them.
            tree.AddNode("IPT_Param_TCP_Timeout", "IPT_Param_Root");
            tree.AddNode("IPT_Param_TCP_RepeatCnt", "IPT_Param_Root");

            // The two LAN/DSL groups are added only when CommonResources.CompareVersion of
            // MUC_Version against "2.200" returns zero or a positive value. For any other result,
            // the DC_GPRS tree has neither group. The LAN/DSL builder adds the same groups with no
            // version check at all.
            if (CommonResources.CompareVersion(MUC_Version, "2.200") >= 0)
            {
                // Thirteen members below LAN_DSL_Root. The list is the same as in the LAN/DSL
                // builder, so keep the two in step.
                tree.AddNode("LAN_DSL_Root", null);
                tree.AddNode("LAN_DSL_RechnerName", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_DNS1", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_DNS2", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_DNS3", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_OwnIP", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_SubMask", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_GatewayIP", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_DHCP_Enabled", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_PPPoE_Enabled", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_ICMP_Response", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_PPPoE_Username", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_PPPoE_Passwort", "LAN_DSL_Root");
                tree.AddNode("LAN_DSL_PPPoE_Modus", "LAN_DSL_Root");

                // A separate top-level group with a null parent, not a child of LAN_DSL_Root. It
                // falls under the same version condition as the group above.
                tree.AddNode("LAN_DSL_Dyn_Root", null);
                tree.AddNode("LAN_DSL_Dyn_SubMask", "LAN_DSL_Dyn_Root");
                tree.AddNode("LAN_DSL_Dyn_GatewayIP", "LAN_DSL_Dyn_Root");
            }

            // Five PLC runtime members. This group appears in the DC_GPRS, PLC and LAN/DSL trees,
            // but not in the GPRS tree.
            tree.AddNode("PLC_Dyn_Root", null);
            tree.AddNode("PLC_Dyn_DSN", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_DeviceNode_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_ParentNode_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_NW_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_SigQ", "PLC_Dyn_Root");

            // In this tree, PLC_Root has twelve members. The PLC and LAN/DSL builders give
            // PLC_Root only its first two, PLC_UtilityID and PLC_Sendeleistung. The ten further
            // members exist only here.
            tree.AddNode("PLC_Root", null);
            tree.AddNode("PLC_UtilityID", "PLC_Root");
            tree.AddNode("PLC_Sendeleistung", "PLC_Root");
            tree.AddNode("PLC_compression", "PLC_Root");
            tree.AddNode("PLC_synchronisationHistValues", "PLC_Root");
            tree.AddNode("PLC_synchronisationRetries", "PLC_Root");
            tree.AddNode("PLC_synchronisationStarttime", "PLC_Root");
            tree.AddNode("PLC_synchronisationDutyCycle", "PLC_Root");
            tree.AddNode("PLC_synchronisationDutyCycleMinUsage", "PLC_Root");
            tree.AddNode("PLC_connectionsPerDay", "PLC_Root");
            tree.AddNode("PLC_networkSizeMax", "PLC_Root");
            tree.AddNode("PLC_networkRunMLevelMax", "PLC_Root");
            tree.AddNode("PLC_trace", "PLC_Root");
            // The Kommando_PLC entries are added with a null second argument and have no members
            // below them in this tree. Neither entry appears in any other builder.
            tree.AddNode("Kommando_PLC_NET_REBUILD_Root", null);
            tree.AddNode("Kommando_PLC_DEVICE_DISC_Root", null);
            tree.AddNode("Kommando_PLC_NET_REBUILD_Root", null);

            // A flat entry with no members, found only in the DC_GPRS tree.
            tree.AddNode("Dev_ExtInfo_Root", null);

            // Seven WMBUS parameter members. The same set is repeated in the PLC, GPRS and LAN/DSL
            // builders.
            tree.AddNode("WMBUS_Param_Root", null);
            tree.AddNode("WMBUS_Param_Protocol", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_S_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_T_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_RebootPeriod", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_Sendeleistung", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxInterMsgTimeout", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxCloseOpenTimeout", "WMBUS_Param_Root");

            // Four WMBUS status members, also identical across all four device trees.
            tree.AddNode("WMBUS_Status_Root", null);
            tree.AddNode("WMBUS_Status_Manufacturer", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_AdapterID", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_FW_Version", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_HW_Version", "WMBUS_Status_Root");

            // Six flat entries with null parents, added together in the same order in every device
            // tree. None of them has members.
            tree.AddNode("SichtbareSensoren_Root", null);
            tree.AddNode("AktiveSensoren_Root", null);
            tree.AddNode("ActivateSensor_Root", null);
            tree.AddNode("DeactivateSensor_Root", null);
            tree.AddNode("DeleteSensor_Root", null);
            tree.AddNode("Kommando_Reset_Root", null);

            // This parent name has no _Root suffix. Its three children pass it exactly as written,
            // Transport_Fw_PLC_Dist_Info, so the parent argument must not be adjusted to match the
            // other groups. This group is present only in the DC_GPRS tree.
            tree.AddNode("Transport_Fw_PLC_Dist_Info", null);
            tree.AddNode("Transport_Fw_PLC_Dist_Info_Filename", "Transport_Fw_PLC_Dist_Info");
            tree.AddNode("Transport_Fw_PLC_Dist_Info_CountOfPackets", "Transport_Fw_PLC_Dist_Info");
            tree.AddNode("Transport_Fw_PLC_Dist_Info_NoOfLastPacket", "Transport_Fw_PLC_Dist_Info");

            // GeraeteIdentifikation_Root has four direct members: GeraeteKlasse, Hersteller and
            // ServerID here, and PublicKey further down. It also has two sub-groups, FwListe and
            // HWDescr.
            tree.AddNode("GeraeteIdentifikation_Root", null);
            tree.AddNode("GeraeteIdentifikation_GeraeteKlasse", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_Hersteller", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_ServerID", "GeraeteIdentifikation_Root");

            // FwListe is a sub-group entry with its own children. It holds Name and Version plus
            // four numbered Info_FW entries and four numbered Info_aktiv entries, so both numbered
            // runs have the same count of four.
            tree.AddNode("GeraeteIdentifikation_FwListe", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_FwListe_Name", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Version", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_04", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_04", "GeraeteIdentifikation_FwListe");

            // Five numbered free-text members below the HWDescr sub-group, numbered 01 to 05.
            tree.AddNode("GeraeteIdentifikation_HWDescr", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_01", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_02", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_03", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_04", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_05", "GeraeteIdentifikation_HWDescr");

            // PublicKey goes back to naming GeraeteIdentifikation_Root directly, after the two
            // sub-groups have been filled. The two Firmware entries after it are flat top-level
            // entries with null parents.
            tree.AddNode("GeraeteIdentifikation_PublicKey", "GeraeteIdentifikation_Root");
            tree.AddNode("Firmware_Aktivierung", null);
            tree.AddNode("Firmware_Verteilung_Aktivierung", null);
            // Added only when VersionInfo.ToolType equals eToolType.MdmUserMuc. No other builder
            // adds these two entries under any condition, so the firmware-list roots exist only in
            // the DC_GPRS tree of that tool type.
            if (VersionInfo.ToolType == eToolType.MdmUserMuc) {
                tree.AddNode("DeviceFirmwareListReadout_Root", null);
                tree.AddNode("DeviceFirmwareList_Root", null);
            }
            // Two flat command entries, present in all four device trees.
            tree.AddNode("Kommando_Datei_akt_Root", null);
            tree.AddNode("Kommando_App_akt_Root", null);

            // Four time members. The group is shared unchanged by the four device trees.
            tree.AddNode("Zeitinformation_Root", null);
            tree.AddNode("Zeitinformation_UTC", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_BSK", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_Offset", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_UTC_Sync", "Zeitinformation_Root");

            // The first member ends in lowercase "root" although it is a leaf under NTP_Root.
            // Names are used as they stand, so any code that looks up this entry by name must use
            // exactly this spelling.
            tree.AddNode("NTP_Root", null);
            tree.AddNode("NTP_ServerIP_root", "NTP_Root");
            tree.AddNode("NTP_ServerPort", "NTP_Root");
            tree.AddNode("NTP_Enable", "NTP_Root");

            // Two members. The group appears in all four device trees, but not in the meter tree,
            // which has its own Datensammler_Root group instead.
            tree.AddNode("Datensammler_leeren_Root", null);
            tree.AddNode("Datensammler_leeren_SrvID", "Datensammler_leeren_Root");
            tree.AddNode("Datensammler_leeren_ID", "Datensammler_leeren_Root");

            // Added only for eToolType.MdmUserMuc, in this builder and in the GPRS and LAN/DSL
            // builders, but not in the PLC builder. Both this check and the later one test the
            // same ToolType property against different members. If ToolType does not change during
            // construction, a tree never gets both the PushSecurity group and the BJ interface
            // groups.
            if (VersionInfo.ToolType == eToolType.MdmUserMuc) {
                tree.AddNode("PushSecurity_Root", null);
                tree.AddNode("PushSecurity_PushTargetName", "PushSecurity_Root");
                tree.AddNode("PushSecurity_AESKey", "PushSecurity_Root");
            }

            // Rights group with three direct members (Name, Passwort, Key) and eight role
            // sub-groups: Gastzugang, Endanwender, MUC_Betreiber, MessStellenBetreiber,
            // MessDienstleister, Lieferanten, reserved and Hersteller. All eight role entries pass
            // Benutzerrechte_Root as their parent. They are added before any numbered slot, so
            // each slot's parent already exists when the slot is added.
            tree.AddNode("Benutzerrechte_Root", null);
            tree.AddNode("Benutzerrechte_Name", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Passwort", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Key", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Gastzugang", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Endanwender", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MUC_Betreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessDienstleister", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Lieferanten", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_reserved", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Hersteller", "Benutzerrechte_Root");
            // Each role sub-group gets exactly ten numbered slots, 01 to 10, giving 80 slot
            // entries in total. The four device builders repeat this block with identical text. A
            // change to the count or naming of slots must be made in all four places, or the trees
            // will differ for the same role.
            tree.AddNode("Benutzerrechte_Gastzugang_01", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_02", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_03", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_04", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_05", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_06", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_07", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_08", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_09", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_10", "Benutzerrechte_Gastzugang");
            // Same ten-slot pattern for Endanwender. The suffix is two-digit decimal, so the tenth
            // slot is _10, not the hex _0A used by the meter and PLC loops.
            tree.AddNode("Benutzerrechte_Endanwender_01", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_02", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_03", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_04", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_05", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_06", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_07", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_08", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_09", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_10", "Benutzerrechte_Endanwender");
            // Ten slots for MUC_Betreiber. The parent argument is the full sub-group name,
            // Benutzerrechte_MUC_Betreiber, not the shorter role word.
            tree.AddNode("Benutzerrechte_MUC_Betreiber_01", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_02", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_03", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_04", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_05", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_06", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_07", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_08", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_09", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_10", "Benutzerrechte_MUC_Betreiber");
            // Ten slots for MessStellenBetreiber, with the same mixed-case spelling as its
            // sub-group entry.
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_01", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_02", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_03", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_04", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_05", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_06", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_07", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_08", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_09", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_10", "Benutzerrechte_MessStellenBetreiber");
            // Ten slots for MessDienstleister.
            tree.AddNode("Benutzerrechte_MessDienstleister_01", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_02", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_03", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_04", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_05", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_06", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_07", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_08", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_09", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_10", "Benutzerrechte_MessDienstleister");
            // Ten slots for Lieferanten.
            tree.AddNode("Benutzerrechte_Lieferanten_01", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_02", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_03", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_04", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_05", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_06", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_07", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_08", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_09", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_10", "Benutzerrechte_Lieferanten");
            // The reserved role gets the same ten slots as the others, so all eight roles stay
            // uniform.
            tree.AddNode("Benutzerrechte_reserved_01", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_02", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_03", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_04", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_05", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_06", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_07", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_08", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_09", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_10", "Benutzerrechte_reserved");
            // The last role, Hersteller, closes the rights block with its ten slots.
            tree.AddNode("Benutzerrechte_Hersteller_01", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_02", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_03", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_04", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_05", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_06", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_07", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_08", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_09", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_10", "Benutzerrechte_Hersteller");

            // Eleven User_IF members in one flat list. ManualIP and NetMask each have a second
            // variant with a _2 suffix. The last member is named User_IF_DHCP_IpPoolEnd, without
            // the Srv part used by the entries before it.
            tree.AddNode("User_IF_Root", null);
            tree.AddNode("User_IF_IPsource", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP", "User_IF_Root");
            tree.AddNode("User_IF_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP_2", "User_IF_Root");
            tree.AddNode("User_IF_NetMask_2", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_enable", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_Gateway", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_DNSsrv", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_IpPoolStart", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_IpPoolEnd", "User_IF_Root");

            // List_IF_Root has no members. I3_IF_Root has a single member.
            tree.AddNode("List_IF_Root", null);

            tree.AddNode("I3_IF_Root", null);
            tree.AddNode("I3_IF_ownIP", "I3_IF_Root");

            // Flat entry with no members, present in all four device trees.
            tree.AddNode("ServiceSnapshot", null);

            // Five members that describe the summer/winter time change. The group is identical in
            // all four device trees.
            tree.AddNode("SummerWinter_Root", null);
            tree.AddNode("OffsetOfCurrentTime_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MonthOfTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfMonthForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfWeekForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MinuteOfDayForTimeChange_SummerWinter", "SummerWinter_Root");

            // Flat entry found only in the DC_GPRS tree.
            tree.AddNode("SweepMirror", null);

            // A top-level entry here with no members. In the meter tree, a similarly named
            // TransportEigenschaftenPushVorgaenge_Root is instead a group with five members. The
            // two names are different entries and must not be merged.
            tree.AddNode("TransportEigenschaftenPushVorgaenge_SignedValues", null);

            // These three interface branches are added only in the MdmCentralQuanoRex edition. The
            // same block appears in the data concentrator, PLC, GPRS and LAN/DSL trees, so any
            // change here must be repeated in all four.
            if (VersionInfo.ToolType == CommonData.eToolType.MdmCentralQuanoRex) {
                // First of three groups, each built as a root with a null parent followed by its
                // members.
                tree.AddNode("BJSQI_Root", null);
                tree.AddNode("BJSQI_Schnittstelle_aktiv", "BJSQI_Root");
                tree.AddNode("BJSQI_Port", "BJSQI_Root");
                tree.AddNode("BJSQI_Dauer_Verbindungsaufbau", "BJSQI_Root");

                // Second group, with three members, two of which hold port values.
                tree.AddNode("BJXQI_Root", null);
                tree.AddNode("BJXQI_Schnittstelle_aktiv", "BJXQI_Root");
                tree.AddNode("BJXQI_Http_Port", "BJXQI_Root");
                tree.AddNode("BJXQI_Https_Port", "BJXQI_Root");

                // Third and largest group, with eight members.
                tree.AddNode("BJBSQI_Root", null);
                tree.AddNode("BJBSQI_Schnittstelle_aktiv", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Username", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Passwort", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Displays", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MeterInfo", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedCollectors", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedMeters", "BJBSQI_Root");
                tree.AddNode("BJBSQI_KNX_RF_Id", "BJBSQI_Root");
            }

            // The key is eDeviceType.DC_GPRS, not GPRS; the GPRS builder uses a key of its own.
            // Add throws ArgumentException if the key is already present, which cannot happen when
            // the constructor calls each builder once on a new dictionary.
            DeviceTrees.Add( eDeviceType.DC_GPRS, tree);
        }

        /// <summary>
        /// Builds the tree stored under eDeviceType.PLC. It has no GSM, GPRS, LAN/DSL or
        /// PushSecurity groups. It is the only tree with the rule, season, day-program and tariff
        /// lists, which are filled by counting loops rather than written out by hand. The
        /// MUC_Version argument does not change its content.
        /// </summary>
        private void Build_PLC_Tree(string MUC_Version)
        {
            // A new tree for this key. The shared leading entries below match the DC_GPRS builder
            // word for word, but they are written out again here rather than taken from there.
            AccessObisRights tree = new AccessObisRights();
            // The same six top-level MUC entries as in the other device trees, in the same order.
            tree.AddNode("MUC_Betriebssekundenzaehler", null);
            tree.AddNode("MUC_Statuswort", null);
            tree.AddNode("MUC_UTC_Time", null);
            tree.AddNode("MUC_Betriebslogbuch_Periode", null);
            tree.AddNode("MUC_Time_Offset", null);
            tree.AddNode("MUC_Betriebslogbuch_Root", null);
            // WAN_Param, WAN_IF and then IPT groups follow. The GSM and GPRS groups that come
            // between WAN_IF and IPT in the DC_GPRS tree are left out of this tree.
            tree.AddNode("WAN_Param_Root", null);
            tree.AddNode("WAN_Param_RebootPeriod", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxInterMsgTimeout", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxCloseOpenTimeout", "WAN_Param_Root");
            tree.AddNode("WAN_IF_Root", null);
            tree.AddNode("WAN_IF_Name", "WAN_IF_Root");
            tree.AddNode("WAN_IF_FwVers", "WAN_IF_Root");
            tree.AddNode("IPT_Status_Root", null);
            tree.AddNode("IPT_Status_DstIP", "IPT_Status_Root");
            tree.AddNode("IPT_Status_DstPort", "IPT_Status_Root");
            tree.AddNode("IPT_Status_SrcPort", "IPT_Status_Root");
            tree.AddNode("IPT_Param_Root", null);
            tree.AddNode("IPT_Param_Primary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Primary_DstIP", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_DstPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_ScrPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Username", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Password", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Secondary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Secondary_DstIP", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_DstPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_ScrPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Username", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Password", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_TCP_Timeout", "IPT_Param_Root");
            tree.AddNode("IPT_Param_TCP_RepeatCnt", "IPT_Param_Root");

            // PLC_Dyn keeps all five members. PLC_Root here has only two members, compared with
            // twelve in the DC_GPRS tree.
            tree.AddNode("PLC_Dyn_Root", null);
            tree.AddNode("PLC_Dyn_DSN", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_DeviceNode_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_ParentNode_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_NW_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_SigQ", "PLC_Dyn_Root");
            tree.AddNode("PLC_Root", null);
            tree.AddNode("PLC_UtilityID", "PLC_Root");
            tree.AddNode("PLC_Sendeleistung", "PLC_Root");
            // WMBUS parameter and status groups, identical to the other device trees.
            tree.AddNode("WMBUS_Param_Root", null);
            tree.AddNode("WMBUS_Param_Protocol", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_S_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_T_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_RebootPeriod", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_Sendeleistung", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxInterMsgTimeout", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxCloseOpenTimeout", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Status_Root", null);
            tree.AddNode("WMBUS_Status_Manufacturer", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_AdapterID", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_FW_Version", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_HW_Version", "WMBUS_Status_Root");
            // Sensor and reset roots, as in every device tree.
            tree.AddNode("SichtbareSensoren_Root", null);
            tree.AddNode("AktiveSensoren_Root", null);
            tree.AddNode("ActivateSensor_Root", null);
            tree.AddNode("DeactivateSensor_Root", null);
            tree.AddNode("DeleteSensor_Root", null);
            tree.AddNode("Kommando_Reset_Root", null);
            // The device identification block, with its FwListe and HWDescr sub-groups, matches
            // the DC_GPRS version. The DC_GPRS-only Transport_Fw entries that come before it there
            // are not present here.
            tree.AddNode("GeraeteIdentifikation_Root", null);
            tree.AddNode("GeraeteIdentifikation_GeraeteKlasse", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_Hersteller", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_ServerID", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_FwListe", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_FwListe_Name", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Version", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_04", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_04", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_HWDescr", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_01", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_02", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_03", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_04", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_05", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_PublicKey", "GeraeteIdentifikation_Root");
            // The firmware and command entries are flat. This builder never adds the
            // MdmUserMuc-only firmware-list roots.
            tree.AddNode("Firmware_Aktivierung", null);
            tree.AddNode("Firmware_Verteilung_Aktivierung", null);
            tree.AddNode("Kommando_Datei_akt_Root", null);
            tree.AddNode("Kommando_App_akt_Root", null);
            // Time and NTP groups, including the lowercase NTP_ServerIP_root member name.
            tree.AddNode("Zeitinformation_Root", null);
            tree.AddNode("Zeitinformation_UTC", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_BSK", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_Offset", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_UTC_Sync", "Zeitinformation_Root");
            tree.AddNode("NTP_Root", null);
            tree.AddNode("NTP_ServerIP_root", "NTP_Root");
            tree.AddNode("NTP_ServerPort", "NTP_Root");
            tree.AddNode("NTP_Enable", "NTP_Root");
            // Datensammler_leeren group. After it comes the rights block directly, because this
            // builder has no PushSecurity group for any tool type.
            tree.AddNode("Datensammler_leeren_Root", null);
            tree.AddNode("Datensammler_leeren_SrvID", "Datensammler_leeren_Root");
            tree.AddNode("Datensammler_leeren_ID", "Datensammler_leeren_Root");
            // Rights block identical to the DC_GPRS one: three direct members, eight role
            // sub-groups, and ten slots for each role.
            tree.AddNode("Benutzerrechte_Root", null);
            tree.AddNode("Benutzerrechte_Name", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Passwort", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Key", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Gastzugang", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Endanwender", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MUC_Betreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessDienstleister", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Lieferanten", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_reserved", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Hersteller", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Gastzugang_01", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_02", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_03", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_04", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_05", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_06", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_07", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_08", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_09", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_10", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Endanwender_01", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_02", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_03", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_04", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_05", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_06", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_07", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_08", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_09", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_10", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_01", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_02", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_03", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_04", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_05", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_06", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_07", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_08", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_09", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_10", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_01", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_02", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_03", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_04", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_05", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_06", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_07", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_08", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_09", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_10", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessDienstleister_01", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_02", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_03", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_04", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_05", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_06", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_07", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_08", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_09", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_10", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_Lieferanten_01", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_02", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_03", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_04", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_05", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_06", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_07", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_08", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_09", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_10", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_reserved_01", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_02", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_03", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_04", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_05", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_06", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_07", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_08", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_09", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_10", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_Hersteller_01", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_02", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_03", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_04", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_05", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_06", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_07", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_08", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_09", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_10", "Benutzerrechte_Hersteller");
            // User interface, list and I3 groups, as in the other device trees.
            tree.AddNode("User_IF_Root", null);
            tree.AddNode("User_IF_IPsource", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP", "User_IF_Root");
            tree.AddNode("User_IF_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP_2", "User_IF_Root");
            tree.AddNode("User_IF_NetMask_2", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_enable", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_Gateway", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_DNSsrv", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_IpPoolStart", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_IpPoolEnd", "User_IF_Root");
            tree.AddNode("List_IF_Root", null);
            tree.AddNode("I3_IF_Root", null);
            tree.AddNode("I3_IF_ownIP", "I3_IF_Root");
            // IF_1107 is three levels deep. Eight plain members sit under IF_1107_Root, and
            // IF_1107_Meter_Root is itself a member of IF_1107_Root with four children of its own.
            // This group, together with IF_EDL below, appears in the PLC, GPRS and LAN/DSL trees
            // but not in the DC_GPRS tree.
            tree.AddNode("IF_1107_Root", null);
            tree.AddNode("IF_1107_Enabled", "IF_1107_Root");
            tree.AddNode("IF_1107_LoopTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_Retries", "IF_1107_Root");
            tree.AddNode("IF_1107_MinTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_MaxAnswerTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_MaxDatabytes", "IF_1107_Root");
            tree.AddNode("IF_1107_RS485", "IF_1107_Root");
            tree.AddNode("IF_1107_ProtocolMode", "IF_1107_Root");
            tree.AddNode("IF_1107_Meter_Root", "IF_1107_Root");
            // The four children here pass IF_1107_Meter_Root as their parent, not IF_1107_Root.
            // Among them, IF_1107_MeterId has no underscore between Meter and Id, unlike its
            // neighbours.
            tree.AddNode("IF_1107_Meter_Node", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_MeterId", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_Meter_Baud", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_Meter_Address", "IF_1107_Meter_Root");
            // Two EDL members below IF_EDL_Root.
            tree.AddNode("IF_EDL_Root", null);
            tree.AddNode("IF_EDL_ProtocolMode", "IF_EDL_Root");
            tree.AddNode("IF_EDL_Baudrate", "IF_EDL_Root");

            // ServiceSnapshot and the summer/winter group, as in the other device trees.
            tree.AddNode("ServiceSnapshot", null);

            tree.AddNode("SummerWinter_Root", null);
            tree.AddNode("OffsetOfCurrentTime_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MonthOfTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfMonthForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfWeekForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MinuteOfDayForTimeChange_SummerWinter", "SummerWinter_Root");

            // The first two entries are flat with no members. Each list after them is a root entry
            // added with a null parent, followed by a loop that adds numbered members under that
            // root.
            tree.AddNode("Aktion_Aktionsbeschreibungen_Root", null);
            tree.AddNode("Rules_RuleDefList_Root", null);
            tree.AddNode("Rules_Rulelist_Root", null);
            // The loop runs i from 0x01 to 0x0F inclusive, which gives 15 members. The suffix is
            // formatted with "X2", that is uppercase hex padded to two digits: i=1 gives
            // Rules_RuleSet_01, i=10 gives Rules_RuleSet_0A, and i=15 gives Rules_RuleSet_0F. A
            // lookup for a decimal-style name such as Rules_RuleSet_10 does not match any member.
            for (int i = 0x01; i <= 0x0F; i++)
                tree.AddNode("Rules_RuleSet_" + i.ToString("X2"), "Rules_Rulelist_Root");
            tree.AddNode("Rules_Seasonprogram_Root", null);
            // The loop runs 0x01 to 0x32, which is 1 to 50, giving 50 season-program members. With
            // "X2": i=9 gives _09, i=26 gives _1A, and the last, i=50, gives _32. The suffix
            // therefore looks decimal only up to _09.
            for (int i = 0x01; i <= 0x32; i++)
                tree.AddNode("Rules_Seasonprogram_" + i.ToString("X2"), "Rules_Seasonprogram_Root");
            tree.AddNode("Rules_Saison_Liste_Tagesprogramme", null);
            // Same 50-step hex loop for the day programs, so the members run from
            // Rules_Tagesprogramm_01 to Rules_Tagesprogramm_32. Their root is
            // Rules_Saison_Liste_Tagesprogramme, whose name has no _Root suffix.
            for (int i = 0x01; i <= 0x32; i++)
                tree.AddNode("Rules_Tagesprogramm_" + i.ToString("X2"), "Rules_Saison_Liste_Tagesprogramme");
            tree.AddNode("Rules_Saison_Liste_Tarife", null);
            // Another 50 hex-numbered members, running from Rules_Saison_Tarif_01 to
            // Rules_Saison_Tarif_32, under the Rules_Saison_Liste_Tarife root.
            for (int i = 0x01; i <= 0x32; i++)
                tree.AddNode("Rules_Saison_Tarif_" + i.ToString("X2"), "Rules_Saison_Liste_Tarife");
            tree.AddNode("Rules_Saison_Tag_Regel_Root", null);
            // The last 50-member loop. It has the same bounds as the three loops before it, so a
            // change to the count of season entries means changing all four bounds.
            for (int i = 0x01; i <= 0x32; i++)
                tree.AddNode("Rules_Saison_Tag_Aktion_" + i.ToString("X2"), "Rules_Saison_Tag_Regel_Root");

            // Same optional interface groups and the same eToolType.MdmCentralQuanoRex condition
            // as at the end of the DC_GPRS builder.
            if (VersionInfo.ToolType == CommonData.eToolType.MdmCentralQuanoRex) {
                tree.AddNode("BJSQI_Root", null);
                tree.AddNode("BJSQI_Schnittstelle_aktiv", "BJSQI_Root");
                tree.AddNode("BJSQI_Port", "BJSQI_Root");
                tree.AddNode("BJSQI_Dauer_Verbindungsaufbau", "BJSQI_Root");

                tree.AddNode("BJXQI_Root", null);
                tree.AddNode("BJXQI_Schnittstelle_aktiv", "BJXQI_Root");
                tree.AddNode("BJXQI_Http_Port", "BJXQI_Root");
                tree.AddNode("BJXQI_Https_Port", "BJXQI_Root");

                tree.AddNode("BJBSQI_Root", null);
                tree.AddNode("BJBSQI_Schnittstelle_aktiv", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Username", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Passwort", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Displays", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MeterInfo", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedCollectors", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedMeters", "BJBSQI_Root");
                tree.AddNode("BJBSQI_KNX_RF_Id", "BJBSQI_Root");
            }

            // Stores the PLC tree under its own key. Add throws if eDeviceType.PLC is already
            // present in DeviceTrees.
            DeviceTrees.Add(eDeviceType.PLC, tree);
        }

        /// <summary>
        /// Builds the tree stored under eDeviceType.GPRS. It keeps the GSM and GPRS groups of the
        /// DC_GPRS tree but has no PLC or LAN/DSL groups of any kind. It adds the IF_1107 and
        /// IF_EDL groups, and adds PushSecurity for eToolType.MdmUserMuc. The MUC_Version argument
        /// does not change its content.
        /// </summary>
        private void Build_GPRS_Tree(string MUC_Version)
        {
            AccessObisRights tree = new AccessObisRights();
            // Same six leading MUC entries as the other device trees.
            tree.AddNode("MUC_Betriebssekundenzaehler", null);
            tree.AddNode("MUC_Statuswort", null);
            tree.AddNode("MUC_UTC_Time", null);
            tree.AddNode("MUC_Betriebslogbuch_Periode", null);
            tree.AddNode("MUC_Time_Offset", null);
            tree.AddNode("MUC_Betriebslogbuch_Root", null);
            // WAN groups, followed directly by GSM. This tree has no version gate, so every entry
            // up to the PushSecurity check is always added.
            tree.AddNode("WAN_Param_Root", null);
            tree.AddNode("WAN_Param_RebootPeriod", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxInterMsgTimeout", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxCloseOpenTimeout", "WAN_Param_Root");
            tree.AddNode("WAN_IF_Root", null);
            tree.AddNode("WAN_IF_Name", "WAN_IF_Root");
            tree.AddNode("WAN_IF_FwVers", "WAN_IF_Root");
            // GSM and GPRS groups copied from the DC_GPRS builder, including the ten ProviderId
            // and ten allowedProviders members.
            tree.AddNode("GSM_Root", null);
            tree.AddNode("GSM_Pin", "GSM_Root");
            tree.AddNode("GSM_Betriebsart", "GSM_Root");
            tree.AddNode("GSM_BearerService", "GSM_Root");
            tree.AddNode("GSM_QoS", "GSM_Root");
            tree.AddNode("GSM_MaxConnectTime", "GSM_Root");
            tree.AddNode("GSM_MaxIdleTime", "GSM_Root");
            tree.AddNode("GSM_MaxRing", "GSM_Root");
            tree.AddNode("GPRS_ProviderParam_Root", null);
            tree.AddNode("GPRS_ProviderParam_PPP_Username", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_PPP_Password", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_APN", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_DNS1", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_DNS2", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_DNS3", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_01", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_02", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_03", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_04", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_05", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_06", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_07", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_08", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_09", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_ProviderParam_ProviderId_10", "GPRS_ProviderParam_Root");
            tree.AddNode("GPRS_allowedProviders_Root", null);
            tree.AddNode("GPRS_allowedProviders_01", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_02", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_03", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_04", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_05", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_06", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_07", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_08", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_09", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_allowedProviders_10", "GPRS_allowedProviders_Root");
            tree.AddNode("GPRS_Dyn_Root", null);
            tree.AddNode("GPRS_Dyn_ProviderID_APN", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_ProviderID_Net", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_OwnIP", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_DNS1", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_DNS2", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_DNS3", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_CID", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_LAC", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_CSQ", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_IMSI", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_IMEI", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_ICC", "GPRS_Dyn_Root");
            tree.AddNode("GPRS_Dyn_OwnNumber", "GPRS_Dyn_Root");
            // IPT status and the three-level IPT parameter group. Both are unchanged from the
            // other device trees.
            tree.AddNode("IPT_Status_Root", null);
            tree.AddNode("IPT_Status_DstIP", "IPT_Status_Root");
            tree.AddNode("IPT_Status_DstPort", "IPT_Status_Root");
            tree.AddNode("IPT_Status_SrcPort", "IPT_Status_Root");
            tree.AddNode("IPT_Param_Root", null);
            tree.AddNode("IPT_Param_Primary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Primary_DstIP", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_DstPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_ScrPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Username", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Password", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Secondary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Secondary_DstIP", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_DstPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_ScrPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Username", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Password", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_TCP_Timeout", "IPT_Param_Root");
            tree.AddNode("IPT_Param_TCP_RepeatCnt", "IPT_Param_Root");
            // WMBUS groups come straight after IPT. The PLC_Dyn and PLC_Root groups, which the
            // DC_GPRS and LAN/DSL trees place here, are absent from this tree.
            tree.AddNode("WMBUS_Param_Root", null);
            tree.AddNode("WMBUS_Param_Protocol", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_S_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_T_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_RebootPeriod", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_Sendeleistung", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxInterMsgTimeout", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxCloseOpenTimeout", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Status_Root", null);
            tree.AddNode("WMBUS_Status_Manufacturer", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_AdapterID", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_FW_Version", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_HW_Version", "WMBUS_Status_Root");
            tree.AddNode("SichtbareSensoren_Root", null);
            tree.AddNode("AktiveSensoren_Root", null);
            tree.AddNode("ActivateSensor_Root", null);
            tree.AddNode("DeactivateSensor_Root", null);
            tree.AddNode("DeleteSensor_Root", null);
            tree.AddNode("Kommando_Reset_Root", null);
            // Device identification block with both sub-groups, identical to the other device
            // trees.
            tree.AddNode("GeraeteIdentifikation_Root", null);
            tree.AddNode("GeraeteIdentifikation_GeraeteKlasse", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_Hersteller", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_ServerID", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_FwListe", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_FwListe_Name", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Version", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_04", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_04", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_HWDescr", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_01", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_02", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_03", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_04", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_05", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_PublicKey", "GeraeteIdentifikation_Root");
            // Firmware and command entries. As in the PLC tree, there are no MdmUserMuc-only
            // firmware-list roots here.
            tree.AddNode("Firmware_Aktivierung", null);
            tree.AddNode("Firmware_Verteilung_Aktivierung", null);
            tree.AddNode("Kommando_Datei_akt_Root", null);
            tree.AddNode("Kommando_App_akt_Root", null);
            tree.AddNode("Zeitinformation_Root", null);
            tree.AddNode("Zeitinformation_UTC", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_BSK", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_Offset", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_UTC_Sync", "Zeitinformation_Root");
            tree.AddNode("NTP_Root", null);
            tree.AddNode("NTP_ServerIP_root", "NTP_Root");
            tree.AddNode("NTP_ServerPort", "NTP_Root");
            tree.AddNode("NTP_Enable", "NTP_Root");
            tree.AddNode("Datensammler_leeren_Root", null);
            tree.AddNode("Datensammler_leeren_SrvID", "Datensammler_leeren_Root");
            tree.AddNode("Datensammler_leeren_ID", "Datensammler_leeren_Root");
            // PushSecurity group for eToolType.MdmUserMuc, the same three entries as in the
            // DC_GPRS and LAN/DSL builders.
            if (VersionInfo.ToolType == eToolType.MdmUserMuc) {
                tree.AddNode("PushSecurity_Root", null);
                tree.AddNode("PushSecurity_PushTargetName", "PushSecurity_Root");
                tree.AddNode("PushSecurity_AESKey", "PushSecurity_Root");
            }
            // Rights block with eight roles and ten slots each, repeated word for word from the
            // DC_GPRS builder.
            tree.AddNode("Benutzerrechte_Root", null);
            tree.AddNode("Benutzerrechte_Name", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Passwort", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Key", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Gastzugang", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Endanwender", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MUC_Betreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessDienstleister", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Lieferanten", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_reserved", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Hersteller", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Gastzugang_01", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_02", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_03", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_04", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_05", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_06", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_07", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_08", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_09", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_10", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Endanwender_01", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_02", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_03", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_04", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_05", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_06", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_07", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_08", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_09", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_10", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_01", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_02", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_03", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_04", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_05", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_06", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_07", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_08", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_09", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_10", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_01", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_02", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_03", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_04", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_05", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_06", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_07", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_08", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_09", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_10", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessDienstleister_01", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_02", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_03", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_04", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_05", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_06", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_07", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_08", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_09", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_10", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_Lieferanten_01", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_02", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_03", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_04", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_05", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_06", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_07", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_08", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_09", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_10", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_reserved_01", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_02", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_03", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_04", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_05", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_06", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_07", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_08", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_09", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_10", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_Hersteller_01", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_02", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_03", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_04", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_05", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_06", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_07", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_08", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_09", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_10", "Benutzerrechte_Hersteller");
            // User interface, list and I3 groups as in the other device trees.
            tree.AddNode("User_IF_Root", null);
            tree.AddNode("User_IF_IPsource", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP", "User_IF_Root");
            tree.AddNode("User_IF_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP_2", "User_IF_Root");
            tree.AddNode("User_IF_NetMask_2", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_enable", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_Gateway", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_DNSsrv", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_IpPoolStart", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_IpPoolEnd", "User_IF_Root");
            tree.AddNode("List_IF_Root", null);
            tree.AddNode("I3_IF_Root", null);
            tree.AddNode("I3_IF_ownIP", "I3_IF_Root");
            // IF_1107 group with its nested IF_1107_Meter_Root sub-group, the same as in the PLC
            // tree.
            tree.AddNode("IF_1107_Root", null);
            tree.AddNode("IF_1107_Enabled", "IF_1107_Root");
            tree.AddNode("IF_1107_LoopTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_Retries", "IF_1107_Root");
            tree.AddNode("IF_1107_MinTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_MaxAnswerTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_MaxDatabytes", "IF_1107_Root");
            tree.AddNode("IF_1107_RS485", "IF_1107_Root");
            tree.AddNode("IF_1107_ProtocolMode", "IF_1107_Root");
            tree.AddNode("IF_1107_Meter_Root", "IF_1107_Root");
            tree.AddNode("IF_1107_Meter_Node", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_MeterId", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_Meter_Baud", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_Meter_Address", "IF_1107_Meter_Root");
            // EDL group with two members.
            tree.AddNode("IF_EDL_Root", null);
            tree.AddNode("IF_EDL_ProtocolMode", "IF_EDL_Root");
            tree.AddNode("IF_EDL_Baudrate", "IF_EDL_Root");

            // Snapshot and summer/winter entries, followed by the flat SignedValues entry. The PLC
            // tree does not have SignedValues.
            tree.AddNode("ServiceSnapshot", null);

            tree.AddNode("SummerWinter_Root", null);
            tree.AddNode("OffsetOfCurrentTime_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MonthOfTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfMonthForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfWeekForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MinuteOfDayForTimeChange_SummerWinter", "SummerWinter_Root");

            // Flat entry with no members, the same as in the DC_GPRS and LAN/DSL trees.
            tree.AddNode("TransportEigenschaftenPushVorgaenge_SignedValues", null);

            // Optional interface groups under the eToolType.MdmCentralQuanoRex condition, with the
            // same entries as in the other device builders.
            if (VersionInfo.ToolType == CommonData.eToolType.MdmCentralQuanoRex) {
                tree.AddNode("BJSQI_Root", null);
                tree.AddNode("BJSQI_Schnittstelle_aktiv", "BJSQI_Root");
                tree.AddNode("BJSQI_Port", "BJSQI_Root");
                tree.AddNode("BJSQI_Dauer_Verbindungsaufbau", "BJSQI_Root");

                tree.AddNode("BJXQI_Root", null);
                tree.AddNode("BJXQI_Schnittstelle_aktiv", "BJXQI_Root");
                tree.AddNode("BJXQI_Http_Port", "BJXQI_Root");
                tree.AddNode("BJXQI_Https_Port", "BJXQI_Root");

                tree.AddNode("BJBSQI_Root", null);
                tree.AddNode("BJBSQI_Schnittstelle_aktiv", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Username", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Passwort", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Displays", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MeterInfo", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedCollectors", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedMeters", "BJBSQI_Root");
                tree.AddNode("BJBSQI_KNX_RF_Id", "BJBSQI_Root");
            }

            // Stores the tree under eDeviceType.GPRS, a key separate from DC_GPRS used for the
            // first tree.
            DeviceTrees.Add(eDeviceType.GPRS, tree);
        }

        /// <summary>
        /// Builds the tree stored under eDeviceType.LANDSL. It adds the LAN/DSL groups without the
        /// version check used in the DC_GPRS builder, keeps PLC_Dyn and the short two-member
        /// PLC_Root, and has no GSM or GPRS groups. It includes IF_1107, IF_EDL and SignedValues,
        /// and PushSecurity for eToolType.MdmUserMuc. The MUC_Version argument does not change its
        /// content.
        /// </summary>
        private void Build_LANDSL_Tree(string MUC_Version)
        {
            AccessObisRights tree = new AccessObisRights();
            // Same six leading MUC entries as the other device trees.
            tree.AddNode("MUC_Betriebssekundenzaehler", null);
            tree.AddNode("MUC_Statuswort", null);
            tree.AddNode("MUC_UTC_Time", null);
            tree.AddNode("MUC_Betriebslogbuch_Periode", null);
            tree.AddNode("MUC_Time_Offset", null);
            tree.AddNode("MUC_Betriebslogbuch_Root", null);
            tree.AddNode("WAN_Param_Root", null);
            tree.AddNode("WAN_Param_RebootPeriod", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxInterMsgTimeout", "WAN_Param_Root");
            tree.AddNode("WAN_Param_MaxCloseOpenTimeout", "WAN_Param_Root");
            tree.AddNode("WAN_IF_Root", null);
            tree.AddNode("WAN_IF_Name", "WAN_IF_Root");
            tree.AddNode("WAN_IF_FwVers", "WAN_IF_Root");
            // IPT groups, unchanged from the other device trees.
            tree.AddNode("IPT_Status_Root", null);
            tree.AddNode("IPT_Status_DstIP", "IPT_Status_Root");
            tree.AddNode("IPT_Status_DstPort", "IPT_Status_Root");
            tree.AddNode("IPT_Status_SrcPort", "IPT_Status_Root");
            tree.AddNode("IPT_Param_Root", null);
            tree.AddNode("IPT_Param_Primary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Primary_DstIP", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_DstPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_ScrPort", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Username", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Primary_Password", "IPT_Param_Primary_Root");
            tree.AddNode("IPT_Param_Secondary_Root", "IPT_Param_Root");
            tree.AddNode("IPT_Param_Secondary_DstIP", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_DstPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_ScrPort", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Username", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_Secondary_Password", "IPT_Param_Secondary_Root");
            tree.AddNode("IPT_Param_TCP_Timeout", "IPT_Param_Root");
            tree.AddNode("IPT_Param_TCP_RepeatCnt", "IPT_Param_Root");
            // Always added here, whatever MUC_Version is. The DC_GPRS builder adds this same group
            // only when the version comparison against "2.200" is not negative.
            tree.AddNode("LAN_DSL_Root", null);
            tree.AddNode("LAN_DSL_RechnerName", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_DNS1", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_DNS2", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_DNS3", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_OwnIP", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_SubMask", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_GatewayIP", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_DHCP_Enabled", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_PPPoE_Enabled", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_ICMP_Response", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_PPPoE_Username", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_PPPoE_Passwort", "LAN_DSL_Root");
            tree.AddNode("LAN_DSL_PPPoE_Modus", "LAN_DSL_Root");
            // Separate top-level dynamic group with two members, as in the DC_GPRS tree.
            tree.AddNode("LAN_DSL_Dyn_Root", null);
            tree.AddNode("LAN_DSL_Dyn_SubMask", "LAN_DSL_Dyn_Root");
            tree.AddNode("LAN_DSL_Dyn_GatewayIP", "LAN_DSL_Dyn_Root");
            // PLC_Dyn with all five members. PLC_Root with only its first two members, matching
            // the PLC tree rather than the twelve-member DC_GPRS list.
            tree.AddNode("PLC_Dyn_Root", null);
            tree.AddNode("PLC_Dyn_DSN", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_DeviceNode_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_ParentNode_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_NW_ID", "PLC_Dyn_Root");
            tree.AddNode("PLC_Dyn_SigQ", "PLC_Dyn_Root");
            tree.AddNode("PLC_Root", null);
            tree.AddNode("PLC_UtilityID", "PLC_Root");
            tree.AddNode("PLC_Sendeleistung", "PLC_Root");
            // WMBUS groups and the sensor and reset roots, shared unchanged with the other device
            // trees.
            tree.AddNode("WMBUS_Param_Root", null);
            tree.AddNode("WMBUS_Param_Protocol", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_S_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_T_Mode_Duration", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_RebootPeriod", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_Sendeleistung", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxInterMsgTimeout", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Param_MaxCloseOpenTimeout", "WMBUS_Param_Root");
            tree.AddNode("WMBUS_Status_Root", null);
            tree.AddNode("WMBUS_Status_Manufacturer", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_AdapterID", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_FW_Version", "WMBUS_Status_Root");
            tree.AddNode("WMBUS_Status_HW_Version", "WMBUS_Status_Root");
            tree.AddNode("SichtbareSensoren_Root", null);
            tree.AddNode("AktiveSensoren_Root", null);
            tree.AddNode("ActivateSensor_Root", null);
            tree.AddNode("DeactivateSensor_Root", null);
            tree.AddNode("DeleteSensor_Root", null);
            tree.AddNode("Kommando_Reset_Root", null);
            // Device identification block with the FwListe and HWDescr sub-groups.
            tree.AddNode("GeraeteIdentifikation_Root", null);
            tree.AddNode("GeraeteIdentifikation_GeraeteKlasse", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_Hersteller", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_ServerID", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_FwListe", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_FwListe_Name", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Version", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_FW_04", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_01", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_02", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_03", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_FwListe_Info_aktiv_04", "GeraeteIdentifikation_FwListe");
            tree.AddNode("GeraeteIdentifikation_HWDescr", "GeraeteIdentifikation_Root");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_01", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_02", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_03", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_04", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_HWDescr_FreeText_05", "GeraeteIdentifikation_HWDescr");
            tree.AddNode("GeraeteIdentifikation_PublicKey", "GeraeteIdentifikation_Root");
            // Firmware, command, time, NTP and Datensammler_leeren entries, in the same order as
            // in the GPRS builder.
            tree.AddNode("Firmware_Aktivierung", null);
            tree.AddNode("Firmware_Verteilung_Aktivierung", null);
            tree.AddNode("Kommando_Datei_akt_Root", null);
            tree.AddNode("Kommando_App_akt_Root", null);
            tree.AddNode("Zeitinformation_Root", null);
            tree.AddNode("Zeitinformation_UTC", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_BSK", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_Offset", "Zeitinformation_Root");
            tree.AddNode("Zeitinformation_UTC_Sync", "Zeitinformation_Root");
            tree.AddNode("NTP_Root", null);
            tree.AddNode("NTP_ServerIP_root", "NTP_Root");
            tree.AddNode("NTP_ServerPort", "NTP_Root");
            tree.AddNode("NTP_Enable", "NTP_Root");
            tree.AddNode("Datensammler_leeren_Root", null);
            tree.AddNode("Datensammler_leeren_SrvID", "Datensammler_leeren_Root");
            tree.AddNode("Datensammler_leeren_ID", "Datensammler_leeren_Root");
            // PushSecurity for eToolType.MdmUserMuc, as in the DC_GPRS and GPRS builders.
            if (VersionInfo.ToolType == eToolType.MdmUserMuc) {
                tree.AddNode("PushSecurity_Root", null);
                tree.AddNode("PushSecurity_PushTargetName", "PushSecurity_Root");
                tree.AddNode("PushSecurity_AESKey", "PushSecurity_Root");
            }

            // Rights block: eight role sub-groups with ten slots each, identical to the other
            // three device builders.
            tree.AddNode("Benutzerrechte_Root", null);
            tree.AddNode("Benutzerrechte_Name", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Passwort", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Key", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Gastzugang", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Endanwender", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MUC_Betreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_MessDienstleister", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Lieferanten", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_reserved", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Hersteller", "Benutzerrechte_Root");
            tree.AddNode("Benutzerrechte_Gastzugang_01", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_02", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_03", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_04", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_05", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_06", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_07", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_08", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_09", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Gastzugang_10", "Benutzerrechte_Gastzugang");
            tree.AddNode("Benutzerrechte_Endanwender_01", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_02", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_03", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_04", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_05", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_06", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_07", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_08", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_09", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_Endanwender_10", "Benutzerrechte_Endanwender");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_01", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_02", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_03", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_04", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_05", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_06", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_07", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_08", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_09", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MUC_Betreiber_10", "Benutzerrechte_MUC_Betreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_01", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_02", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_03", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_04", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_05", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_06", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_07", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_08", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_09", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessStellenBetreiber_10", "Benutzerrechte_MessStellenBetreiber");
            tree.AddNode("Benutzerrechte_MessDienstleister_01", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_02", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_03", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_04", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_05", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_06", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_07", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_08", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_09", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_MessDienstleister_10", "Benutzerrechte_MessDienstleister");
            tree.AddNode("Benutzerrechte_Lieferanten_01", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_02", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_03", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_04", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_05", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_06", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_07", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_08", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_09", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_Lieferanten_10", "Benutzerrechte_Lieferanten");
            tree.AddNode("Benutzerrechte_reserved_01", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_02", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_03", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_04", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_05", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_06", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_07", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_08", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_09", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_reserved_10", "Benutzerrechte_reserved");
            tree.AddNode("Benutzerrechte_Hersteller_01", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_02", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_03", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_04", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_05", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_06", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_07", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_08", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_09", "Benutzerrechte_Hersteller");
            tree.AddNode("Benutzerrechte_Hersteller_10", "Benutzerrechte_Hersteller");
            // User interface, list and I3 groups.
            tree.AddNode("User_IF_Root", null);
            tree.AddNode("User_IF_IPsource", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP", "User_IF_Root");
            tree.AddNode("User_IF_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_ManualIP_2", "User_IF_Root");
            tree.AddNode("User_IF_NetMask_2", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_enable", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_NetMask", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_Gateway", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_DNSsrv", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_Srv_IpPoolStart", "User_IF_Root");
            tree.AddNode("User_IF_DHCP_IpPoolEnd", "User_IF_Root");
            tree.AddNode("List_IF_Root", null);
            tree.AddNode("I3_IF_Root", null);
            tree.AddNode("I3_IF_ownIP", "I3_IF_Root");
            // IF_1107 with its nested meter sub-group, and IF_EDL after it, matching the PLC and
            // GPRS trees.
            tree.AddNode("IF_1107_Root", null);
            tree.AddNode("IF_1107_Enabled", "IF_1107_Root");
            tree.AddNode("IF_1107_LoopTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_Retries", "IF_1107_Root");
            tree.AddNode("IF_1107_MinTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_MaxAnswerTimeout", "IF_1107_Root");
            tree.AddNode("IF_1107_MaxDatabytes", "IF_1107_Root");
            tree.AddNode("IF_1107_RS485", "IF_1107_Root");
            tree.AddNode("IF_1107_ProtocolMode", "IF_1107_Root");
            tree.AddNode("IF_1107_Meter_Root", "IF_1107_Root");
            tree.AddNode("IF_1107_Meter_Node", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_MeterId", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_Meter_Baud", "IF_1107_Meter_Root");
            tree.AddNode("IF_1107_Meter_Address", "IF_1107_Meter_Root");
            tree.AddNode("IF_EDL_Root", null);
            tree.AddNode("IF_EDL_ProtocolMode", "IF_EDL_Root");
            tree.AddNode("IF_EDL_Baudrate", "IF_EDL_Root");

            // Snapshot, summer/winter group and SignedValues entry, the same trailing set as in
            // the GPRS tree.
            tree.AddNode("ServiceSnapshot", null);

            tree.AddNode("SummerWinter_Root", null);
            tree.AddNode("OffsetOfCurrentTime_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MonthOfTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfMonthForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("DayOfWeekForTimeChange_SummerWinter", "SummerWinter_Root");
            tree.AddNode("MinuteOfDayForTimeChange_SummerWinter", "SummerWinter_Root");

            tree.AddNode("TransportEigenschaftenPushVorgaenge_SignedValues", null);

            // Optional interface groups for eToolType.MdmCentralQuanoRex, the last of the four
            // repeated copies.
            if (VersionInfo.ToolType == CommonData.eToolType.MdmCentralQuanoRex) {
                tree.AddNode("BJSQI_Root", null);
                tree.AddNode("BJSQI_Schnittstelle_aktiv", "BJSQI_Root");
                tree.AddNode("BJSQI_Port", "BJSQI_Root");
                tree.AddNode("BJSQI_Dauer_Verbindungsaufbau", "BJSQI_Root");

                tree.AddNode("BJXQI_Root", null);
                tree.AddNode("BJXQI_Schnittstelle_aktiv", "BJXQI_Root");
                tree.AddNode("BJXQI_Http_Port", "BJXQI_Root");
                tree.AddNode("BJXQI_Https_Port", "BJXQI_Root");

                tree.AddNode("BJBSQI_Root", null);
                tree.AddNode("BJBSQI_Schnittstelle_aktiv", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Username", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Passwort", "BJBSQI_Root");
                tree.AddNode("BJBSQI_Displays", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MeterInfo", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedCollectors", "BJBSQI_Root");
                tree.AddNode("BJBSQI_MappedMeters", "BJBSQI_Root");
                tree.AddNode("BJBSQI_KNX_RF_Id", "BJBSQI_Root");
            }

            // Stores the tree under eDeviceType.LANDSL.
            DeviceTrees.Add(eDeviceType.LANDSL, tree);
        }

        /// <summary>
        /// Builds the tree stored under eDeviceType.Meter. It uses a different set of groups from
        /// the four device trees: push transport properties, data collector, data mirror and
        /// measurement-point entries. It depends on neither MUC_Version nor VersionInfo.ToolType,
        /// so every instance gets the same meter tree.
        /// </summary>
        private void Build_Meter_Tree(string MUC_Version)
        {
            AccessObisRights tree = new AccessObisRights();
            // The only name this tree shares with the device trees. It is a flat entry with no
            // members here.
            tree.AddNode("MUC_Betriebslogbuch_Root", null);
            // A group root with five members. It is a different entry from the flat
            // TransportEigenschaftenPushVorgaenge_SignedValues in the device trees.
            tree.AddNode("TransportEigenschaftenPushVorgaenge_Root", null);
            tree.AddNode("TransportEigenschaftenPushVorgaenge_Intervall", "TransportEigenschaftenPushVorgaenge_Root");
            tree.AddNode("TransportEigenschaftenPushVorgaenge_Delay", "TransportEigenschaftenPushVorgaenge_Root");
            tree.AddNode("TransportEigenschaftenPushVorgaenge_Quelle", "TransportEigenschaftenPushVorgaenge_Root");
            tree.AddNode("TransportEigenschaftenPushVorgaenge_Ziel", "TransportEigenschaftenPushVorgaenge_Root");
            tree.AddNode("TransportEigenschaftenPushVorgaenge_Dienst", "TransportEigenschaftenPushVorgaenge_Root");
            // Five members below Datensammler_Root. This tree has no Datensammler_leeren group.
            tree.AddNode("Datensammler_Root", null);
            tree.AddNode("Datensammler_active", "Datensammler_Root");
            tree.AddNode("Datensammler_PeriodCount", "Datensammler_Root");
            tree.AddNode("Datensammler_Periods", "Datensammler_Root");
            tree.AddNode("Datensammler_Obis_Id", "Datensammler_Root");
            tree.AddNode("Datensammler_Obis_List", "Datensammler_Root");
            // Twelve members below Datenspiegel_Root.
            tree.AddNode("Datenspiegel_Root", null);
            tree.AddNode("Datenspiegel_ServerID", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_GeraeteKlasse", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_Hersteller", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_lastStatus", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_Bitmask", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_averageTime", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_UTC", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_BSK", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_PublicKey", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_AES_Key", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_UserName", "Datenspiegel_Root");
            tree.AddNode("Datenspiegel_Password", "Datenspiegel_Root");
            // Ten flat measurement-point entries, each added with a null parent and no members.
            tree.AddNode("Messstelle_AktuellerDatensatz", null);
            tree.AddNode("Messstelle_Minutenwerte", null);
            tree.AddNode("Messstelle_Viertelstundenwerte", null);
            tree.AddNode("Messstelle_Stundenwerte", null);
            tree.AddNode("Messstelle_Tageswerte", null);
            tree.AddNode("Messstelle_Ereignisspeicher_letzte_2h", null);
            tree.AddNode("Messstelle_Ereignisspeicher_letzte_Woche", null);
            tree.AddNode("Messstelle_EreignisspeicherMonat", null);
            tree.AddNode("Messstelle_EreignisspeicherJahr", null);
            tree.AddNode("Messstelle_Tarif", null);
            // Ten more flat entries, with i from 1 to 10 formatted as "X2". The suffix follows
            // Messstelle_freieRP directly with no underscore: i=1 gives Messstelle_freieRP01, i=9
            // gives Messstelle_freieRP09, and i=10 gives Messstelle_freieRP0A, not
            // Messstelle_freieRP10.
            for (int i = 1; i <= 10; i++ )
                tree.AddNode("Messstelle_freieRP" + i.ToString("X2"), null);

            // Stores the meter tree under eDeviceType.Meter. This is the last of the five keys
            // DeviceTrees holds after construction.
            DeviceTrees.Add(eDeviceType.Meter, tree);
        }
    }
}
