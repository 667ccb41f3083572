/*
 * Holds one push security entry with an index, target name, key text and EditStatus, checks the
 * key's format and finds the lowest free index among a set of entries.
 */
using System;
using System.Collections.Generic;

namespace CommonData
{
    public class PushSecurity
    {
        public int index = 0;
        public const int indexDif = 0; // is added to index if stored in device
        public EditStatus Status = new EditStatus();

        public String PushTargetName = "NONE";
        public String AESKey = "";

        /// <summary>
        /// Null is invalid. Text starting with "0x" must pass CommonResources.isAHexNumber and be
        /// 34 characters long, the prefix plus 32 characters; any other text is valid at exactly 16
        /// characters.
        /// </summary>
        public bool IsAESKeyValid()
        {
            bool ret = false;

            if (this.AESKey != null)
            {
                if (this.AESKey.StartsWith("0x"))
                {
                    if (CommonResources.isAHexNumber(this.AESKey) && this.AESKey.Length == 34)
                    {
                        ret = true;
                    }
                }
                else if (this.AESKey.Length == 16)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Because indexDif is 0, this tries 1, 2, 3 and so on, returning the first index that no
        /// entry holds unless that entry is marked ToBeRemoved; with 1, 2 and 4 in use it returns
        /// 3.
        /// </summary>
        public static int getNextSWIndex(Dictionary<int, PushSecurity> pushSecuritys)
        {
            bool uniqueIndexFound = false;
            int newIndex = 0;

            do
            {
                uniqueIndexFound = isUniqueSWIndex(++newIndex, pushSecuritys);
            }
            while (!uniqueIndexFound);

            return newIndex;
        }
        private static bool isUniqueSWIndex(int index, Dictionary<int, PushSecurity> pushSecuritys)
        {
            int uniqueCnt = 0;
            foreach (PushSecurity pushSecurity in pushSecuritys.Values)
            {
                if (index == pushSecurity.index && !pushSecurity.Status.ToBeRemoved)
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
