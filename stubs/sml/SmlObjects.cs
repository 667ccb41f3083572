// Stand-in for the SML object views of the outside SML library (cios.SmlMessageIdentifiers,
// SmlMsgHeader, SmlTree, SmlTreePath, SmlChildList, SmlProcParValue, SmlValue, SmlTime,
// SmlAttentionRes, SmlSetProcParReq): typed access to the records that sml.SMLP builds from
// decoded SML messages, with the element names of the SML specification.
using System;

namespace cios
{
    /// <summary>Message body tags of the SML specification.</summary>
    public enum SmlMessageIdentifiers : uint
    {
        SML_OPENREQUEST = 0x0100,
        SML_OPENRESPONSE = 0x0101,
        SML_CLOSEREQUEST = 0x0200,
        SML_CLOSERESPONSE = 0x0201,
        SML_GETPROFILEPACKREQUEST = 0x0300,
        SML_GETPROFILEPACKRESPONSE = 0x0301,
        SML_GETPROFILELISTREQUEST = 0x0400,
        SML_GETPROFILELISTRESPONSE = 0x0401,
        SML_GETPROCPARREQUEST = 0x0500,
        SML_GETPROCPARRESPONSE = 0x0501,
        SML_SETPARREQ = 0x0600,
        SML_GETLISTREQUEST = 0x0700,
        SML_GETLISTRESPONSE = 0x0701,
        SML_ATTENTIONRESPONSE = 0xFF01,
    }

    /// <summary>A view on one record; Dispose only lets go of it.</summary>
    public class SmlObject : IDisposable
    {
        internal Record rec;

        internal SmlObject(Record rec) { this.rec = rec; }

        public void Dispose() { rec = null; }

        internal static bool GetUInt64(Record r, string name, ref ulong value)
        {
            Par p = r == null ? null : r.Find(name);
            if (p == null) return false;
            if (p.Value is byte[])
            {
                value = 0;
                foreach (byte b in (byte[])p.Value) value = (value << 8) | b;
            }
            else value = Convert.ToUInt64(p.Value);
            return true;
        }

        internal static bool GetBytes(Record r, string name, ref byte[] value)
        {
            Par p = r == null ? null : r.Find(name);
            if (p == null || !(p.Value is byte[])) return false;
            value = (byte[])((byte[])p.Value).Clone();
            return true;
        }
    }

    /// <summary>Header of a decoded message: transactionId, groupNo, abortOnError, smlMsgIdentifier.</summary>
    public class SmlMsgHeader : SmlObject
    {
        public SmlMsgHeader(Record message) : base(message == null ? null : message.FindRecord("SmlMsgHeader")) { }

        public bool IsValid() { return rec != null && rec.Find("smlMsgIdentifier") != null; }

        public bool GetSmlMsgIdentifier(ref uint id)
        {
            ulong v = 0;
            if (!GetUInt64(rec, "smlMsgIdentifier", ref v)) return false;
            id = (uint)v;
            return true;
        }
    }

    /// <summary>SML_Tree: parName, procParVal (optional), child_List (optional).</summary>
    public class SmlTree : SmlObject
    {
        public SmlTree() : base(null) { }
        public SmlTree(Record tree) : base(tree) { }

        public bool IsValid() { return rec != null && rec.Find("parName") != null; }
        public bool GetName(ref ulong name) { return GetUInt64(rec, "parName", ref name); }

        public bool GetValue(SmlProcParValue value)
        {
            value.rec = rec == null ? null : rec.FindRecord("procParVal");
            return value.rec != null;
        }

        public bool GetChildList(SmlChildList list)
        {
            list.rec = rec == null ? null : rec.FindRecord("child_List");
            return list.rec != null;
        }

        public void ToRecord(Record target)
        {
            target.Create();
            if (rec != null)
                foreach (Par p in rec.pars) target.pars.Add(p.Copy());
        }
    }

    /// <summary>SML_TreePath: the path_Entry list.</summary>
    public class SmlTreePath : SmlObject
    {
        public SmlTreePath() : base(null) { }
        public bool IsValid() { return rec != null; }
    }

    /// <summary>child_List of an SML_Tree.</summary>
    public class SmlChildList : SmlObject
    {
        public SmlChildList() : base(null) { }

        public bool GetTreeCount(ref int count)
        {
            if (rec == null) return false;
            count = 0;
            foreach (Par p in rec.pars)
                if (p.Value is Record) count++;
            return true;
        }

        public bool GetTreeEntry(SmlTree tree, int index)
        {
            if (rec == null) return false;
            foreach (Par p in rec.pars)
                if (p.Value is Record && index-- == 0)
                {
                    tree.rec = (Record)p.Value;
                    return true;
                }
            return false;
        }
    }

    /// <summary>SML_ProcParValue: choice type (1 value, 2 period entry, 3 tupel entry, 4 time) and value.</summary>
    public class SmlProcParValue : SmlObject
    {
        public SmlProcParValue() : base(null) { }
        public SmlProcParValue(Record procParVal) : base(procParVal) { }

        public bool IsValid() { return rec != null && rec.Find("type") != null; }

        public bool GetType(ref uint type)
        {
            ulong v = 0;
            if (!GetUInt64(rec, "type", ref v)) return false;
            type = (uint)v;
            return true;
        }

