namespace CommonData
{
    /// <summary>
    /// Modus für die Geräteauswahl am DC
    /// </summary>
    public enum eDeviceTypeSelectionMode
    {
        /// <summary>
        /// Automatic
        /// </summary>
        AUTO,
        /// <summary>
        /// Wartenbezogen
        /// </summary>
        MUC_DC,
        /// <summary>
        /// Gerätebezogen
        /// </summary>
        MUC_GPRS,
        /// <summary>
        /// MUC-App, Wartenbezogen
        /// </summary>
        MUC_PLC,
        /// <summary>
        /// MUC-App, Wartenbezogen
        /// </summary>
        MUC_DSL
    }
}
