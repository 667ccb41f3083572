namespace CommonData
{
    /// <summary>
    /// Types of apps
    /// </summary>
    public enum eToolType
    {
        /// <summary>
        /// NORMAL is zero, the default of an unset field.
        /// </summary>
        NORMAL,
        BELVERIX,
        NORSANO,
        JALBETIX,
        EXTENDED,
        // editions the access-right trees (009) gate branches on
        MdmUserMuc,
        MdmCentralQuanoRex,
        // names the program's screens use (012)
        MUC_EXTENDED,
        MUC_INDIGO_SMART,
        MUC_LIGHT,
        MUC_SIMPLE,
        MUC_SMALL,
        // names the main window (FormMSCfg) uses (012)
        GenericAlmelix,
        MD7101,
        CMi4110,
        CMi2110,
        Neutral,
        MuCExtendedConfig,
        MetPhaseAdjustment,
        MTE8042
    }
}
