// Stand-in for the SML parser of the outside SML library (sml.SMLP): turns the messages that
// sml.SMLTdec cut out into records named after the SML specification (see cios.SmlObjects).
using System;
using System.Collections.Generic;
using cios;

namespace sml
{
    public class SMLP : IDisposable
    {
        private int nextKey;

        public void Dispose() { }

        /// <summary>
        /// Adds one record per SmlMsgRawData of smlMsgIdList to messages, provided SmltFlags there
        /// is 3 (a whole file). Messages that are malformed or fail their CRC16 are left out.
        /// amount is the number added.
        /// </summary>
        public void SmlParser(Record smlMsgIdList, Dictionary<int, Record> messages, ref int amount)
        {
            amount = 0;
            Par flags = smlMsgIdList.Find("SmltFlags");
            if (flags == null || Convert.ToUInt32(flags.Value) != (SMLTenc.SMLT_FLAG_BEGIN | SMLTenc.SMLT_FLAG_END)) return;
            foreach (Par p in smlMsgIdList.pars)
            {
                if (p.Name != "SmlMsgRawData") continue;
                Record msg = Codec.DecodeMessage((byte[])p.Value);
                if (msg == null) continue;
                messages[nextKey++] = msg;
                amount++;
            }
        }
    }
}
