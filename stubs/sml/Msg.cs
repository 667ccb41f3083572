// Stand-in for the message envelope of the outside SML library (cios.Msg, cios.MsgTypes): a
// message type, an id and a record that carries the payload (IfRec/RawData, SmltFlags).
using System;
using System.IO;

namespace cios
{
    public static class MsgTypes
    {
        public enum Types
        {
            MSG_UNKNOWN = 0,
            MSG_IF_RAWDATA_REQ = 0x1001,
            MSG_IF_RAWDATA_IND = 0x1002,
            MSG_IF_RAWDATA_INDICATION = MSG_IF_RAWDATA_IND,
            MSG_EM_USER_INFO_IND = 0x5001,
        }

        public static string GetMsgText(Types type) { return type.ToString(); }

        public static Types GetMsgType(string text)
        {
            Types t;
            return Enum.TryParse(text, out t) ? t : Types.MSG_UNKNOWN;
        }
    }

    public class Msg : IDisposable
    {
        public MsgTypes.Types type;
        public Uuid tid = new Uuid();
        public Record record = new Record();

        public Msg() { }
        public Msg(MsgTypes.Types type) { this.type = type; }

        public void Dispose() { record.Dispose(); }

        public void ToRecord(Record rec)
        {
            rec.Create();
            rec.AppendUIntPar("type", (uint)type);
            rec.AppendUuidPar("tid", tid);
            rec.AppendRecordPar("record", record);
        }

        public void FromRecord(Record rec)
        {
            type = (MsgTypes.Types)rec.GetFirstPar("type").GetUInt();
            rec.GetFirstPar("tid").GetUuid(tid);
            rec.GetFirstPar("record").GetRecord(record);
        }

        /// <summary>The message as bytes, read back by Create.</summary>
        public byte[] GetBuffer()
        {
            Record rec = new Record();
            ToRecord(rec);
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryWriter w = new BinaryWriter(ms);
                rec.Write(w);
                w.Flush();
                return ms.ToArray();
            }
        }

        public void Create(int version, byte[] buffer)
        {
            Record rec = new Record();
            using (MemoryStream ms = new MemoryStream(buffer))
                rec.Read(new BinaryReader(ms));
            FromRecord(rec);
        }

        public override string ToString() { return type + " " + tid + "\n" + record.ToString2(1, 0); }

        public static bool operator ==(Msg msg, MsgTypes.Types type) { return !ReferenceEquals(msg, null) && msg.type == type; }
        public static bool operator !=(Msg msg, MsgTypes.Types type) { return !(msg == type); }
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }
}
