using System;
using System.Collections.Generic;
using CommonData;

namespace MUCcontrol
{
  /// <summary>
  /// Holds the jobs of one server, keyed by job position.
  /// </summary>
  public class ListOfPushJobs : Dictionary<int, DevPushJob> 
  {   // index = position of Obis-Identifier
    public List<int> RemoveList = new List<int>();
  }

  /// <summary>
  /// Holds the job lists, keyed by server id.
  /// </summary>
  public class PushPerServerID : Dictionary<String, ListOfPushJobs>
  { // first index = ServerID
    // second index = OBIS-Identifier-Position
  }
}
