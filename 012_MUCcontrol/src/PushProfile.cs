/*
 * Holds one push profile: source server id, source address and its list of meter values.
 */
using System;
using System.Collections.Generic;
using CommonData;

namespace MUCcontrol
{
  public class PushProfile
  {
    public Boolean changed = false;

    public String SourceServerId = "";
    public String SourceAddress  = "";
    public List<MeterValue> OBIS_Identifiers = new List<MeterValue>();
  }
}
