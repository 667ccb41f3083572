namespace CommonData
{
    /// <summary>
    /// One value to write: the FriendlyName names its path in PathList, Value is its text.
    /// </summary>
    public class NameValue
    {
        public string FriendlyName = "";
        public string Value = "";
    }
}
