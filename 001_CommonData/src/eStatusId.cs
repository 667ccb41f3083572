namespace CommonData
{
    /// <summary>
    /// Status des DC-Objekts, vorgesehen für die Instanzen von der UserControl
    /// </summary>
    public enum eStatusId
    {
        /// <summary>
        /// Vorlage wurde noch nicht geöffnet
        /// </summary>
        Idle,
        /// <summary>
        /// Verbindungsparameter wurden noch nicht angegeben
        /// </summary>
        NoLoginData,
        /// <summary>
        /// Ezähler-Parameter wurden noch nicht angegeben
        /// </summary>
        NoParameterData,
        /// <summary>
        /// No note; sits between the parameter-missing and initialized states.
        /// </summary>
        NoParameterDataForDC,
        /// <summary>
        /// Vorlage ist geöffnet, Voraussetzung für den Start ist erfüllt
        /// </summary>
        Initialized,
        /// <summary>
        /// Vorlage wird abgearbeitet
        /// </summary>
        Processing,
        /// <summary>
        /// Import
        /// </summary>
        Reading,
        /// <summary>
        /// Unnamed processing stages follow Reading and keep declaration order values.
        /// </summary>
        ProcessingCollectPLCs,
        ProcessingDC,
        ReadingDC,
        /// <summary>
        /// ProcessCompleted and NotAllProcessCompleted are separate end states; PLC import can end
        /// with the latter.
        /// </summary>
        ProcessCompleted,
        /// <summary>
        /// Import, Zustand für PLC für die Beendung eines PLC-Prozesses
        /// </summary>
        NotAllProcessCompleted,
        /// <summary>
        /// Failure states follow here; their order fixes their numeric values.
        /// </summary>
        AttentionFalse,
        NoConnection,
        ConnectionLost,
        LoginRejected,
        ProcessingManagedDevices,
        Connecting,
        ResponseTimeout,
        /// <summary>
        /// Spelled as written; refer to it exactly.
        /// </summary>
        Abbort,
        /// <summary>
        /// @note: Z. Zt. benutzt von DSL-Abarbeiter.
        /// </summary>
        Ignored,
        /// <summary>
        /// Neu angelegt, noch nicht bearbeitet (SMLInteropt.Parameter)
        /// </summary>
        Created
    }
}
