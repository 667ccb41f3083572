/*
 * Builds a search list of ObisObj entries keyed by friendly name, taking each entry's path from
 * PathList.Path.
 */
using System.Collections.Generic;

namespace MUCcontrol
{
    public class SearchList
    {
        public Dictionary<string, ObisObj> Entry = new Dictionary<string, ObisObj>();

        /// <summary>
        /// Adds nothing and returns false for a name unknown to PathList.Path. A name already in
        /// Entry makes Add throw. The entry shares that SearchPath object rather than a copy.
        /// </summary>
        public bool AddParameter(string FriendlyName, bool AppendParsing)
        {
            bool found = false;
            ObisObj element = new ObisObj();
            element.AppendParsing = AppendParsing;
            element.FriendlyName = FriendlyName;
            SearchPath path;
            found = PathList.Path.TryGetValue(FriendlyName, out path);
            if (found)
            {
                element.path = path;
                Entry.Add(FriendlyName, element);
            }
            return found;
        }

        public bool AddParameter(string FriendlyName)
        {
            return AddParameter(FriendlyName, false);
        }

        /// <summary>
        /// Gives the same result as AddParameter(FriendlyName), with AppendParsing left false.
        /// </summary>
        public bool AddSearchList(string FriendlyName)
        {
            bool found = false;
            ObisObj element = new ObisObj();
            element.FriendlyName = FriendlyName;
            SearchPath path;
            found = PathList.Path.TryGetValue(FriendlyName, out path);
            if (found)
            {
                element.path = path;
                Entry.Add(FriendlyName, element);
            }
            return found;
        }

    }
}
