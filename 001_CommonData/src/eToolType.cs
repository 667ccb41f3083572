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
        EXTENDED
    }
}
