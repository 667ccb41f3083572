// Stand-in for the SML encoding layer of the outside SML library: the type-length (TL) encoding
// of SML values and lists, the message layout (SML_Message with CRC16) and the message bodies as
// the SML specification defines them, mapped to records named like the program's XML form.
using System;
using System.Collections.Generic;
using System.IO;
using cios;

namespace sml
{
    internal enum K { Octet, Obis, U8, U16, U32, U64, I8, Bool, Value, Status, Time, ProcPar, Seq, List }

    /// <summary>One element of an SML structure: record name, kind, optional, fields or list entry.</summary>
    internal class F
    {
        public readonly string Name;
        public readonly K Kind;
        public readonly bool Opt;
        public readonly F[] Sub;

        public F(string name, K kind, bool opt = false, params F[] sub)
        {
            Name = name;
            Kind = kind;
            Opt = opt;
            Sub = sub;
        }
    }

    /// <summary>A decoded TL element: T is the TL type (0 octet, 4 bool, 5 int, 6 unsigned, 7 list), -1 end of message.</summary>
    internal class Node
    {
        public int T;
        public bool Absent;
        public byte[] Bytes;
        public List<Node> Items;
        public int Start;
        public int End;
    }

    /// <summary>Raised when the bytes end inside an element.</summary>
    internal class IncompleteException : Exception { }

    internal static class Codec
    {
        internal static readonly byte[] Esc = { 0x1B, 0x1B, 0x1B, 0x1B };
        internal static readonly byte[] Begin = { 0x1B, 0x1B, 0x1B, 0x1B, 0x01, 0x01, 0x01, 0x01 };

        // ---- structures of the SML specification ----
        static F Oct(string n, bool opt = false) { return new F(n, K.Octet, opt); }
        static F Obis(string n, bool opt = false) { return new F(n, K.Obis, opt); }
        static F Time(string n, bool opt = false) { return new F(n, K.Time, opt); }
        static F Seq(string n, bool opt, params F[] f) { return new F(n, K.Seq, opt, f); }
        static F List(string n, bool opt, F entry) { return new F(n, K.List, opt, entry); }

        internal static readonly F Tree = MakeTree();

        static F MakeTree()
        {
            F[] fields = new F[3];
            F tree = new F("parTree", K.Seq, false, fields);
            fields[0] = Obis("parName");
            fields[1] = new F("procParVal", K.ProcPar, true);
            fields[2] = List("child_List", true, tree);
            return tree;
        }

        static readonly F TreePath = List("parTreePath", false, Obis("path_Entry"));

        internal static readonly F PeriodEntry = Seq("SmlPeriodEntry", false, Obis("objName"), new F("unit", K.U8), new F("scaler", K.I8),
            new F("value", K.Value), Oct("valueSignature", true));

        static readonly F[] ProfileReq = { Oct("serverId", true), Oct("username", true), Oct("password", true), new F("withRawdata", K.Bool, true),
            Time("beginTime", true), Time("endTime", true), TreePath, List("object_List", true, Obis("object_List_Entry")), Seq("dasDetails", true, Tree.Sub) };

