namespace CommonData
{
    /// <summary>
    /// A pair of indices, e.g. the season program and the day program of one entry.
    /// </summary>
    public class DoubleInt
    {
        public int i1;
        public int i2;
    }
}
