/*
 * Wraps one unsigned integer, Bitcoding, with no behavior of its own.
 */
namespace CommonData
{
    public class Tag_Wochentag
	{
        public uint Bitcoding;
	}
}
