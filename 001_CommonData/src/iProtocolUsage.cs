namespace CommonData
{
    /// <summary>
    /// Enum für die Kennung der Protokollanforderung
    /// </summary>
    public enum iProtocolUsage
    {
        /// <summary>
        /// Zero, so an unset value means TSC protocol, not UNKOWN.
        /// </summary>
        USE_PROTOCOL_TSC,
        USE_PROTOCOL_IPT,
        USE_SCRAMBLED_LOGIN,
        USE_PUBLIC_LOGIN,
        /// <summary>
        /// Spelled as written; it is the last value, not the default.
        /// </summary>
        UNKOWN
    }
}
