using System.Collections.Generic;
using CommonData;

namespace MUC_Cfg_ResponseParser
{
    /// <summary>
    /// The rows of a profile read (one per SmlGetProfListRes), and the attention number when
    /// the device answered the read with an attention.
    /// </summary>
    public class ProfileListResponses : List<ProfileRow>
    {
        public string Attention = "";
    }

    /// <summary>
    /// One profile row: its server, valTime and status, and the period entries it carries, keyed
    /// by the row's valTime.
    /// </summary>
    public class ProfileRow
    {
        public string serverId = "";
        public string valTime = "";
        public string status = "";
        public Dictionary<string, List<PeriodEntry>> period_List = new Dictionary<string, List<PeriodEntry>>();
    }
}
