/*
 * Holds one SummerWinter entry with offset, month, day fields, minOfAction and an EditStatus, and
 * finds a free index for a new entry.
 */
using System.Collections.Generic;

namespace CommonData
{
    public class SummerWinter
    {
        public int index = 0;
        public const int indexDif = 16; // is added to index if stored in device

        public int offset = 0; // -120..180
        public int month = 1; // 1..12
        public int dayOfmonth = 1; // 0=shall be used, 1..31
        public int dayOfWeek = 0; // 0=sunday, 1=monday, 2=tuesday, .. , 6=saturday
        /// <summary>
        /// minOfAction has no initializer and the constructor does not set it, so it starts at 0.
        /// </summary>
        public int minOfAction;
        public EditStatus Status = new EditStatus();

        public SummerWinter()
        {
            offset = 0;
            month = 1;
            dayOfmonth = 1;
            dayOfWeek = 0;
        }

        /// <summary>
        /// Starts just above indexDif, so the first candidate is 17. It returns the first index
        /// that no entry holds unless that entry is marked ToBeRemoved; with 17 and 18 in use it
        /// returns 19. Indices of removed entries can be reused.
        /// </summary>
        public static int getNextSWIndex(Dictionary<int, SummerWinter> summerWinters)
        {
            bool uniqueIndexFound = false;
            int newIndex = SummerWinter.indexDif;

            do
            {
                uniqueIndexFound = isUniqueSWIndex(++newIndex, summerWinters);
            }
            while (!uniqueIndexFound);

            return newIndex;
        }
        private static bool isUniqueSWIndex(int index, Dictionary<int, SummerWinter> summerWinters)
        {
            int uniqueCnt = 0;
            foreach (SummerWinter summerWinter in summerWinters.Values)
            {
                if (index == summerWinter.index && !summerWinter.Status.ToBeRemoved)
                {
                    uniqueCnt++;
                    break;
                }
            }

            if (uniqueCnt > 0)
            {
                return false;
            }

            return true;
        }
    }
}
