using System;

using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// element for building a search list 
    /// </summary>
    
    public class ObisObj
    {
        public string FriendlyName = "";
        public SearchPath path;
        public string type = "";
        public string subtype = "";
        public object value;
        public bool HasChildNodes;
        public string Attention = "";
        public bool AppendParsing;
        public bool IsSequence;
        public bool ReceivedResponse;
        public bool ValueIsValid;
        
        /// <summary>
        /// Deep copy: the SearchPath and any nested ObisList are rebuilt rather than shared.
        /// </summary>
        public ObisObj Copy()
        {
            return CopyObj(this);
        }
        
        /// <summary>
        /// subtype, IsSequence and ReceivedResponse are not copied and take their defaults. path
        /// must not be null or this throws.
        /// </summary>
        private ObisObj CopyObj(ObisObj obj)
        {
            ObisObj new_obj = new ObisObj();
            new_obj.Attention = obj.Attention;
            new_obj.FriendlyName = obj.FriendlyName;
            new_obj.HasChildNodes = obj.HasChildNodes;
            new_obj.AppendParsing = obj.AppendParsing;
            SearchPath new_path = new SearchPath();
            new_path.needsHexToOctConversion = obj.path.needsHexToOctConversion;
            new_path.obisNr = obj.path.obisNr;
            new_path.path1 = obj.path.path1;
            new_path.path2 = obj.path.path2;
            new_path.path3 = obj.path.path3;
            new_path.path4 = obj.path.path4;
            new_path.path5 = obj.path.path5;
            new_path.path6 = obj.path.path6;
            new_path.ResponseServerID = obj.path.ResponseServerID;
            new_path.SpecialHandlingOBIS = obj.path.SpecialHandlingOBIS;
            new_path.type = obj.path.type;
            new_obj.path = new_path;
            new_obj.type = obj.type;
            new_obj.ValueIsValid = obj.ValueIsValid;
            // Nodes with children hold an ObisList in value, copied recursively; leaf values are
            // copied by reference.
            if (!(new_obj.HasChildNodes))
            {
                new_obj.value = obj.value;
            }
            else
            {
                new_obj.value = CopyList((ObisList)obj.value);               
            }
            return new_obj;
        }

        private ObisList CopyList(ObisList list)
        {
            ObisList new_list = null;
            if (list != null)
            {
                new_list = new ObisList();
                new_list.FriendlyName = list.FriendlyName;
                foreach (var c in list.ElementList.Keys)
                {
                    ObisObj obj = list.ElementList[c];
                    ObisObj new_obj = CopyObj(obj);
                    new_list.ElementList.Add(c, new_obj);
                }
            }
            return new_list;
        }

        /// <summary>
        /// Returns the response as casted object unless it is 'data' type. Correction and modification of response objects is not allowed
        /// </summary>
        /// <returns>casted object, or value if response is type of 'data' as string</returns>
        public object getValue()
        {
            return getValue(false);
        }
        /// <summary>
        /// Returns the response for 'data' type object (response type to integer defined otherwise) as replaced string or casted value
        /// </summary>
        /// <param name="replaceHexAnnex">casted object, or value if response is type of 'data' (which is replaced to avoid '0x' data type description)</param>
        public object getValue(bool replaceHexAnnex)
        {
            return getValue(replaceHexAnnex, false);
        }

        /// <summary>
        /// Converts the raw value by type. Unknown types, and any failed cast or conversion, give
        /// null because the exception is swallowed.
        /// </summary>
        private object getValue(bool replaceHexAnnex, bool toOctetStr)
        {
            object result = null;
            try
            {
                if (type == "data")
                {
                    result = value;
                    // Octet conversion takes precedence; replaceHexAnnex is ignored when
                    // toOctetStr is set.
                    if (toOctetStr)
                    {
                        result = CommonData.Converter.HexStr2OctetStr((string)result);
                    }
                    else
                    {
                        if (replaceHexAnnex)
                        {
                            // Removes every "0x", not only a leading one, so "0x1A" becomes "1A".
                            result = ((string)result).Replace("0x", "");
                        }
                    }
                }
                else if (type == "bool")
                {
                    // Only the exact string "True" maps to true; any other string gives false, and
                    // a non-string value fails the cast and yields null.
                    result = ((string)value == "True" ? 1 : 0) == 1 ? true : false;
                }
                else if (type == "uint")
                {
                    // Convert handles strings and numeric values alike; a negative or too-large
                    // value throws and yields null.
                    result = Convert.ToUInt32(value);
                }
                else if (type == "int")
                {
                    result = Convert.ToInt32(value);
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Returns the response of an element for a FriendlyName of obisList
        /// </summary>
        /// <param name="obisList">the list from which the element is taken</param>
        /// <param name="obisId">Obis identification number of the list</param>
        /// <returns>the response value of the element (Obis)</returns>
        public static object getValue(ObisList obisList, string obisId)
        {
            return getValue(obisList, obisId, false, false);
        }
        /// <summary>
        /// Returns the response of an element for a FriendlyName of obisList
        /// </summary>
        /// <param name="obisList">the list from which the element is taken</param>
        /// <param name="obisId">Obis identification number of the list</param>
        /// <returns>the response value of the element (Obis)</returns>
        public static object getValue(ObisList obisList, string obisId, bool replaceHexAnnex)
        {
            return getValue(obisList, obisId, replaceHexAnnex, false);
        }

        public static object getValueOctetStr(ObisList obisList, string obisId)
        {
            return getValue(obisList, obisId, false, true);
        }

        /// <summary>
        /// A missing id, a null list, or a failed conversion all return null.
        /// </summary>
        private static object getValue(ObisList obisList, string obisId, bool replaceHexAnnex, bool toOctetStr)
        {
            object result = null;
            try
            {
                ObisObj obisObj;
                if (obisList.ElementList.TryGetValue(obisId, out obisObj))
                {
                    result = obisObj.getValue(replaceHexAnnex, toOctetStr);
                }
            }
            catch
            {
            }
            return result;
        }
    }
}
