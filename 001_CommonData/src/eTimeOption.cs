namespace CommonData
{
    /// <summary>
    /// Verschiedene Optionen für die Werteabfrage
    /// </summary>
    public enum eTimeOption
    {
        /// <summary>
        /// HOUR is zero, the default of an unset field.
        /// </summary>
        HOUR,
        DAY,
        WEEK,
        MONTH,
        INTERVAL,
        /// <summary>
        /// The trailing comma is allowed and adds no member.
        /// </summary>
        LAST,
    }
}
