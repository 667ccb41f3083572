/*
 * Holds the settings of one push job and fills them either from fixed defaults or by walking the
 * child entries of an ObisObj tree. Both ObisObj constructors hand off to buildDevPushJob. It
 * takes the job position from the parent's obisNr, then matches each child's obisNr to set
 * interval, delay, data source, push target and service. Source and service are stored as whatever
 * index numbers the caller hands in: the one-argument constructor passes the class's INDEX_
 * constants, while the longer one lets the caller supply its own numbering. A profile-type source
 * also builds a PushProfile and stores it in ActiveProfile.
 */
using System;
using CommonData;

namespace MUCcontrol
{
  public class DevPushJob
  {
    /// <summary>
    /// Source index numbers written to source when the matching code is found; they are only
    /// defaults, since the longer constructor can pass other numbers in their place.
    /// </summary>
    public static int INDEX_PROFILE          = 1;
    public static int INDEX_VISIBLE          = 2;
    public static int INDEX_ACTIVE           = 3;
    public static int INDEX_INSTALL          = 4;
    public static int INDEX_DEVINFOS         = 5;
    /// <summary>
    /// Service index numbers for the service field; they reuse the values 1 to 3 of the source
    /// indexes above, so a source and a service value with the same number are unrelated.
    /// </summary>
    public static int INDEX_D_SERVICE_IPT    = 1;
    public static int INDEX_D_SERVICE_KNX_RF = 2;
    public static int INDEX_D_SERVICE_SML    = 3;

    /// <summary>
    /// Defaults copied by SetToDefault and the bool constructor; the ObisObj constructors leave
    /// intervall, delay and PushTarget empty unless a matching child entry sets them.
    /// </summary>
    public static String D_INTERVALL = "900";
    public static String D_DELAY     = "180";
    public static String D_PUSHTARGET= "NONE";

    public Boolean enabled   = false;
    public Boolean changed   = false;

    /// <summary>
    /// Stays -1 until buildDevPushJob parses it from the parent obisNr.
    /// </summary>
    public int position      = -1;
    public int positionToWrite = -1;// use it for Migration to read from and to write to other db ==> changes index
    public String intervall  = "";
    public String delay      = "";
    public String PushTarget = "";
    /// <summary>
    /// source and service stay -1 when no child entry, or no known code, sets them.
    /// </summary>
    public int service       = -1;
    public int source        = -1;
    public CommonData.eReadSource ReadSource = eReadSource.normal;
    public String CacheDate  = "";

    public PushProfile ActiveProfile = null;

    /// <summary>
    /// Unlike the bool constructor, this also switches ReadSource to profile; position, source,
    /// service and ActiveProfile are left as they were.
    /// </summary>
    public void SetToDefault(bool enabled_)
    {
      this.enabled    = enabled_;
      this.intervall  = DevPushJob.D_INTERVALL;
      this.delay      = DevPushJob.D_DELAY;
      this.PushTarget = DevPushJob.D_PUSHTARGET;
      this.ReadSource = eReadSource.profile;
    }

    public DevPushJob(bool enabled_)
    {
      this.enabled    = enabled_;
      this.intervall  = DevPushJob.D_INTERVALL;
      this.delay      = DevPushJob.D_DELAY;
      this.PushTarget = DevPushJob.D_PUSHTARGET;
    }



    /// <summary>
    /// Passes the class's own INDEX_ constants in the parameter order the longer constructor
    /// expects.
    /// </summary>
    public DevPushJob(ObisObj obj)
    {
      buildDevPushJob(obj, INDEX_INSTALL, INDEX_VISIBLE, INDEX_ACTIVE, INDEX_DEVINFOS, INDEX_PROFILE,INDEX_D_SERVICE_IPT,INDEX_D_SERVICE_SML,INDEX_D_SERVICE_KNX_RF);
    }