        /// <summary>Message bodies by tag: record name and fields.</summary>
        internal static readonly Dictionary<uint, F> Bodies = new Dictionary<uint, F>
        {
            { 0x0100, Seq("SmlOpenReq", false, Oct("codepage", true), Oct("clientId"), Oct("reqFileId"), Oct("serverId", true),
                Oct("username", true), Oct("password", true), new F("smlVersion", K.U8, true)) },
            { 0x0101, Seq("SmlOpenRes", false, Oct("codepage", true), Oct("clientId", true), Oct("reqFileId"), Oct("serverId"),
                Time("refTime", true), new F("smlVersion", K.U8, true)) },
            { 0x0200, Seq("SmlCloseReq", false, Oct("globalSignature", true)) },
            { 0x0201, Seq("SmlCloseRes", false, Oct("globalSignature", true)) },
            { 0x0300, Seq("SmlGetProfileReq", false, ProfileReq) },
            { 0x0400, Seq("SmlGetProfileReq", false, ProfileReq) },
            { 0x0301, Seq("SmlGetProfPackRes", false, Oct("serverId"), Time("actTime"), new F("regPeriod", K.U32), TreePath,
                List("header_List", false, Seq("pObjHdEntry", false, Obis("objName"), new F("unit", K.U8), new F("scaler", K.I8))),
                List("period_List", false, Seq("pObjPerEntry", false, Time("valTime"), new F("status", K.U64),
                    List("value_List", false, Seq("value_List_Entry", false, new F("value", K.Value), Oct("valueSignature", true))),
                    Oct("periodSignature", true))),
                Oct("RawData", true), Oct("profileSignature", true)) },
            { 0x0401, Seq("SmlGetProfListRes", false, Oct("serverId"), Time("actTime"), new F("regPeriod", K.U32), TreePath, Time("valTime"),
                new F("status", K.U64), List("period_List", false, PeriodEntry), Oct("RawData", true), Oct("periodSignature", true)) },
            { 0x0500, Seq("SmlGetProcParReq", false, Oct("serverId", true), Oct("username", true), Oct("password", true), TreePath, Oct("attribute", true)) },
            { 0x0501, Seq("SmlGetProcParRes", false, Oct("serverId"), TreePath, Tree) },
            { 0x0600, Seq("SmlSetProcParReq", false, Oct("serverId", true), Oct("username", true), Oct("password", true), TreePath, Tree) },
            { 0x0700, Seq("SmlGetListReq", false, Oct("clientId"), Oct("serverId", true), Oct("username", true), Oct("password", true), Oct("listName", true)) },
            { 0x0701, Seq("SmlGetListRes", false, Oct("clientId", true), Oct("serverId"), Oct("listName", true), Time("actSensorTime", true),
                List("valList", false, Seq("valListEntry", false, Obis("objName"), new F("status", K.Status, true), Time("valTime", true),
                    new F("unit", K.U8, true), new F("scaler", K.I8, true), new F("value", K.Value), Oct("valueSignature", true))),
                Oct("listSignature", true), Time("actGatewayTime", true)) },
            { 0xFF01, Seq("SmlAttentionRes", false, Oct("serverId"), Obis("attentionNo"), Oct("attentionMsg", true), Seq("attentionDetails", true, Tree.Sub)) },
        };

        // ---- CRC16 of SML (CCITT, reflected, start 0xFFFF, final xor 0xFFFF; sent low byte first) ----
        internal static ushort CrcUpdate(ushort crc, byte b)
        {
            crc ^= b;
            for (int i = 0; i < 8; i++)
                crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1);
            return crc;
        }

