/*
 * Holds two public tables that callers read and change directly: Channels, keyed by a 64-bit
 * channel number and holding the node and gate names of both ends, and PushChnList, keyed by int
 * and holding push channel parameters.
 */
using System;
using System.Collections.Generic;


namespace TscTypes
{
    public class ConnectionList
    {
        public Dictionary<Int64, Channel> Channels = new Dictionary<Int64, Channel>();

        // Push TSC3: Liste alle aktiven Push-Kanaele
        public Dictionary<int, PushDataParameter> PushChnList = new Dictionary<int, PushDataParameter>();
        //##########################################################

        public class Channel
        {
            public Int64 ChnNo;
            public string GateName1 = "";
            public string GateName2 = "";
            public string NodeName1 = "";
            public string NodeName2 = "";
        }
    }
}
