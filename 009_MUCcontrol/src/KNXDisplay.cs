using System.Collections.Generic;

using CommonData;

namespace MUCcontrol
{
    public class KNXDisplay
    {
        public int index;            // the index number of this item starting from the topmost item in the display 
        public string KNXId;         // the identity of this item e.g. "KNXId15" 
        public bool active;          // the the Active state of this item (not active by default). 
        public bool edited;          // indicates if this item is edited in the memory 
        public ObisObj obisObj;
        public object refereceObject; // points to any other class object that is needed to obtain further information

        public Dictionary<string, AssignedMeter> assignedMeters; // the indeces and meter identities assigned to this KNXDisplay 

        public KNXDisplay()
        {
            this.assignedMeters = new Dictionary<string, AssignedMeter>();
        }

        /// <summary>
        /// A server id already present is silently ignored, so the first assignment wins and the
        /// stored meter is never replaced.
        /// </summary>
        public void addAssignedMeter(string serverIdOfMeter, AssignedMeter assignedMeter)
        {
            if (this.assignedMeters.ContainsKey(serverIdOfMeter) == false)
            {
                this.assignedMeters.Add(serverIdOfMeter, assignedMeter);
            }
        }

        /// <summary>
        /// Removing an unknown server id is a no-op.
        /// </summary>
        public void removeAssignedMeter(string serverIdOfMeter)
        {
            if (this.assignedMeters.ContainsKey(serverIdOfMeter))
            {
                this.assignedMeters.Remove(serverIdOfMeter);
            }
        }

        /// <summary>
        /// Returns the smallest positive index not used by any display, counting from one; with
        /// indices 1, 2 and 4 in use it returns 3. An empty dictionary yields 1.
        /// </summary>
        public static int getNextKNXDisplayIndex(Dictionary<string, KNXDisplay> knxDisplays)
        {
            bool unique = false;            
            int unused_index;
            int candidate = 0;

            do
            {
                candidate ++; // the candidate is incremented by one every time
                unique = KNXDisplay.isUniqueKNXDisplayIndex(candidate, knxDisplays);					
            } while (!unique);

            unused_index = candidate;

            return unused_index;
        }

        /// <summary>
        /// Unlike the meter checks, every display counts as used here; displays have no
        /// pending-removal flag.
        /// </summary>
        private static bool isUniqueKNXDisplayIndex(int index, Dictionary<string, KNXDisplay> knxDisplays)
        {
            int used_already_count = 0;
            foreach (KNXDisplay item in knxDisplays.Values)
            {
                if (index == item.index)
                {
                    used_already_count ++;
                    break;
                }                
            }
            if (used_already_count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the smallest free index from one upward among this display's assigned meters.
        /// Meters flagged editedToBeRemoved free their index, so with 1 in use and 2 pending
        /// removal it returns 2.
        /// </summary>
        public int getNextAssignedMeterIndex()
        {
            bool unique = false;            
            int unused_index;
            int candidate = 0;

            do
            {
                candidate ++; // the candidate is incremented by one every time
                unique = isUniqueMeterIndex(candidate);					
            } while (!unique);

            unused_index = candidate;

            return unused_index;
        }

        /// <summary>
        /// An index counts as taken only when a meter holds it and is not marked for removal.
        /// </summary>
        private bool isUniqueMeterIndex(int index)
        {
            int used_already_count = 0;
            foreach (AssignedMeter item in this.assignedMeters.Values)
            {
                if ((index == item.index) && (!item.editedToBeRemoved))
                {
                    used_already_count ++;
                    break;
                }                
            }
            if (used_already_count > 0)
            {
                return false;
            }
            return true;
        }
    }
}