        internal static ushort Crc(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; i++) crc = CrcUpdate(crc, data[i]);
            return (ushort)(crc ^ 0xFFFF);
        }

        // ---- TL writing ----
        static void WriteTL(Stream s, int type, long length, bool isList)
        {
            int n = 1;
            long total = isList ? length : length + 1;
            while (total >= (1L << (4 * n)))
            {
                n++;
                if (!isList) total = length + n;
            }
            for (int i = n - 1; i >= 0; i--)
            {
                int b = (int)((total >> (4 * i)) & 0x0F);
                if (i == n - 1) b |= type << 4;
                if (i > 0) b |= 0x80;
                s.WriteByte((byte)b);
            }
        }

        static void WriteOctet(Stream s, byte[] b)
        {
            WriteTL(s, 0, b.Length, false);
            s.Write(b, 0, b.Length);
        }

        static void WriteNumber(Stream s, int type, ulong v, int size)
        {
            WriteTL(s, type, size, false);
            for (int i = size - 1; i >= 0; i--) s.WriteByte((byte)(v >> (8 * i)));
        }

        static bool IsRecordOnly(Par p) { return p.Name == "SmltFlags"; }

        static byte[] OctetOf(Par p)
        {
            switch (p.Type)
            {
                case RecordParTypes.IF_RECORDPAR_TYPE_DATA: return (byte[])p.Value;
                case RecordParTypes.IF_RECORDPAR_TYPE_TEXT: return System.Text.Encoding.ASCII.GetBytes((string)p.Value);
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT64:
                case RecordParTypes.IF_RECORDPAR_TYPE_OBIS:
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT:
                    ulong v = Convert.ToUInt64(p.Value);
                    int size = v >> 48 == 0 ? 6 : 8;
                    byte[] b = new byte[size];
                    for (int i = 0; i < size; i++) b[i] = (byte)(v >> (8 * (size - 1 - i)));
                    return b;
            }
            throw new FormatException(p.Name + ": no octet string");
        }

        static ulong NumberOf(Par p)
        {
            if (p.Value is bool) return (bool)p.Value ? 1UL : 0UL;
            if (p.Value is int) return (ulong)(long)(int)p.Value;
            if (p.Value is long) return (ulong)(long)p.Value;
            if (p.Value is byte[] || p.Value is Record || p.Value is string) throw new FormatException(p.Name + ": no number");
            return Convert.ToUInt64(p.Value);
        }

        static void WriteValue(Stream s, Par p)
        {
            switch (p.Type)
            {
                case RecordParTypes.IF_RECORDPAR_TYPE_BOOL: WriteNumber(s, 4, NumberOf(p), 1); break;
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT: WriteNumber(s, 6, NumberOf(p), 4); break;
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT64: WriteNumber(s, 6, NumberOf(p), 8); break;
                case RecordParTypes.IF_RECORDPAR_TYPE_SINT: WriteNumber(s, 5, NumberOf(p), 4); break;
                case RecordParTypes.IF_RECORDPAR_TYPE_SINT64: WriteNumber(s, 5, NumberOf(p), 8); break;
                default: WriteOctet(s, OctetOf(p)); break;
            }
        }

        static Record RecordOf(Par p)
        {
            Record r = p.Value as Record;
            if (r == null) throw new FormatException(p.Name + ": no record");
            return r;
        }

        /// <summary>Writes field f from parameter p (null: not given).</summary>
        internal static void Write(Stream s, F f, Par p)
        {
            if (p == null)
            {
                if (!f.Opt) throw new FormatException(f.Name + " missing");
                s.WriteByte(0x01);
                return;
            }
            switch (f.Kind)
            {
                case K.Octet:
                case K.Obis: WriteOctet(s, OctetOf(p)); break;
                case K.U8: WriteNumber(s, 6, NumberOf(p), 1); break;
                case K.U16: WriteNumber(s, 6, NumberOf(p), 2); break;
                case K.U32: WriteNumber(s, 6, NumberOf(p), 4); break;
                case K.U64: WriteNumber(s, 6, NumberOf(p), 8); break;
                case K.I8: WriteNumber(s, 5, NumberOf(p), 1); break;
                case K.Bool: WriteNumber(s, 4, NumberOf(p), 1); break;
                case K.Value: WriteValue(s, p); break;
                case K.Status: WriteNumber(s, 6, NumberOf(p), p.Type == RecordParTypes.IF_RECORDPAR_TYPE_UINT64 ? 8 : 4); break;
                case K.Time:
                    {
                        Record r = RecordOf(p);
                        WriteTL(s, 7, 2, true);
                        Write(s, new F("type", K.U8), r.Find("type"));
                        Write(s, new F("value", K.U32), r.Find("value"));
                    }
                    break;
                case K.ProcPar:
                    {
                        Record r = RecordOf(p);
                        Par type = r.Find("type");
                        Par value = r.Find("value");
                        if (type == null || value == null) throw new FormatException(f.Name + ": type or value missing");
                        ulong choice = NumberOf(type);
                        WriteTL(s, 7, 2, true);
                        WriteNumber(s, 6, choice, 1);
                        // The writer supports the same three choices as the reader. A tupel entry
                        // (choice 3 in the specification) gives a FormatException here.
                        if (choice == 1) WriteValue(s, value);
                        else if (choice == 2) Write(s, PeriodEntry, RecordOf(value).Find("SmlPeriodEntry"));
                        else if (choice == 4) Write(s, Time("SmlTime"), RecordOf(value).Find("SmlTime"));
                        else throw new FormatException(f.Name + ": choice " + choice + " not supported");
                    }
                    break;
                case K.Seq: WriteSeq(s, f, RecordOf(p)); break;
                case K.List:
                    {
                        List<Par> entries = RecordOf(p).pars.FindAll(e => !IsRecordOnly(e));
                        WriteTL(s, 7, entries.Count, true);
                        foreach (Par e in entries) Write(s, f.Sub[0], e);
                    }
                    break;
            }
        }

        internal static void WriteSeq(Stream s, F f, Record r)
        {
            WriteTL(s, 7, f.Sub.Length, true);
            foreach (F field in f.Sub) Write(s, field, r.Find(field.Name));
        }

        /// <summary>SML_Message: transactionId, groupNo, abortOnError, body (tag, content), crc16, end of message.</summary>
        internal static byte[] EncodeMessage(Record header, uint tag, Record body)
        {
            F spec;
            if (!Bodies.TryGetValue(tag, out spec)) throw new FormatException("unknown message tag " + tag.ToString("X4"));
            MemoryStream s = new MemoryStream();
            WriteTL(s, 7, 6, true);
            Write(s, Oct("transactionId"), header.Find("transactionId"));
            Par p = header.Find("groupNo");
            WriteNumber(s, 6, p == null ? 0 : NumberOf(p), 1);
            p = header.Find("abortOnError");
            WriteNumber(s, 6, p == null ? 0 : NumberOf(p), 1);
            WriteTL(s, 7, 2, true);
            WriteNumber(s, 6, tag, 4);
            WriteSeq(s, spec, body);
            byte[] done = s.ToArray();
            ushort crc = Crc(done, 0, done.Length);
            s.WriteByte(0x63);
            s.WriteByte((byte)crc);
            s.WriteByte((byte)(crc >> 8));
            s.WriteByte(0x00);
            return s.ToArray();
        }

        // ---- TL reading ----
        static byte At(IList<byte> d, int i, int end)
        {
            if (i >= end) throw new IncompleteException();
            return d[i];
        }

        /// <summary>Reads one element at pos; throws IncompleteException when the bytes end inside it.</summary>
        internal static Node Read(IList<byte> d, ref int pos, int end)
        {
            Node n = new Node { Start = pos };
            byte b = At(d, pos, end);
            if (b == 0x00)
            {
                n.T = -1;
                pos++;
                n.End = pos;
                return n;
            }
            n.T = (b >> 4) & 0x07;
            long len = b & 0x0F;
            int tl = 1;
            while ((b & 0x80) != 0)
            {
                b = At(d, pos + tl, end);
                if ((b & 0x70) != 0) throw new FormatException("bad TL field");
                len = (len << 4) | (uint)(b & 0x0F);
                tl++;
            }
            pos += tl;
            if (n.T == 7)
            {
                n.Items = new List<Node>();
                for (long i = 0; i < len; i++) n.Items.Add(Read(d, ref pos, end));
            }
            else
            {
                if (n.T != 0 && n.T != 4 && n.T != 5 && n.T != 6) throw new FormatException("bad TL type");
                long size = len - tl;
                if (size < 0 || (size == 0 && n.T != 0)) throw new FormatException("bad TL length");
                if (n.T == 0 && len == 1) n.Absent = true;
                if (pos + size > end) throw new IncompleteException();
                n.Bytes = new byte[size];
                for (int i = 0; i < size; i++) n.Bytes[i] = d[pos + i];
                pos += (int)size;
            }
            n.End = pos;
            return n;
        }

        static ulong Unsigned(Node n)
        {
            if (n.T != 5 && n.T != 6) throw new FormatException("no number");
            ulong v = 0;
            foreach (byte b in n.Bytes) v = (v << 8) | b;
            return v;
        }

        static long Signed(Node n)
        {
            ulong v = Unsigned(n);
            int bits = 8 * n.Bytes.Length;
            if (bits < 64 && (v & (1UL << (bits - 1))) != 0) v |= ulong.MaxValue << bits;
            return (long)v;
        }

        static void AddValue(Record r, string name, Node n)
        {
            switch (n.T)
            {
                case 0: r.AppendDataPar(name, n.Bytes); break;
                case 4: r.AppendBoolPar(name, n.Bytes[0] != 0); break;
                case 5:
                    if (n.Bytes.Length <= 4) r.AppendSIntPar(name, (int)Signed(n));
                    else r.AppendSInt64Par(name, Signed(n));
                    break;
                case 6:
                    if (n.Bytes.Length <= 4) r.AppendUIntPar(name, (uint)Unsigned(n));
                    else r.AppendUInt64Par(name, Unsigned(n));
                    break;
                default: throw new FormatException(name + ": no value");
            }
        }

        static List<Node> Items(Node n, int count)
        {
            if (n.T != 7 || (count >= 0 && n.Items.Count != count)) throw new FormatException("list of " + count + " expected");
            return n.Items;
        }

        /// <summary>Adds field f, read from node n, to r.</summary>
        internal static void Add(Record r, F f, Node n)
        {
            if (n.Absent && (f.Opt || f.Kind == K.Octet)) return;
            switch (f.Kind)
            {
                case K.Octet:
                    if (n.T != 0) throw new FormatException(f.Name + ": octet string expected");
                    r.AppendDataPar(f.Name, n.Bytes);
                    break;
                case K.Obis:
                    if (n.T != 0) throw new FormatException(f.Name + ": octet string expected");
                    if (n.Bytes.Length <= 8) r.AppendUInt64Par(f.Name, Unsigned(new Node { T = 6, Bytes = n.Bytes }));
                    else r.AppendDataPar(f.Name, n.Bytes);
                    break;
                case K.U8:
                case K.U16:
                case K.U32: r.AppendUIntPar(f.Name, (uint)Unsigned(n)); break;
                case K.U64: r.AppendUInt64Par(f.Name, Unsigned(n)); break;
                case K.I8: r.AppendSIntPar(f.Name, (int)Signed(n)); break;
                case K.Bool:
                    if (n.T != 4) throw new FormatException(f.Name + ": boolean expected");
                    r.AppendBoolPar(f.Name, n.Bytes[0] != 0);
                    break;
                case K.Value:
                case K.Status: AddValue(r, f.Name, n); break;
                case K.Time:
                    {
                        List<Node> it = Items(n, 2);
                        ulong choice = Unsigned(it[0]);
                        // Only time choices 1 (secIndex) and 2 (timestamp) are read here. SML 1.04
                        // also defines choice 3, a local timestamp sent as a list of three, which
                        // this stub rejects with a FormatException.
                        if (choice != 1 && choice != 2) throw new FormatException(f.Name + ": time choice " + choice + " not supported");
                        Record t = new Record();
                        t.AppendUIntPar("type", (uint)choice);
                        t.AppendUIntPar("value", (uint)Unsigned(it[1]));
                        r.Add(f.Name, RecordParTypes.IF_RECORDPAR_TYPE_RECORD, t);
                    }
                    break;
                case K.ProcPar:
                    {
                        List<Node> it = Items(n, 2);
                        ulong choice = Unsigned(it[0]);
                        Record v = new Record();
                        v.AppendUIntPar("type", (uint)choice);
                        // Of the SML_ProcParValue choices, only 1 (value), 2 (period entry) and 4
                        // (time) are read. The specification also defines choice 3 (tupel entry),
                        // which this stub rejects.
                        if (choice == 1) AddValue(v, "value", it[1]);
                        else
                        {
                            Record inner = new Record();
                            if (choice == 2) Add(inner, PeriodEntry, it[1]);
                            else if (choice == 4) Add(inner, Time("SmlTime"), it[1]);
                            else throw new FormatException(f.Name + ": choice " + choice + " not supported");
                            v.Add("value", RecordParTypes.IF_RECORDPAR_TYPE_RECORD, inner);
                        }
                        r.Add(f.Name, RecordParTypes.IF_RECORDPAR_TYPE_RECORD, v);
                    }
                    break;
                case K.Seq:
                    {
                        List<Node> it = Items(n, f.Sub.Length);
                        Record sub = new Record();
                        for (int i = 0; i < f.Sub.Length; i++) Add(sub, f.Sub[i], it[i]);
                        r.Add(f.Name, RecordParTypes.IF_RECORDPAR_TYPE_RECORD, sub);
                    }
                    break;
                case K.List:
                    {
                        Record sub = new Record();
                        foreach (Node e in Items(n, -1)) Add(sub, f.Sub[0], e);
                        r.Add(f.Name, RecordParTypes.IF_RECORDPAR_TYPE_RECORD, sub);
                    }
                    break;
            }
        }

        /// <summary>
        /// Decodes one SML_Message into {SmlMsgHeader, body record, SmlMsgRawData}; null when it is
        /// malformed or its CRC16 is wrong.
        /// </summary>
        internal static Record DecodeMessage(byte[] raw)
        {
            try
            {
                int pos = 0;
                Node m = Read(raw, ref pos, raw.Length);
                List<Node> it = Items(m, 6);
                if (it[5].T != -1) return null;
                Node crcNode = it[4];
                if (Unsigned(crcNode) != Swap(Crc(raw, 0, crcNode.Start))) return null;

                Record msg = new Record();
                Record header = new Record();
                Add(header, Oct("transactionId"), it[0]);
                Add(header, new F("groupNo", K.U8), it[1]);
                Add(header, new F("abortOnError", K.U8), it[2]);
                List<Node> body = Items(it[3], 2);
                uint tag = (uint)Unsigned(body[0]);
                header.AppendUIntPar("smlMsgIdentifier", tag);
                msg.Add("SmlMsgHeader", RecordParTypes.IF_RECORDPAR_TYPE_RECORD, header);
                F spec;
                if (Bodies.TryGetValue(tag, out spec)) Add(msg, spec, body[1]);
                msg.AppendDataPar("SmlMsgRawData", raw);
                return msg;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static ulong Swap(ushort crc) { return (ulong)(((crc & 0xFF) << 8) | (crc >> 8)); }

        /// <summary>
        /// Cuts complete messages out of d from pos on (fill bytes 0x00 between them are skipped)
        /// and adds each as SmlMsgRawData; pos stops at the first incomplete message.
        /// </summary>
        internal static void SplitMessages(IList<byte> d, ref int pos, int end, Record output)
        {
            while (pos < end)
            {
                if (d[pos] == 0x00)
                {
                    pos++;
                    continue;
                }
                int start = pos;
                try
                {
                    Read(d, ref pos, end);
                }
                catch (IncompleteException)
                {
                    pos = start;
                    return;
                }
                catch (FormatException)
                {
                    pos = start + 1;
                    continue;
                }
                byte[] raw = new byte[pos - start];
                for (int i = 0; i < raw.Length; i++) raw[i] = d[start + i];
                output.AppendDataPar("SmlMsgRawData", raw);
            }
        }
    }
}
