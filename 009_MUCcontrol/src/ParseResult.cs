/*
 * Wraps a search list with a response flag and looks up its entries by friendly name.
 */
namespace MUCcontrol
{
    public class ParseResult
    {
        public bool AllValuesHaveResponse;
        public MUCcontrol.SearchList searchList;

        /// <summary>
        /// Yields null for a missing list, a null name or an unknown name.
        /// </summary>
        public ObisObj TryGetObisObj(string friendlyName)
        {
            ObisObj result_;
            if ((searchList != null) && (friendlyName != null) &&
                (searchList.Entry.TryGetValue(friendlyName, out result_)))
            {
                return result_;
            }
            else
            {
                return null;
            }
        }
    }
}
