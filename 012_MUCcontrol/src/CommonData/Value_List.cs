using System.Collections.Generic;

namespace CommonData
{
    /// <summary>
    /// The values a page hands to a write request, keyed by FriendlyName (one entry per name).
    /// </summary>
    public class Value_List
    {
        public Dictionary<string, NameValue> Values = new Dictionary<string, NameValue>();
    }
}
