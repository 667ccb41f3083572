using System.Collections.Generic;
using System.Xml;
using CommonData;
using MUCcontrol;

namespace MUC_Cfg_ResponseParser
{
    /// <summary>
    /// Reads a device's answer (the XML form of an SML file) into the values a page asked for.
    /// The page sets a search list (friendly names with their paths) and hands each answer with
    /// the TIDs of its request to ParseWithSearchList; every entry whose request TID is answered
    /// gets the answer's value: a leaf value (type and text as the SML value has them), an ObisList
    /// of the child parameters keyed by their OBIS number, "EMPTY" for a list without children or
    /// "ATTENTION" with the attention number for an SML attention answer (the device's error or
    /// acknowledgement).
    /// </summary>
    public partial class ResponseParser
    {
        public ParseResult result = new ParseResult();

        public void SetSearchList(SearchList sl)
        {
            result = new ParseResult();
            result.searchList = sl;
        }

        public bool ParseWithSearchList(XmlDocument resDoc, TID_List requestTIDs)
        {
            return ParseWithSearchList(resDoc, requestTIDs, false);
        }

        /// <summary>
        /// Fills the search list's entries from the answers in resDoc. With appendParsing the
        /// entries keep what earlier answer documents gave them (an answer may come in several
        /// documents); without it every call starts from no answers. Returns true when every entry
        /// has its answer.
        /// </summary>
        public bool ParseWithSearchList(XmlDocument resDoc, TID_List requestTIDs, bool appendParsing)
        {
            if (result == null || result.searchList == null) return false;
            if (!appendParsing)
            {
                foreach (ObisObj entry in result.searchList.Entry.Values)
                    entry.ReceivedResponse = false;
            }
            if (resDoc != null && requestTIDs != null)
            {
                foreach (XmlNode message in resDoc.GetElementsByTagName("SmlMessage"))
                {
                    string tid = GetValue(FindChild(FindChild(message, "SmlMsgHeader"), "transactionId"));
                    if (tid == null) continue;
                    foreach (KeyValuePair<string, NameToTID> pair in requestTIDs.Requests)
                    {
                        NameToTID request = pair.Value;
                        ObisObj entry;
                        // a decoded answer carries the TID as hex of its text (as DeviceHandler reads it);
                        // a list write names its request by OBIS number, its search list by the request's key
                        if ((request.TID == tid || request.TID == Converter.HexStr2OctetStr(tid)) &&
                            (result.searchList.Entry.TryGetValue(request.FriendlyName, out entry) || result.searchList.Entry.TryGetValue(pair.Key, out entry)))
                        {
                            FillEntry(entry, message);
                        }
                    }
                }
            }
            bool all = result.searchList.Entry.Count > 0;
            foreach (ObisObj entry in result.searchList.Entry.Values)
                all &= entry.ReceivedResponse;
            result.AllValuesHaveResponse = all;
            return all;
        }

        /// <summary>
        /// Takes the body of one SML message (the element after SmlMsgHeader) into entry.
        /// </summary>
        void FillEntry(ObisObj entry, XmlNode message)
        {
            XmlNode body = null;
            foreach (XmlNode child in message.ChildNodes)
                if (child.NodeType == XmlNodeType.Element && child.Name != "SmlMsgHeader" && child.Name != "crc16" && child.Name != "endOfSmlMsg")
                {
                    body = child;
                    break;
                }
            if (body == null) return;
            entry.ReceivedResponse = true;
            if (body.Name == "SmlAttentionRes")
            {
                entry.type = "ATTENTION";
                entry.Attention = GetValue(FindChild(body, "attentionNo")) ?? "";
                entry.value = GetValue(FindChild(body, "attentionMsg"));
                entry.HasChildNodes = false;
                entry.ValueIsValid = false;
                return;
            }
            XmlNode parTree = FindChild(body, "parTree");
            if (parTree == null)
            {
                entry.type = "EMPTY";
                entry.value = null;
                entry.ValueIsValid = false;
                return;
            }
            ReadParTree(entry, parTree);
        }

