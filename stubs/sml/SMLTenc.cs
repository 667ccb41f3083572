// Stand-in for the SML encoder of the outside SML library (sml.SMLTenc): encodes message records
// into SML messages (Encode_*) and wraps them into the SML transport frame (Encode): escape
// sequence, begin mark, escaping of escape sequences in the data, fill bytes, end mark and CRC16.
using System;
using System.Collections.Generic;
using System.IO;
using cios;

namespace sml
{
    public class SMLTenc : IDisposable
    {
        /// <summary>SmltFlags: the message opens a transport file.</summary>
        public const uint SMLT_FLAG_BEGIN = 1;
        /// <summary>SmltFlags: the message closes a transport file.</summary>
        public const uint SMLT_FLAG_END = 2;

        // transport file being written by Encode
        private bool inFile;
        private long payloadLength;
        private ushort crc;

        public void Dispose() { inFile = false; }

        /// <summary>
        /// Encodes body (targetMsg) with header (transactionId, groupNo, abortOnError, SmltFlags)
        /// into smlData {SmltFlags, SmlMsgRawData}. 0 on success, -1 when the records do not fit the
        /// message.
        /// </summary>
        private int EncodeMessage(uint tag, Record body, Record header, Record smlData, uint flags)
        {
            try
            {
                byte[] raw = Codec.EncodeMessage(header, tag, body);
                Par given = header.Find("SmltFlags");
                if (given != null) flags |= Convert.ToUInt32(given.Value);
                smlData.Create();
                smlData.AppendUIntPar("SmltFlags", flags);
                smlData.AppendDataPar("SmlMsgRawData", raw);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int Encode_Open_Request(Record msg, Record header, Record smlData) { return EncodeMessage(0x0100, msg, header, smlData, SMLT_FLAG_BEGIN); }
        public int Encode_Open_Response(Record msg, Record header, Record smlData) { return EncodeMessage(0x0101, msg, header, smlData, SMLT_FLAG_BEGIN); }
        public int Encode_Close_Request(Record msg, Record header, Record smlData) { return EncodeMessage(0x0200, msg, header, smlData, SMLT_FLAG_END); }
        public int Encode_Close_Response(Record msg, Record header, Record smlData) { return EncodeMessage(0x0201, msg, header, smlData, SMLT_FLAG_END); }
        public int Encode_GetProcPar_Request(Record msg, Record header, Record smlData) { return EncodeMessage(0x0500, msg, header, smlData, 0); }
        public int Encode_GetProcPar_Response(Record msg, Record header, Record smlData) { return EncodeMessage(0x0501, msg, header, smlData, 0); }
        public int Encode_SetProcPar_Request(Record msg, Record header, Record smlData) { return EncodeMessage(0x0600, msg, header, smlData, 0); }

        /// <summary>messageId: SML_GETPROFILEPACKREQUEST or SML_GETPROFILELISTREQUEST (same body).</summary>
        public int Encode_GetProfile_Request(Record msg, Record header, Record smlData, int messageId) { return EncodeMessage((uint)messageId, msg, header, smlData, 0); }

        public int Encode_GetProfileList_Response(Record msg, Record header, Record smlData) { return EncodeMessage(0x0401, msg, header, smlData, 0); }
        public int Encode_GetList_Request(Record msg, Record header, Record smlData) { return EncodeMessage(0x0700, msg, header, smlData, 0); }
        public int Encode_GetList_Response(Record msg, Record header, Record smlData) { return EncodeMessage(0x0701, msg, header, smlData, 0); }
        public int Encode_Attention_Response(Record msg, Record header, Record smlData) { return EncodeMessage(0xFF01, msg, header, smlData, 0); }

        /// <summary>
        /// Replaces msg's IfRec/RawData (one encoded message) by its transport bytes. SmltFlags
        /// BEGIN starts a file (escape + 01010101), END closes it (fill bytes to a multiple of 4,
        /// escape + 1A + fill count + CRC16 over the whole file). A message outside an open file
        /// is framed as a file of its own. Returns 0, or -1 without RawData.
        /// </summary>
        public int Encode(Msg msg)
        {
            Record ifRec = msg.record.FindRecord("IfRec");
            Par data = ifRec == null ? null : ifRec.Find("RawData");
            if (data == null) return -1;
            byte[] raw = (byte[])data.Value;
            Par f = msg.record.Find("SmltFlags");
            uint flags = f == null ? 0 : Convert.ToUInt32(f.Value);

            List<byte> output = new List<byte>();
            bool alone = false;
            if (!inFile || (flags & SMLT_FLAG_BEGIN) != 0)
            {
                alone = (flags & SMLT_FLAG_BEGIN) == 0;
                inFile = true;
                payloadLength = 0;
                crc = 0xFFFF;
                Emit(output, Codec.Begin);
            }

            // an escape sequence lying on a 4-byte boundary of the data is sent twice
            for (int i = 0; i < raw.Length; i++)
            {
                if ((payloadLength + i) % 4 == 0 && i + 4 <= raw.Length && raw[i] == 0x1B && raw[i + 1] == 0x1B && raw[i + 2] == 0x1B && raw[i + 3] == 0x1B)
                {
                    Emit(output, Codec.Esc);
                    Emit(output, Codec.Esc);
                    i += 3;
                }
                else Emit(output, raw[i]);
            }
            payloadLength += raw.Length;

            if ((flags & SMLT_FLAG_END) != 0 || alone)
            {
                int fill = (int)((4 - payloadLength % 4) % 4);
                for (int i = 0; i < fill; i++) Emit(output, 0x00);
                Emit(output, Codec.Esc);
                Emit(output, 0x1A);
                Emit(output, (byte)fill);
                ushort sum = (ushort)(crc ^ 0xFFFF);
                output.Add((byte)sum);
                output.Add((byte)(sum >> 8));
                inFile = false;
            }
            data.Value = output.ToArray();
            return 0;
        }

        private void Emit(List<byte> output, params byte[] bytes)
        {
            foreach (byte b in bytes)
            {
                output.Add(b);
                crc = Codec.CrcUpdate(crc, b);
            }
        }
    }
}
