// Stand-in for a MUC device (stubs/MucDevice): turns the SML bytes the program sends into the
// XML form the program itself uses for SML messages (SmlFile/SmlMessage/SmlMsgHeader/..., each item
// with Type and Value), and the device's answers back into SML bytes. The SML work (transport frame,
// type-length encoding) is done by the SML library replacement in stubs/sml, called the same way
// 013_SMLInteropt calls it.
using System;
using System.Collections.Generic;
using System.Xml;
using sml;
using cios;

namespace MucDevice
{
    public static class SmlCodec
    {
        public const uint OpenRes = 0x0101;
        public const uint CloseRes = 0x0201;
        public const uint GetProfileListRes = 0x0401;
        public const uint GetProcParRes = 0x0501;
        public const uint AttentionRes = 0xFF01;

        static readonly byte[] Escape = { 0x1B, 0x1B, 0x1B, 0x1B };

        /// <summary>
        /// Cuts the complete transport files (escape, begin mark ... escape, end mark, padding count
        /// and CRC) off the front of the buffer; bytes of an unfinished file stay in it.
        /// </summary>
        public static List<byte[]> TakeFiles(List<byte> buffer)
        {
            List<byte[]> files = new List<byte[]>();
            byte[] buf = buffer.ToArray();
            int used = 0;
            int begin;
            while ((begin = FindBegin(buf, used)) >= 0)
            {
                int end = -1;
                // the transport data runs in 4-byte blocks; an escape inside the data is doubled
                for (int i = begin + 8; i + 8 <= buf.Length; i += 4)
                {
                    if (!IsEscape(buf, i)) continue;
                    if (IsEscape(buf, i + 4)) { i += 4; continue; }
                    // The three bytes after the 0x1A end mark, the padding count and the CRC, are
                    // cut off with the file but not checked in this stub, unlike the SML transport
                    // format, which has the receiver check the CRC.
                    if (buf[i + 4] == 0x1A) { end = i + 8; break; }
                    i += 4;
                }
                if (end < 0) break;
                byte[] file = new byte[end - begin];
                Buffer.BlockCopy(buf, begin, file, 0, file.Length);
                files.Add(file);
                used = end;
            }
            buffer.RemoveRange(0, used);
            return files;
        }

        static int FindBegin(byte[] buf, int from)
        {
            for (int i = from; i + 8 <= buf.Length; i++)
            {
                if (IsEscape(buf, i) && buf[i + 4] == 1 && buf[i + 5] == 1 && buf[i + 6] == 1 && buf[i + 7] == 1)
                    return i;
            }
            return -1;
        }

        static bool IsEscape(byte[] buf, int i)
        {
            for (int k = 0; k < 4; k++)
                if (buf[i + k] != Escape[k]) return false;
            return true;
        }

        /// <summary>One SmlMessage element per message of the transport file.</summary>
        public static List<XmlElement> Decode(byte[] file, XmlDocument doc)
        {
            List<XmlElement> messages = new List<XmlElement>();
            Record ifRecord = new Record();
            ifRecord.AppendDataPar("RawData", file);
            Msg ifMsg = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_IND);
            ifMsg.record.AppendRecordPar("IfRec", ifRecord);
            Record rest = new Record();
            Record decoded = new Record();
            new SMLTdec(0).Decode(ifMsg, rest, decoded);
            Dictionary<int, Record> map = new Dictionary<int, Record>();
            int count = 0;
            new SMLP().SmlParser(decoded, map, ref count);
            foreach (KeyValuePair<int, Record> kvp in map)
            {
                XmlElement message = doc.CreateElement("SmlMessage");
                RecordToXml(kvp.Value, message);
                messages.Add(message);
            }
            return messages;
        }

        /// <summary>
        /// Encodes the answer messages (SmlMessage elements holding SmlMsgHeader and one body) into
        /// one transport file, message by message with one encoder, as 013_SMLInteropt's XMLToSML does.
        /// </summary>
        public static byte[] Encode(List<XmlElement> messages)
        {
            List<byte> output = new List<byte>();
            SMLTenc enc = new SMLTenc();
            for (int m = 0; m < messages.Count; m++)
            {
                XmlElement header = (XmlElement)messages[m].SelectSingleNode("SmlMsgHeader");
                XmlElement body = (XmlElement)header.NextSibling;
                Record head = new Record();
                // all answers in one transport file: the first opens it, the last closes it
                head.AppendUIntPar("SmltFlags", (m == 0 ? 1u : 0u) | (m == messages.Count - 1 ? 2u : 0u));
                XmlToRecord(header, head);
                Record msg = new Record();
                msg.AppendUIntPar("SmltFlags", 0);
                XmlToRecord(body, msg);
                Record smlData = new Record();
                smlData.Create();
                int ret = -1;
                switch (Convert.ToUInt32(header.SelectSingleNode("smlMsgIdentifier").Attributes["Value"].Value))
                {
                    case OpenRes: ret = enc.Encode_Open_Response(msg, head, smlData); break;
                    case CloseRes: ret = enc.Encode_Close_Response(msg, head, smlData); break;
                    case GetProcParRes: ret = enc.Encode_GetProcPar_Response(msg, head, smlData); break;
                    case GetProfileListRes: ret = enc.Encode_GetProfileList_Response(msg, head, smlData); break;
                    case AttentionRes: ret = enc.Encode_Attention_Response(msg, head, smlData); break;
                }
                if (ret != 0) continue;
                Msg raw = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
                RecordPar rawData = smlData.GetFirstParByPath("SmlMsgRawData");
                Record ifRec = new Record();
                ifRec.AppendDataPar("RawData", rawData.GetData(), rawData.GetSize());
                raw.record.AppendRecordPar("IfRec", ifRec);
                raw.record.AppendUIntPar("SmltFlags", smlData.GetFirstParByPath("SmltFlags").GetUInt());
                enc.Encode(raw);
                output.AddRange(raw.record.GetFirstParByPath("IfRec/RawData").GetData());
            }
            return output.ToArray();
        }

