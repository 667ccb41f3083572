/*
 * SearchPath locates one OBIS value by up to six path segments and an OBIS number, and can hold a
 * display name for each language id. ObisList groups ObisObj elements under a friendly name, keyed
 * by the id that ObisObj.getValue looks up. ObisObj.CopyObj deep-copies these lists when an
 * element has child nodes.
 */
using System.Collections.Generic;

namespace MUCcontrol
{
    public class SearchPath
    {
        public bool needsHexToOctConversion;        
        public string path6 = "", path5 = "", path4 = "", path3 = "", path2 = "", path1 = "";
        public string obisNr = "";
        public string ResponseServerID = ""; // This defines if this obisList belongs to an external meter
        public string type = "";
        public string SpecialHandlingOBIS = "";       
			
        //This list contains the language-readable '_text' for sub-menus 
        private Dictionary<string, LanguageItem> LanguageList;

        private class LanguageItem
        {
            public string name;
        }

        public SearchPath()
        {
        }
        public SearchPath(string obisNr_)
        {
            obisNr = obisNr_;
        }
        
        public SearchPath Copy()
        {
            SearchPath SP = new SearchPath();
            SP.path4 = path4;
            SP.path3 = path3;
            SP.path2 = path2;
            SP.path1 = path1;
            SP.obisNr = obisNr;
            SP.ResponseServerID = ResponseServerID;
            SP.type = type;
            SP.needsHexToOctConversion = needsHexToOctConversion;
            return SP;
        }

        /// <summary>
        /// Replaces any earlier name for lanId. Remove does nothing for an unknown key, and without
        /// it Add would throw on a duplicate key.
        /// </summary>
        public void addName(string lanId, string name)
        {
            if (LanguageList == null)
            {
                LanguageList = new Dictionary<string, LanguageItem>();
            }
            //If entry already exist remove it
            LanguageList.Remove(lanId);
            LanguageItem l = new LanguageItem();
            l.name = name;
            LanguageList.Add(lanId, l);
        }

        /// <summary>
        /// Returns null when no name was added for lanId, since TryGetValue leaves l null on a
        /// miss. The dictionary is created here too, so the lookup never runs on null.
        /// </summary>
        public string getName(string lanId)
        {
            if (LanguageList == null)
            {
                LanguageList = new Dictionary<string, LanguageItem>();
            }
            LanguageItem l;
            LanguageList.TryGetValue(lanId, out l);
            if (l != null)
            {
                return l.name;
            }
            return null;
        }
    }
    /// <summary>
    /// used to build search lists with friendly names of OBIS for main group or sub groups
    /// </summary>
    public class ObisList
    {
        public Dictionary<string, ObisObj> ElementList = new Dictionary<string, ObisObj>();
        public string FriendlyName = "";
    }
}
