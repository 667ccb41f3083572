/*
 * One block of data for a channel: the bytes, their count and the sending gate's name.
 */
using System;


namespace TscTypes
{
    public class datamsg
    {
        public Int64 ChnNo;
        public byte[] buff;
        public int count;
        public string SrcGateName = "";
    }
}
