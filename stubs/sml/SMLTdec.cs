// Stand-in for the SML decoder of the outside SML library (sml.SMLTdec): collects received bytes
// and cuts SML messages out of them. Mode 0 reads the SML transport frame (begin mark, escaped
// data, fill bytes, end mark, CRC16) and gives the messages of a file only once the whole file
// has arrived with a correct CRC; mode 1 reads messages without frame.
using System;
using System.Collections.Generic;
using cios;

namespace sml
{
    public class SMLTdec : IDisposable
    {
        private readonly int mode;
        private readonly List<byte> buffer = new List<byte>();
        private readonly List<byte> payload = new List<byte>();
        private bool inFile;
        private ushort crc;
        private uint restCount;

        /// <summary>mode 0: transport frame, mode 1: messages without frame.</summary>
        public SMLTdec(int mode)
        {
            this.mode = mode;
        }

        public void Dispose()
        {
            buffer.Clear();
            payload.Clear();
            inFile = false;
        }

        /// <summary>Bytes at the end of the last input that follow the file that was completed.</summary>
        public uint GetRestCnt() { return restCount; }

        /// <summary>
        /// Takes msg's IfRec/RawData and fills smlMsgOut with one SmlMsgRawData per complete
        /// message and SmltFlags (3 once a whole file was read). Returns 0 when a file was read,
        /// 2 when bytes follow it (GetRestCnt tells how many; they are not kept), 1 when more bytes
        /// are needed, -1 when a file was refused (wrong CRC or broken frame).
        /// </summary>
        public int Decode(Msg msg, Record smlRecData, Record smlMsgOut)
        {
            restCount = 0;
            smlMsgOut.Create();
            RecordPar rp = msg.record.GetFirstParByPath("IfRec/RawData");
            if (!rp.IsValid()) return -1;
            buffer.AddRange(rp.GetData());

            if (mode == 1)
            {
                int pos = 0;
                Codec.SplitMessages(buffer, ref pos, buffer.Count, smlMsgOut);
                buffer.RemoveRange(0, pos);
                return 0;
            }
            return DecodeTransport(smlMsgOut);
        }

        private bool EscAt(int pos)
        {
            for (int i = 0; i < 4; i++)
                if (buffer[pos + i] != 0x1B) return false;
            return true;
        }

        private void Crc(int pos, int count)
        {
            for (int i = pos; i < pos + count; i++) crc = Codec.CrcUpdate(crc, buffer[i]);
        }

        private void StartFile(int pos)
        {
            inFile = true;
            payload.Clear();
            crc = 0xFFFF;
            Crc(pos, 8);
        }

        private int DecodeTransport(Record smlMsgOut)
        {
            bool refused = false;
            int pos = 0;
            while (true)
            {
                if (!inFile)
                {
                    int begin = IndexOfBegin(pos);
                    if (begin < 0)
                    {
                        // keep what may be the first part of a begin mark
                        int keep = Math.Min(7, buffer.Count);
                        buffer.RemoveRange(0, buffer.Count - keep);
                        return refused ? -1 : 1;
                    }
                    StartFile(begin);
                    pos = begin + 8;
                    continue;
                }
                if (buffer.Count - pos < 4) break;
                if (!EscAt(pos))
                {
                    Crc(pos, 4);
                    payload.AddRange(buffer.GetRange(pos, 4));
                    pos += 4;
                    continue;
                }
                if (buffer.Count - pos < 8) break;
                byte b = buffer[pos + 4];
                if (EscAt(pos + 4))
                {
                    Crc(pos, 8);
                    payload.AddRange(Codec.Esc);
                    pos += 8;
                }
                else if (b == 0x01 && buffer[pos + 5] == 0x01 && buffer[pos + 6] == 0x01 && buffer[pos + 7] == 0x01)
                {
                    // a new begin mark: the unfinished file before it is dropped
                    StartFile(pos);
                    pos += 8;
                }
                else if (b == 0x1A)
                {
                    Crc(pos, 6);
                    ushort sum = (ushort)(crc ^ 0xFFFF);
                    int fill = buffer[pos + 5];
                    bool ok = buffer[pos + 6] == (byte)sum && buffer[pos + 7] == (byte)(sum >> 8) && fill <= 3 && fill <= payload.Count;
                    pos += 8;
                    inFile = false;
                    if (!ok)
                    {
                        refused = true;
                        continue;
                    }
                    payload.RemoveRange(payload.Count - fill, fill);
                    int p = 0;
                    Codec.SplitMessages(payload, ref p, payload.Count, smlMsgOut);
                    smlMsgOut.SetUIntPar("SmltFlags", SMLTenc.SMLT_FLAG_BEGIN | SMLTenc.SMLT_FLAG_END);
                    restCount = (uint)(buffer.Count - pos);
                    buffer.Clear();
                    payload.Clear();
                    return restCount > 0 ? 2 : 0;
                }
                else
                {
                    // unknown escape: the file is broken
                    inFile = false;
                    refused = true;
                    pos += 8;
                }
            }
            buffer.RemoveRange(0, pos);
            return refused ? -1 : 1;
        }

        private int IndexOfBegin(int start)
        {
            for (int i = start; i + 8 <= buffer.Count; i++)
            {
                int j = 0;
                while (j < 8 && buffer[i + j] == Codec.Begin[j]) j++;
                if (j == 8) return i;
            }
            return -1;
        }
    }
}