        /// <summary>
        /// A parTree: its procParVal is the entry's value, its child_List the entry's ObisList.
        /// </summary>
        void ReadParTree(ObisObj obj, XmlNode parTree)
        {
            XmlNode procParVal = FindChild(parTree, "procParVal");
            XmlNode childList = FindChild(parTree, "child_List");
            bool hasChildren = childList != null && FindChild(childList, "parTree") != null;
            if (hasChildren && procParVal != null)
            {
                // a value and children: a sequence of the two, "procParVal" and "child_List"
                ObisObj value = new ObisObj();
                value.FriendlyName = "procParVal";
                value.path = obj.path;
                ReadProcParVal(value, procParVal);
                value.ValueIsValid = true;
                value.ReceivedResponse = true;
                ObisObj children = new ObisObj();
                children.FriendlyName = "child_List";
                children.path = obj.path;
                XmlNode withoutValue = parTree.CloneNode(true);
                withoutValue.RemoveChild(FindChild(withoutValue, "procParVal"));
                ReadParTree(children, withoutValue);
                children.ReceivedResponse = true;
                ObisList sequence = new ObisList();
                sequence.FriendlyName = obj.FriendlyName;
                sequence.ElementList.Add(value.FriendlyName, value);
                sequence.ElementList.Add(children.FriendlyName, children);
                obj.type = "record";
                obj.value = sequence;
                obj.IsSequence = true;
                obj.HasChildNodes = true;
                obj.ValueIsValid = true;
            }
            else if (hasChildren)
            {
                ObisList list = new ObisList();
                list.FriendlyName = obj.FriendlyName;
                foreach (XmlNode childTree in childList.ChildNodes)
                {
                    if (childTree.Name != "parTree") continue;
                    ObisObj child = new ObisObj();
                    string parName = GetValue(FindChild(childTree, "parName")) ?? "";
                    child.FriendlyName = parName;
                    child.path = new SearchPath(parName);
                    if (obj.path != null) child.path.ResponseServerID = obj.path.ResponseServerID;
                    ReadParTree(child, childTree);
                    child.ReceivedResponse = true;
                    list.ElementList[parName] = child;
                }
                obj.type = "record";
                obj.value = list;
                obj.HasChildNodes = true;
                obj.ValueIsValid = true;
            }
            else if (procParVal != null)
            {
                ReadProcParVal(obj, procParVal);
                obj.HasChildNodes = false;
                obj.ValueIsValid = true;
            }
            else
            {
                // a list node without children, or a node without a value
                obj.type = "EMPTY";
                obj.value = null;
                obj.HasChildNodes = false;
                obj.ValueIsValid = false;
            }
        }

        /// <summary>
        /// procParVal = choice (type) and value: a plain value, an SmlPeriodEntry or an SmlTime.
        /// </summary>
        void ReadProcParVal(ObisObj obj, XmlNode procParVal)
        {
            XmlNode value = FindChild(procParVal, "value");
            if (value == null) return;
            XmlNode periodEntry = FindChild(value, "SmlPeriodEntry");
            XmlNode smlTime = FindChild(value, "SmlTime");
            if (periodEntry != null)
            {
                PeriodEntry pe = new PeriodEntry();
                pe.ObjName = GetValue(FindChild(periodEntry, "objName")) ?? "";
                pe.UnitVal = GetValue(FindChild(periodEntry, "unit")) ?? "";
                pe.Scaler = GetValue(FindChild(periodEntry, "scaler")) ?? "0";
                XmlNode peValue = FindChild(periodEntry, "value");
                pe.Value = GetValue(peValue) ?? "";
                pe.ValueType = GetType(peValue) ?? "";
                obj.type = "record";
                obj.subtype = "10";
                obj.value = pe;
            }
            else if (smlTime != null)
            {
                XmlNode timeValue = FindChild(smlTime, "value");
                obj.type = "record";
                obj.subtype = GetValue(FindChild(smlTime, "type")) ?? "";
                obj.value = GetValue(timeValue);
            }
            else
            {
                obj.type = GetType(value) ?? "";
                obj.value = GetValue(value) ?? "";
            }
        }

        static XmlNode FindChild(XmlNode node, string name)
        {
            if (node == null) return null;
            foreach (XmlNode child in node.ChildNodes)
                if (child.Name == name) return child;
            return null;
        }

        static string GetValue(XmlNode node)
        {
            if (node == null || node.Attributes == null) return null;
            XmlAttribute a = node.Attributes["Value"];
            return a == null ? null : a.Value;
        }

        static string GetType(XmlNode node)
        {
            if (node == null || node.Attributes == null) return null;
            XmlAttribute a = node.Attributes["Type"];
            return a == null ? null : a.Value;
        }
    }
}
