using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// One meter attached to a KNX display, keyed in the display's dictionary by its server id.
    /// </summary>
    public class AssignedMeter
    {
        public int index;                // the index number of this item starting from zero
        public string serverIdOfMeter;   // the identity of this item (typically the server Id of one of the meters)
        public bool edited;              // indicates if this item is edited in the memory
        /// <summary>
        /// Set instead of deleting, so index searches treat this slot as free while the entry stays
        /// in the dictionary.
        /// </summary>
        public bool editedToBeRemoved;   // this is used when something is removed without yet sending details to MUC and now again wants to be added.

        public AssignedMeter()
        {
        }
    }
}