        /// <summary>The plain value of choice 1.</summary>
        public bool GetParValue(SmlValue value)
        {
            uint type = 0;
            Par p = rec == null ? null : rec.Find("value");
            value.par = (GetType(ref type) && type == 1 && p != null && !(p.Value is Record)) ? p : null;
            return value.par != null;
        }
    }

    /// <summary>SML_Value. GetType gives 1 bool, 2 octet string, 3 uint32, 4 uint64, 5 int32, 6 int64.</summary>
    public class SmlValue : SmlObject
    {
        internal Par par;

        public SmlValue() : base(null) { }

        public bool IsValid() { return par != null; }

        public bool GetType(ref uint type)
        {
            if (par == null) return false;
            switch (par.Type)
            {
                case RecordParTypes.IF_RECORDPAR_TYPE_BOOL: type = 1; break;
                case RecordParTypes.IF_RECORDPAR_TYPE_DATA:
                case RecordParTypes.IF_RECORDPAR_TYPE_TEXT: type = 2; break;
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT: type = 3; break;
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT64:
                case RecordParTypes.IF_RECORDPAR_TYPE_OBIS: type = 4; break;
                case RecordParTypes.IF_RECORDPAR_TYPE_SINT: type = 5; break;
                case RecordParTypes.IF_RECORDPAR_TYPE_SINT64: type = 6; break;
                default: type = 0; break;
            }
            return true;
        }

        private bool Is(params RecordParTypes[] types) { return par != null && Array.IndexOf(types, par.Type) >= 0; }

        public bool GetBool(ref bool value)
        {
            if (!Is(RecordParTypes.IF_RECORDPAR_TYPE_BOOL)) return false;
            value = (bool)par.Value;
            return true;
        }

        public bool GetString(ref byte[] value)
        {
            if (!Is(RecordParTypes.IF_RECORDPAR_TYPE_DATA, RecordParTypes.IF_RECORDPAR_TYPE_TEXT)) return false;
            value = par.Value is string ? System.Text.Encoding.ASCII.GetBytes((string)par.Value) : (byte[])((byte[])par.Value).Clone();
            return true;
        }

        public bool GetUInt(ref uint value)
        {
            if (!Is(RecordParTypes.IF_RECORDPAR_TYPE_UINT)) return false;
            value = (uint)par.Value;
            return true;
        }

        public bool GetUInt64(ref ulong value)
        {
            if (!Is(RecordParTypes.IF_RECORDPAR_TYPE_UINT, RecordParTypes.IF_RECORDPAR_TYPE_UINT64, RecordParTypes.IF_RECORDPAR_TYPE_OBIS)) return false;
            value = Convert.ToUInt64(par.Value);
            return true;
        }

        public bool GetSInt(ref int value)
        {
            if (!Is(RecordParTypes.IF_RECORDPAR_TYPE_SINT)) return false;
            value = (int)par.Value;
            return true;
        }

        public bool GetSInt64(ref long value)
        {
            if (!Is(RecordParTypes.IF_RECORDPAR_TYPE_SINT, RecordParTypes.IF_RECORDPAR_TYPE_SINT64)) return false;
            value = Convert.ToInt64(par.Value);
            return true;
        }
    }

    /// <summary>SML_Time: choice 1 secIndex, 2 timestamp (seconds since 1970 UTC).</summary>
    public class SmlTime : SmlObject
    {
        private uint type;
        private uint value;

        public SmlTime() : base(null) { }

        public void SetTime(uint type, uint value)
        {
            this.type = type;
            this.value = value;
        }

        /// <summary>Appends the record name {type, value} to target.</summary>
        public void ToRecord(Record target, string name)
        {
            Record r = new Record();
            r.AppendUIntPar("type", type);
            r.AppendUIntPar("value", value);
            target.AppendRecordPar(name, r);
        }
    }

    /// <summary>SML_Attention.Res: serverId, attentionNo, attentionMsg (optional).</summary>
    public class SmlAttentionRes : SmlObject
    {
        public SmlAttentionRes(Record message) : base(message == null ? null : message.FindRecord("SmlAttentionRes")) { }

        public bool IsValid() { return rec != null && rec.Find("attentionNo") != null; }
        public bool GetAttNo(ref ulong attentionNo) { return GetUInt64(rec, "attentionNo", ref attentionNo); }
        public bool GetServerId(ref byte[] serverId) { return GetBytes(rec, "serverId", ref serverId); }
        public bool GetAttMsg(ref byte[] attentionMsg) { return GetBytes(rec, "attentionMsg", ref attentionMsg); }
    }

    /// <summary>SML_SetProcParameter.Req: serverId, username, password, parTreePath, parTree.</summary>
    public class SmlSetProcParReq : SmlObject
    {
        public SmlSetProcParReq(Record message) : base(message == null ? null : message.FindRecord("SmlSetProcParReq")) { }

        public bool IsValid() { return rec != null && rec.Find("parTreePath") != null; }

        public bool GetTreePath(ref SmlTreePath path)
        {
            path = new SmlTreePath();
            path.rec = rec == null ? null : rec.FindRecord("parTreePath");
            return path.rec != null;
        }

        public bool GetTree(ref SmlTree tree)
        {
            tree = new SmlTree(rec == null ? null : rec.FindRecord("parTree"));
            return tree.rec != null;
        }
    }
}
