namespace CommonData
{
    /// <summary>
    /// Quellen für die Darstellung der über Import oder MUC gelesenen MDMs
    /// </summary>
    public enum eReadSource
    {
        /// <summary>
        /// UNKNOWN is zero, the default of an unset field.
        /// </summary>
        UNKNOWN,
        IMPORT,
        CACHE,
        /// <summary>
        /// Use readValues from Mucdc
        /// </summary>
        MUC,
        /// <summary>
        /// DEFAULT and NONE are separate values; neither counts as the other.
        /// </summary>
        DEFAULT,
        NONE,
        FAKE,
        USER,
        // sources the program's control states read for (012)
        FILE,
        MIRROR,
        NEW,
        Push,
        WAVENIS,
        normal,
        profile,
        // names the program's screens use (012)
        CHANGING,
        DEFAULT_VALUE,
        Downstream,
        FILESYSTEM_CONNEXION,
        FILESYSTEM_PLC,
        File,
        File_Transfer,
        FullRead,
        MUCTEMPLATESET,
        Manual,
        READING,
        REFRESH,
        RS_FILE,
        RS_FILE_OR_DC,
        RS_REMOTE_nologin_notime,
        SCENARIO,
        StatusRead,
        Timer,
        Upstream,
        XmlImport,
        eRead_From_FW_Wiz,
        eRead_From_Wiz,
        fromCache,
        fromThisPageOnly,
        fromXML,
        fullDJ,
        DEVICE,
        // names the main window (FormMSCfg) uses (012)
        Device,
        Area,
        // names the program's screens use (012)
        Write,
        // names the program's screens use (012)
        MC
    }
}