    public DevPushJob(ObisObj obj, int INDEX_INSTALL, int INDEX_VISIBLE, int INDEX_ACTIVE, int INDEX_DEVINFOS, int INDEX_PROFILE, int INDEX_D_SERVICE_IPT, int INDEX_D_SERVICE_SML, int INDEX_D_SERVICE_KNX_RF)
    {
      buildDevPushJob(obj, INDEX_INSTALL, INDEX_VISIBLE, INDEX_ACTIVE, INDEX_DEVINFOS, INDEX_PROFILE, INDEX_D_SERVICE_IPT, INDEX_D_SERVICE_SML, INDEX_D_SERVICE_KNX_RF);
    }


    private void buildDevPushJob(ObisObj obj,
                                 int INDEX_INSTALL,
                                 int INDEX_VISIBLE,
                                 int INDEX_ACTIVE,
                                 int INDEX_DEVINFOS,
                                 int INDEX_PROFILE,
                                 int INDEX_D_SERVICE_IPT,
                                 int INDEX_D_SERVICE_SML,
                                 int INDEX_D_SERVICE_KNX_RF)
    {
      if (obj != null)
      {
        enabled = true;
      }
      else
      {
        enabled = false;
      }
      // The fixed prefix is stripped and the rest goes to HexStringToSInt; for an obisNr of
      // 0x8181C78A0103 the string "03" is parsed.
      position = CommonData.Converter.HexStringToSInt(obj.path.obisNr.Replace("0x8181C78A01", ""));

      // Children are handled in stored order; an unknown obisNr is ignored, and a repeated one
      // overwrites what an earlier child set.
      foreach (ObisObj subObj in ((ObisList)(obj.value)).ElementList.Values)
      {
        switch (subObj.path.obisNr)
        {
          case "0x8181C78A02FF":
            {
              intervall = subObj.value.ToString();
              break;
            }
          case "0x8181C78A03FF":
            {
              delay = subObj.value.ToString();
              break;
            }
          case "0x8181C78A04FF":
            {
              // The source entry comes in two forms: a list holding procParVal and child_List
              // entries, or a plain value holding the code directly, handled in the else branch.
              if (subObj.value is ObisList)
              {
                ObisObj procParVal = ((ObisList)(subObj.value)).ElementList["procParVal"];
                ObisObj child_list = ((ObisList)(subObj.value)).ElementList["child_List"];


                // The code is mapped to one of the index parameters; a code with no case leaves
                // source unchanged.
                switch (procParVal.value.ToString())
                {
                  case "0x8181C78A43FF":
                    {
                      source = INDEX_INSTALL;
                      break;
                    }
                  case "0x8181C78A44FF":
                    {
                      source = INDEX_VISIBLE;
                      break;
                    }
                  case "0x8181C78A45FF":
                    {
                      source = INDEX_ACTIVE;
                      break;
                    }
                  case "0x8181C78A46FF":
                    {
                      source = INDEX_DEVINFOS;
                      break;
                    }
                  case "0x8181C78A42FF":
                    {
                      source = INDEX_PROFILE;
                      // Only the profile code builds a PushProfile; each such entry creates a new
                      // one that replaces ActiveProfile.
                      PushProfile profile = new PushProfile();
                      foreach (ObisObj subsubObj in (((ObisList)(child_list.value)).ElementList.Values))
                      {
                        switch (subsubObj.path.obisNr)
                        {
                          case "0x8181C78A81FF":
                            {
                              // A continue inside this switch moves on to the next child_List
                              // entry and so skips the check below; only the identifier-list case
                              // uses break, so that check runs only after the identifier-list
                              // entry.
                              if (!subsubObj.ValueIsValid) continue;
                              profile.SourceServerId = subsubObj.value.ToString();
                              continue;
                            }
                          case "0x8181C78A82FF":
                              if(subsubObj.ValueIsValid)
                              {
                                  // An identifier whose Obis_Id is already in the profile is
                                  // skipped, so the first position seen for a value is kept.
                                  foreach (ObisObj subsubsubObj in (((ObisList)(subsubObj.value)).ElementList.Values))
                                  {
                                    bool inList = false;
                                    foreach (MeterValue m in profile.OBIS_Identifiers)
                                    {
                                      if (m.Obis_Id == subsubsubObj.value.ToString())
                                      {
                                        inList = true;
                                        break;
                                      }
                                    }
                                    if (!inList)
                                    {
                                      MeterValue mv = new MeterValue();
                                      mv.Obis_Id = subsubsubObj.value.ToString();
                                      // Position is the obisNr suffix after 0x8181C78A82 passed to
                                      // HexStringToSInt; for 0x8181C78A8203 the string "03" is
                                      // parsed.
                                      mv.position = CommonData.Converter.HexStringToSInt(subsubsubObj.path.obisNr.Replace("0x8181C78A82",""));
                                      profile.OBIS_Identifiers.Add(mv);
                                    }
                                  }
                              }
                              break;
                          case "0x8181C78A83FF":
                              if (!subsubObj.ValueIsValid)
                              {
                                  // An invalid value clears any address set by an earlier entry.
                                  profile.SourceAddress = "";
                                  continue;
                              }
                              profile.SourceAddress = subsubObj.value.ToString();
                              continue;
                          default:
                            continue;
                        } //switch()

                        // When the identifier entry was invalid or added nothing, a single
                        // placeholder identifier 0x000000000000 at position 1 is added so the
                        // profile is not left without identifiers.
                        if(profile.OBIS_Identifiers.Count <= 0)
                        {
                            if (PathList.MeterValueDict.ContainsKey("0x000000000000"))
                            {
                              MeterValueText mvt = PathList.MeterValueDict["0x000000000000"];
                              string s = mvt.Text[UCtrlPage.CurrentLanguageID];
                            }
                            MeterValue mv = new MeterValue();
                            mv.Obis_Id = "0x000000000000";
                            mv.position = 1;
                            profile.OBIS_Identifiers.Add(mv);
                        }
                      }

                      ActiveProfile = profile;

                      break;
                    }

                  default:
                    break;
                } //switch()
              }
              else
              {
                // Plain-value form: same code mapping as above, but no profile is built and
                // ActiveProfile is left unchanged.
                switch (subObj.value.ToString())
                {
                  case "0x8181C78A43FF":
                    {
                      source = INDEX_INSTALL;
                      break;
                    }
                  case "0x8181C78A44FF":
                    {
                      source = INDEX_VISIBLE;
                      break;
                    }
                  case "0x8181C78A45FF":
                    {
                      source = INDEX_ACTIVE;
                      break;
                    }
                  case "0x8181C78A46FF":
                    {
                      source = INDEX_DEVINFOS;
                      break;
                    }
                  case "0x8181C78A42FF":
                    {
                      source = INDEX_PROFILE;
                      break;
                    }
                  default:
                    break;
                }
              }
              break;
            }
          case "0x8147170700FF":
            {
              ObisObj subObj_ = (ObisObj)(subObj);
              String target = "";
              // An invalid value leaves target empty, and that empty string still goes through
              // HexStr2OctetStr and replaces PushTarget; a valid one has its 0x prefix removed
              // first.
              if (subObj_.ValueIsValid)
              {
                target = subObj_.value.ToString();
                target = target.Replace("0x", "");
              }

              PushTarget = CommonData.Converter.HexStr2OctetStr(target);
              break;
            }
          case "0x8149000010FF":
            {
              ObisObj subObj_; // subObj is const => additional variable

              subObj_ = (ObisObj)(subObj);
              // Maps the service code to the caller's service index; an unknown code leaves
              // service as it was.
              switch ((subObj_).value.ToString())
              {
                case "0x8181C78A21FF":
                  {
                    service = INDEX_D_SERVICE_IPT;
                    break;
                  }
                case "0x8181C78A22FF":
                  {
                  service = INDEX_D_SERVICE_SML;
                    break;
                  }
                case "0x8181C78A23FF":
                  {
                  service = INDEX_D_SERVICE_KNX_RF;
                    break;
                  }
                default:
                  {
                    break;
                  }

              } //switch ((subObj_).value.ToString())

              break;
            }

          default:
            {
              break;
            }
        } //(subObj.path.obisNr)

      } //foreach
    } //buildDevPushJob()

  }
}
