using System.Collections.Generic;

using CommonData;

namespace MUCcontrol
{
    public class MeterInfo
    {
        public int index;               // the index number of this item (starting from one)
        public string serverIdOfMeter;  // the identity of this item  
        public string description;      // the description/name of this meter
        public uint type = 1000;        // a mapped type-number, check Languages.maps.bSQIMeterType for mapping values, 1000 is default 
        /// <summary>
        /// Only types 0 to 32 are looked up through Languages; anything else, including the default
        /// 1000, reads as "TBD". The setter discards assignments.
        /// </summary>
        public string typeStr 
        {
            get 
            {
                string text_temp_;
                if ((this.type >= 0) && (this.type <= 32))
                {
                    Languages.bSQIMeterType(this.type, out text_temp_);
                }
                else
                {
                    text_temp_ = "TBD";
                }
                return text_temp_;
            }
            set { }
        }
        public bool edited;             // indicates if this item is edited in the memory
        public bool editedToBeRemoved;  // this is used when something is removed without yet sending details to MUC and now again wants to be added.

        public ObisObj obisObj;
        public object refereceObject; // points to any other class object that is needed to obtain further information        
         
        public MeterInfo()
        {
        }

        /// <summary>
        /// Returns the smallest positive index, from one, that no meter holds except those marked
        /// editedToBeRemoved; with 1 and 3 in use it returns 2.
        /// </summary>
        public static int getNextMeterInfoIndex(Dictionary<string, MeterInfo> meterInfos)
        {
            bool unique = false;            
            int unused_index;
            int candidate = 0;

            do
            {
                candidate ++; // the candidate is incremented by one every time
                unique = isUniqueMeterIndex(candidate, meterInfos);					
            } while (!unique);

            unused_index = candidate;

            return unused_index;
        }

        /// <summary>
        /// A meter pending removal does not block its index, so a re-added meter can reuse it.
        /// </summary>
        private static bool isUniqueMeterIndex(int index, Dictionary<string, MeterInfo> meterInfos)
        {
            int used_already_count = 0;
            foreach (MeterInfo item in meterInfos.Values)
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
