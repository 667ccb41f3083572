namespace CommonData
{
    /// <summary>
    /// Verschiedene Gerätetypen
    /// </summary>
    public enum eDeviceType
    {
        /// <summary>
        /// UNKNOWN is zero and is the default of an unset field.
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// Auth-Modem
        /// </summary>
        ATT_AUTH,
        /// <summary>
        /// Identifikations- (GMOD-) Modem
        /// </summary>
        ATT_SID,
        /// <summary>
        /// Sonstiges
        /// </summary>
        ATT_MISC,
        /// <summary>
        /// Plain meter device, with no further kind given.
        /// </summary>
        Meter,
        /// <summary>
        /// DC-GPRS
        /// </summary>
        DC_GPRS,
        /// <summary>
        /// GPRS-Gerät (nicht DC)
        /// </summary>
        GPRS,
        /// <summary>
        /// LAN/DSL
        /// </summary>
        LANDSL,
        /// <summary>
        /// PLC-Gerät
        /// </summary>
        PLC,
        /// <summary>
        /// GPRS BJE (= GPRS oder DC-GPRS)
        /// </summary>
        GPRS_BJE,
        /// <summary>
        /// PLC BJE
        /// </summary>
        PLC_BJE,
        /// <summary>
        /// DC panel 7 (has no WAN interface to read: RequestGenerator.Build_Misc_Request)
        /// </summary>
        DCPanel_7,
        /// <summary>
        /// PRIVAVIO control unit (CtrlStatePush treats its push targets apart)
        /// </summary>
        PRIVAVIO_CONTROL,
        // names the program's screens use (012)
        BUSCHJAEGER_GPRS,
        BUSCHJAEGER_PLC,
        DT360,
        DataCollectorWLANCPMUC,
        MUC_DC,
        MUC_TX,
        MUC_TX_plus,
        eDeviceType_MUC_300_DC,
        // names the main window (FormMSCfg) uses (012)
        ORIGA_DC_DEVICE,
        ORIGA_GPRS_DEVICE,
        ORIGA_DSL_ETHERNET_GPRS,
        ORIGA_DSL_ETHERNET,
        ORIGA_PLC_ETHERNET,
        ORIGA_PLC_POTS,
        UNKNOWN_DEVICE,
        DC,
        DSL
    }
}
