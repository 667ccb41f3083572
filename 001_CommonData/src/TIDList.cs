/*
 * Holds NameToTID entries keyed by string inside a TID_List, with copy helpers and an Append that
 * merges in another list's entries.
 */
using System.Collections.Generic;

namespace CommonData
{
    public class NameToTID
    {
        public NameToTID Copy()
        {
            return new NameToTID {ServerID = this.ServerID, TID = this.TID, FriendlyName = this.FriendlyName};
        }
        public string ServerID = "";
        public string TID = "";
        public string FriendlyName = "";
    }
    public class TID_List
    {
        public TID_List()
        {
            ID = null;
        }
        /// <summary>
        /// Copies ID and makes a fresh NameToTID per key, so editing the copy's entries leaves the
        /// source's entries unchanged.
        /// </summary>
        public TID_List Copy()
        {
            TID_List ret = new TID_List();
            ret.ID = this.ID;
            NameToTID nameToTIDVal;
            foreach (string actValue in this.Requests.Keys)
            {
                nameToTIDVal = this.Requests[actValue].Copy();
                ret.Requests.Add( actValue, nameToTIDVal);
            }
            return ret;
        }
        /// <summary>
        /// Adds copies of only the keys missing here, so existing entries win; with A here and A
        /// and B in result, only B is added. A null result is ignored, and result.ID is not used.
        /// </summary>
        public void Append(TID_List result)
        {
            if (result != null)
            {
                NameToTID nameToTIDVal;
                foreach (string actValue in result.Requests.Keys)
                {
                    nameToTIDVal = result.Requests[actValue].Copy();

                    if (!this.Requests.ContainsKey(actValue))
                    {
                        this.Requests.Add(actValue, nameToTIDVal);
                    }
                }
            }
        }
        
        public string ID;
        public Dictionary<string, NameToTID> Requests = new Dictionary<string, NameToTID>();
    }

}
