/*
 * A plain record of one connection: status, channel and connection numbers, both ends' node and
 * gate names, and the calling ID.
 */
using System;

namespace TscTypes
{
    public class LL_CS_Info
    {
        public int status;
        public Int64 ChnNo;
        public Int64 ConnectionID;
        public string Source_Node = "";
        public string Destination_Node = "";
        public string Source_GateName = "";
        public string Destination_GateName = "";
        public string CallingID = "";
    }
}