        /// <summary>Record to elements named like its parameters, with Type and Value.</summary>
        static void RecordToXml(Record record, XmlElement parent)
        {
            XmlDocument doc = parent.OwnerDocument;
            RecordPar rp = record.GetFirstPar();
            while (rp.IsValid())
            {
                XmlElement el = doc.CreateElement(rp.GetName());
                Record sub = new Record();
                if (rp.GetRecord(sub))
                {
                    el.SetAttribute("Type", "record");
                    RecordToXml(sub, el);
                }
                else
                {
                    switch (rp.GetType())
                    {
                        case RecordParTypes.IF_RECORDPAR_TYPE_DATA: Set(el, "data", "0x" + Hex(rp.GetData())); break;
                        case RecordParTypes.IF_RECORDPAR_TYPE_TEXT: Set(el, "data", "0x" + Hex(System.Text.Encoding.Default.GetBytes(rp.GetText()))); break;
                        case RecordParTypes.IF_RECORDPAR_TYPE_UINT: Set(el, "uint", rp.GetUInt().ToString()); break;
                        case RecordParTypes.IF_RECORDPAR_TYPE_SINT: Set(el, "int", rp.GetSInt().ToString()); break;
                        case RecordParTypes.IF_RECORDPAR_TYPE_UINT64: Set(el, "uint64", "0x" + rp.GetUInt64().ToString("X12")); break;
                        case RecordParTypes.IF_RECORDPAR_TYPE_SINT64: Set(el, "int64", rp.GetSInt64().ToString()); break;
                        case RecordParTypes.IF_RECORDPAR_TYPE_BOOL: Set(el, "bool", rp.GetBool().ToString()); break;
                        case RecordParTypes.IF_RECORDPAR_TYPE_OBIS:
                            Obis obis = new Obis();
                            rp.GetObis(obis);
                            Set(el, "uint64", "0x" + obis.GetNumber().ToString("X12"));
                            break;
                    }
                }
                parent.AppendChild(el);
                record.SeekNextPar(rp);
            }
        }

        static void Set(XmlElement el, string type, string value)
        {
            el.SetAttribute("Type", type);
            el.SetAttribute("Value", value);
        }

        /// <summary>Elements with Type and Value to record parameters of the same names.</summary>
        static void XmlToRecord(XmlElement parent, Record record)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement el = node as XmlElement;
                if (el == null) continue;
                string value = el.GetAttribute("Value");
                switch (el.GetAttribute("Type"))
                {
                    case "record":
                        Record sub = new Record();
                        XmlToRecord(el, sub);
                        record.AppendRecordPar(el.Name, sub);
                        break;
                    case "data": record.AppendDataPar(el.Name, Bytes(value)); break;
                    case "uint": record.AppendUIntPar(el.Name, Convert.ToUInt32(value)); break;
                    case "int": record.AppendSIntPar(el.Name, Convert.ToInt32(value)); break;
                    case "uint64": record.AppendUInt64Par(el.Name, Number(value)); break;
                    case "int64": record.AppendSInt64Par(el.Name, Convert.ToInt64(value)); break;
                    case "bool": record.AppendBoolPar(el.Name, value == "1" || value.ToLower() == "true"); break;
                }
            }
        }

        /// <summary>"0x..." is hex; anything else is the text's bytes.</summary>
        public static byte[] Bytes(string value)
        {
            if (!value.StartsWith("0x")) return System.Text.Encoding.Default.GetBytes(value);
            byte[] b = new byte[(value.Length - 2) / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(value.Substring(2 + 2 * i, 2), 16);
            return b;
        }

        public static ulong Number(string value)
        {
            return value.StartsWith("0x") ? Convert.ToUInt64(value.Substring(2), 16) : Convert.ToUInt64(value);
        }

        public static string Hex(byte[] b)
        {
            return BitConverter.ToString(b).Replace("-", "");
        }
    }
}
