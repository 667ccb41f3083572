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
        USER
    }
}
