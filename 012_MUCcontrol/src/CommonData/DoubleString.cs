namespace CommonData
{
    /// <summary>
    /// A pair of texts, e.g. a server ID and an OBIS path of it.
    /// </summary>
    public class DoubleString
    {
        public string s1;
        public string s2;
    }
}
