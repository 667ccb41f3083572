using System.Collections.Generic;

namespace CommonData
{
    /// <summary>
    /// The fields of an SmlGetProfileListReq / SmlGetProfilePackReq: server and login, the time
    /// range (choice 1 = secIndex, 2 = timestamp) and the objects asked for.
    /// </summary>
    public class GetProfileListReqSequence
    {
        public string serverId;
        public string username;
        public string password;
        public int beginTimeChoice = 1;
        public uint beginTime;
        public int endTimeChoice = 1;
        public uint endTime;
        public List<string> object_List = new List<string>();
    }
}
