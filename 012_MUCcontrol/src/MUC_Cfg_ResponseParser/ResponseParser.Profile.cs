/*
 * Reads profile-list answers, the XML form of SML messages, into ProfileListResponses.
 * ParseProfile visits each SmlMessage's child elements. A profile answer becomes a ProfileRow
 * whose period entries are stored under its valTime. An attention answer records its number, and
 * an attention or close answer marks the read as done. ReadTime takes the time from an SmlTime
 * choice or from a plain value.
 */
using System.Collections.Generic;
using System.Xml;
using CommonData;

namespace MUC_Cfg_ResponseParser
{
    public partial class ResponseParser
    {
        /// <summary>
        /// Appends the profile rows of resDoc to profile; an attention answer sets its Attention.
        /// Returns true when the read is complete: the document holds the SML file's close answer
        /// or an attention.
        /// </summary>
        public bool ParseProfile(XmlDocument resDoc, ProfileListResponses profile)
        {
            // Only an attention or close answer sets this, so a document with only profile rows
            // returns false.
            bool done = false;
            if (resDoc == null || profile == null) return false;
            foreach (XmlNode message in resDoc.GetElementsByTagName("SmlMessage"))
            {
                foreach (XmlNode body in message.ChildNodes)
                {
                    if (body.Name == "SmlGetProfListRes")
                    {
                        ProfileRow row = new ProfileRow();
                        row.serverId = GetValue(FindChild(body, "serverId")) ?? "";
                        row.valTime = ReadTime(FindChild(body, "valTime")) ?? "";
                        row.status = GetValue(FindChild(body, "status")) ?? "";
                        List<PeriodEntry> entries = new List<PeriodEntry>();
                        XmlNode periodList = FindChild(body, "period_List");
                        if (periodList != null)
                        {
                            foreach (XmlNode pEntry in periodList.ChildNodes)
                            {
                                // Other child nodes of period_List are skipped.
                                if (pEntry.Name != "SmlPeriodEntry") continue;
                                PeriodEntry pe = new PeriodEntry();
                                pe.ObjName = GetValue(FindChild(pEntry, "objName")) ?? "";
                                pe.UnitVal = GetValue(FindChild(pEntry, "unit")) ?? "";
                                // A missing scaler becomes "0", while the other missing fields
                                // become "".
                                pe.Scaler = GetValue(FindChild(pEntry, "scaler")) ?? "0";
                                pe.Value = GetValue(FindChild(pEntry, "value")) ?? "";
                                pe.ValueType = GetType(FindChild(pEntry, "value")) ?? "";
                                entries.Add(pe);
                            }
                        }
                        // Each row holds its entries under its own time, which is "" when valTime
                        // is missing.
                        row.period_List[row.valTime] = entries;
                        profile.Add(row);
                    }
                    else if (body.Name == "SmlAttentionRes")
                    {
                        // If several attention answers arrive, the last one's number is kept.
                        profile.Attention = GetValue(FindChild(body, "attentionNo")) ?? "";
                        done = true;
                    }
                    else if (body.Name == "SmlCloseRes")
                    {
                        done = true;
                    }
                }
            }
            return done;
        }

        /// <summary>
        /// An SmlTime: the value of its choice (secIndex or timestamp), or a plain value.
        /// </summary>
        static string ReadTime(XmlNode node)
        {
            if (node == null) return null;
            // Without an SmlTime child, the node itself is read.
            XmlNode time = FindChild(node, "SmlTime") ?? node;
            // A "value" child's Value attribute wins over the time node's own attribute.
            return GetValue(FindChild(time, "value")) ?? GetValue(time);
        }
    }
}
