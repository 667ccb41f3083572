namespace CommonData
{
    /// <summary>
    /// Enum for type of connection source
    /// </summary>
    public enum eConnectionSource
    {
        /// <summary>
        /// UNKNOWN is zero, so it is the default of an unset field.
        /// </summary>
        UNKNOWN,
        LAN,
        IPT,
        MODEM,
        OFFLINE
    }
}
