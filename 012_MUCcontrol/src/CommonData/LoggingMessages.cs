using System.Collections.Generic;

namespace CommonData
{
    /// <summary>
    /// The texts of the device's log book events (read from events.csv): per device type and
    /// for the peer addresses, keyed by event code.
    /// </summary>
    public class LoggingMessages
    {
        public Dictionary<eDeviceType, Dictionary<ulong, LogEventText>> LogDefByType = new Dictionary<eDeviceType, Dictionary<ulong, LogEventText>>();
        public Dictionary<ulong, LogEventText> PeerAddress = new Dictionary<ulong, LogEventText>();
    }

    /// <summary>
    /// The description of one log event, per language ID.
    /// </summary>
    public class LogEventText
    {
        public Dictionary<string, string> Description = new Dictionary<string, string>();
    }
}
