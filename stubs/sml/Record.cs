// Stand-in for the record container of the outside SML library (cios.Record, cios.RecordPar,
// cios.RecordParTypes): an ordered list of named, typed parameters that may nest records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace cios
{
    public enum RecordParTypes
    {
        IF_RECORDPAR_TYPE_UNKNOWN = 0,
        IF_RECORDPAR_TYPE_RECORD,
        IF_RECORDPAR_TYPE_DATA,
        IF_RECORDPAR_TYPE_TEXT,
        IF_RECORDPAR_TYPE_BOOL,
        IF_RECORDPAR_TYPE_SINT,
        IF_RECORDPAR_TYPE_UINT,
        IF_RECORDPAR_TYPE_SINT64,
        IF_RECORDPAR_TYPE_UINT64,
        IF_RECORDPAR_TYPE_UUID,
        IF_RECORDPAR_TYPE_OBIS,
        IF_RECORDPAR_TYPE_TIME,

        // short names of the same types
        Boolean = IF_RECORDPAR_TYPE_BOOL,
        SInt32 = IF_RECORDPAR_TYPE_SINT,
        UInt32 = IF_RECORDPAR_TYPE_UINT,
        SInt64 = IF_RECORDPAR_TYPE_SINT64,
        UInt64 = IF_RECORDPAR_TYPE_UINT64,
        Uuid = IF_RECORDPAR_TYPE_UUID,
        Obis = IF_RECORDPAR_TYPE_OBIS,
    }

    internal class Par
    {
        public string Name;
        public RecordParTypes Type;
        public object Value;

        public Par(string name, RecordParTypes type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public Par Copy()
        {
            object v = Value;
            if (v is Record) v = ((Record)v).Copy();
            else if (v is byte[]) v = ((byte[])v).Clone();
            return new Par(Name, Type, v);
        }
    }

    /// <summary>Ordered parameters; a nested record is kept as a copy of the one appended.</summary>
    public class Record : IDisposable
    {
        internal readonly List<Par> pars = new List<Par>();

        public void Create() { pars.Clear(); }
        public void Dispose() { pars.Clear(); }

        internal Record Copy()
        {
            Record r = new Record();
            foreach (Par p in pars) r.pars.Add(p.Copy());
            return r;
        }

        internal void Add(string name, RecordParTypes type, object value) { pars.Add(new Par(name, type, value)); }

        internal Par Find(string name)
        {
            foreach (Par p in pars)
                if (p.Name == name) return p;
            return null;
        }

        internal Record FindRecord(string name)
        {
            Par p = Find(name);
            return p == null ? null : p.Value as Record;
        }

        public void AppendUIntPar(string name, uint value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_UINT, value); }
        public void AppendSIntPar(string name, int value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_SINT, value); }
        public void AppendUInt64Par(string name, ulong value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_UINT64, value); }
        public void AppendSInt64Par(string name, long value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_SINT64, value); }
        public void AppendBoolPar(string name, bool value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_BOOL, value); }
        public void AppendTextPar(string name, string value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_TEXT, value ?? ""); }
        public void AppendDataPar(string name, byte[] value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_DATA, (byte[])(value ?? new byte[0]).Clone()); }

        public void AppendDataPar(string name, byte[] value, int size)
        {
            byte[] b = new byte[size];
            Buffer.BlockCopy(value, 0, b, 0, size);
            Add(name, RecordParTypes.IF_RECORDPAR_TYPE_DATA, b);
        }

        /// <summary>Data given as dotted hex, "05.00.60".</summary>
        public void AppendDataPar(string name, string dottedHex) { AppendDataPar(name, new Data(dottedHex).GetData()); }

        public void AppendRecordPar(string name, Record value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_RECORD, value.Copy()); }
        public void AppendTimePar(string name, Time value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_TIME, value.Seconds); }
        public void AppendObisPar(string name, Obis value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_OBIS, value.GetNumber()); }
        public void AppendUuidPar(string name, Uuid value) { Add(name, RecordParTypes.IF_RECORDPAR_TYPE_UUID, value.GetBuffer()); }

        /// <summary>Sets the first parameter of that name, or appends it.</summary>
        public void SetUIntPar(string name, uint value)
        {
            Par p = Find(name);
            if (p == null) AppendUIntPar(name, value);
            else { p.Type = RecordParTypes.IF_RECORDPAR_TYPE_UINT; p.Value = value; }
        }

        public RecordPar GetFirstPar() { return new RecordPar(this, 0); }

        public RecordPar GetFirstPar(string name)
        {
            RecordPar rp = new RecordPar(this, -1);
            SeekNextPar(rp, name);
            return rp;
        }

        /// <summary>Path of names separated by '/', each step into a nested record.</summary>
        public RecordPar GetFirstParByPath(string path)
        {
            string[] steps = path.Split('/');
            Record r = this;
            for (int i = 0; i < steps.Length - 1 && r != null; i++)
                r = r.FindRecord(steps[i]);
            if (r == null) return new RecordPar(this, pars.Count);
            return r.GetFirstPar(steps[steps.Length - 1]);
        }

        public void SeekNextPar(RecordPar rp) { rp.index++; }

        public void SeekNextPar(RecordPar rp, string name)
        {
            int i = rp.index + 1;
            while (i < pars.Count && pars[i].Name != name) i++;
            rp.index = i;
        }

        public string ToString2() { return ToString2(0, 0); }

        /// <summary>One line per parameter, nested records indented by two blanks a level.</summary>
        public string ToString2(int indent, int flags)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Par p in pars)
            {
                sb.Append(' ', indent * 2).Append(p.Name).Append(" (").Append(p.Type).Append(')');
                if (p.Value is Record)
                    sb.Append('\n').Append(((Record)p.Value).ToString2(indent + 1, flags));
                else
                    sb.Append(" = ").Append(ValueText(p)).Append('\n');
            }
            return sb.ToString();
        }

        internal static string ValueText(Par p)
        {
            if (p.Value is byte[]) return BitConverter.ToString((byte[])p.Value).Replace('-', '.');
            return Convert.ToString(p.Value);
        }

        public override string ToString() { return ToString2(); }

        internal void Write(BinaryWriter w)
        {
            w.Write(pars.Count);
            foreach (Par p in pars)
            {
                w.Write(p.Name);
                w.Write((int)p.Type);
                switch (p.Type)
                {
                    case RecordParTypes.IF_RECORDPAR_TYPE_RECORD: ((Record)p.Value).Write(w); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_DATA:
                    case RecordParTypes.IF_RECORDPAR_TYPE_UUID: w.Write(((byte[])p.Value).Length); w.Write((byte[])p.Value); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_TEXT: w.Write((string)p.Value); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_BOOL: w.Write((bool)p.Value); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_SINT: w.Write((int)p.Value); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_UINT: w.Write((uint)p.Value); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_SINT64: w.Write((long)p.Value); break;
                    default: w.Write((ulong)p.Value); break;
                }
            }
        }

        internal void Read(BinaryReader r)
        {
            pars.Clear();
            int n = r.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                string name = r.ReadString();
                RecordParTypes t = (RecordParTypes)r.ReadInt32();
                object v;
                switch (t)
                {
                    case RecordParTypes.IF_RECORDPAR_TYPE_RECORD: Record sub = new Record(); sub.Read(r); v = sub; break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_DATA:
                    case RecordParTypes.IF_RECORDPAR_TYPE_UUID: v = r.ReadBytes(r.ReadInt32()); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_TEXT: v = r.ReadString(); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_BOOL: v = r.ReadBoolean(); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_SINT: v = r.ReadInt32(); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_UINT: v = r.ReadUInt32(); break;
                    case RecordParTypes.IF_RECORDPAR_TYPE_SINT64: v = r.ReadInt64(); break;
                    default: v = r.ReadUInt64(); break;
                }
                Add(name, t, v);
            }
        }
    }

    /// <summary>Cursor on one parameter of a record; invalid past the last one.</summary>
    public class RecordPar : IDisposable
    {
        private readonly Record owner;
        internal int index;

        internal RecordPar(Record owner, int index)
        {
            this.owner = owner;
            this.index = index;
        }

        private Par P
        {
            get
            {
                if (!IsValid()) throw new InvalidOperationException("record parameter not valid");
                return owner.pars[index];
            }
        }

        public bool IsValid() { return owner != null && index >= 0 && index < owner.pars.Count; }
        public void Dispose() { index = int.MaxValue; }

        public string GetName() { return P.Name; }
        public new RecordParTypes GetType() { return IsValid() ? P.Type : RecordParTypes.IF_RECORDPAR_TYPE_UNKNOWN; }

        /// <summary>Fills rec with a copy of the nested record; false when this is no record.</summary>
        public bool GetRecord(Record rec)
        {
            if (!IsValid() || !(P.Value is Record)) return false;
            rec.Create();
            foreach (Par p in ((Record)P.Value).pars) rec.pars.Add(p.Copy());
            return true;
        }

        public byte[] GetData()
        {
            object v = P.Value;
            if (v is string) return Encoding.ASCII.GetBytes((string)v);
            return (byte[])((byte[])v).Clone();
        }

        public int GetSize()
        {
            object v = P.Value;
            return v is byte[] ? ((byte[])v).Length : v is string ? ((string)v).Length : 0;
        }

        public uint GetUInt() { return Convert.ToUInt32(P.Value); }
        public int GetSInt() { return Convert.ToInt32(P.Value); }
        public ulong GetUInt64() { return P.Value is long ? (ulong)(long)P.Value : Convert.ToUInt64(P.Value); }
        public long GetSInt64() { return P.Value is ulong ? (long)(ulong)P.Value : Convert.ToInt64(P.Value); }
        public bool GetBool() { return Convert.ToBoolean(P.Value); }
        public string GetText() { return P.Value is byte[] ? Encoding.ASCII.GetString((byte[])P.Value) : Convert.ToString(P.Value); }
        public Time GetTime() { return new Time(Convert.ToUInt64(P.Value)); }
        public void GetUuid(Uuid id) { id.Create((byte[])P.Value); }
        public void GetObis(Obis obis) { obis.Set(Convert.ToUInt64(P.Value)); }

        public override string ToString() { return IsValid() ? P.Name + " = " + Record.ValueText(P) : ""; }
    }
}
