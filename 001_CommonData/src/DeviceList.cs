/*
 * Describes a device with its identifiers, counters, timestamps, per-job states and GUI
 * references, plus a PLC subtype with extra firmware and kernel names, and a string-keyed
 * collection of devices. A Device also serves as an IComparer that orders devices by the text
 * built in compareValue, so sorting code passes a Device instance as the comparer. ResetJobStatus
 * returns the per-job state fields to Idle.
 */
using System;
using System.Collections;

namespace CommonData
{
    public class Device : IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Compares y against x, so sorting with this comparer gives descending compareValue order.
        /// The comparison ignores case, and a pair where either side is not a Device counts as
        /// equal.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            if (x is Device && y is Device)
            {
                return new CaseInsensitiveComparer().Compare(((Device)y).compareValue, ((Device)x).compareValue);
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// The value is built fresh on each read, and the setter discards its value. For example, a
        /// 20-character ServerId starting with "0x01", with visible true and active false, gives
        /// "wmbus-TrueFalse-True-False". A ServerId starting with "0x05" gives the "muc" prefix,
        /// and any other ServerId gives no prefix. Among devices with the same prefix, the
        /// descending sort puts visible devices before hidden ones, then active before inactive.
        /// </summary>
        public string compareValue
        {
            get
            {
                string newCompareValue = "";
                if (ServerId.StartsWith("0x01", StringComparison.Ordinal) && ServerId.Length == 20) newCompareValue += "wmbus";
                else if (ServerId.StartsWith("0x05", StringComparison.Ordinal)) newCompareValue += "muc";
                return newCompareValue + "-" + this.visible.ToString() + this.active.ToString() + "-" + this.visible.ToString() + "-" + this.active.ToString();
            }
            set { }
        }

        /// <summary>
        /// The names after WorkingOnFWUpdate are aliases that reuse earlier values, so Enum.Parse
        /// of an alias yields the base member. ToString on such a value may return either the base
        /// name or an alias, because several names share one value.
        /// </summary>
        public enum eStatus { Idle, Working, OK, NotOK, Timeout, NotNecessary, NoAccessEntry, NoTemplateFile, TemplateFileError, WorkingOnActivation, WorkingOnRights, WorkingOnDataMirror, WorkingOnPush, WorkingOnSeasonPrg, WorkingOnPatch, WorkingOnFWUpdate,
            // the template working pages' names (012) for what the template run reports
            ACTIVATION = WorkingOnActivation, STATE_ACTIVATION = WorkingOnActivation, RIGHTS = WorkingOnRights, STATE_RIGHTS = WorkingOnRights,
            DATE_SPIEGEL = WorkingOnDataMirror, STATE_DATA_MIRROR = WorkingOnDataMirror, PUSH_JOB = WorkingOnPush, STATE_PUSH = WorkingOnPush,
            SPRGEXECUTIONER = WorkingOnSeasonPrg, STATE_SWITCHINGRULE = WorkingOnSeasonPrg, SUCCESS = OK, GOOD = OK, FAILURE = NotOK, BAD = NotOK,
            COMMUNICATION_ERROR = Timeout, TIMEOUTOCCORED = Timeout, MISSING_ACCESS_DATA = NoAccessEntry, NO_ACCESS_DATA = NoAccessEntry,
            MISSING_TEMPLATES_FILE = NoTemplateFile, NO_DATA_FILE = NoTemplateFile, CORRUPTED_TEMPLATES_FILE = TemplateFileError, FILE_DAMAGED = TemplateFileError };

        /// <summary>
        /// NoAccess has no explicit value and follows Default, so it equals 7.
        /// </summary>
        public enum eMeterType { Unknown=0, Electric=1, Gas=2, Water=3, HotWater=4, HeatMeter=5, Default=6, NoAccess };

        /// <summary>
        /// Sets the five per-job states to Idle; StateStart keeps its value.
        /// </summary>
        public void ResetJobStatus()
        {
            StateActivation = eStatus.Idle;
            StateRights = eStatus.Idle;
            StateDataMirror = eStatus.Idle;
            StatePush = eStatus.Idle;
            StateSwitchingRule = eStatus.Idle;
        }

        public System.Nullable<System.DateTime> LastSynchTime;
        public System.Nullable<System.DateTime> LastHashTime;

        public String ServerId = "";
        public String DeviceType = "";
        public String Time = "";
        public String ParentServerId = "";

        public System.Nullable<bool> StateOverload;
        public System.Nullable<bool> StateRemoveForced;
        public System.Nullable<System.DateTime> DataMirrorCreatedTime;

        public String OperatingSecondsCounter = "";
        public String IP = "";
        public String Mac = "";
        public String Manufactor = "";
        /// <summary>
        /// The counters and bitrates start at -1, so a 0 appears only once a value has been
        /// assigned.
        /// </summary>
        public int NumSynchJobs = -1;
        public int NumSynchSuccesses = -1;
        public int NumSynchFails = -1;
        public int NumPushJobs = -1;
        public int NumPushSuccesses = -1;
        public int NumPushFails = -1;
        public int MaxBitrate = -1;
        public int MinBitrate = -1;
        // fw
        public System.Collections.Generic.List<CommonData.Firmware> FirmwareList = new System.Collections.Generic.List<CommonData.Firmware>();

        public int gridIndex = -1;
        public bool visible = false;
        public bool active = false;
        public System.Nullable<System.DateTime> timestampOfRequest = null;
        public System.Nullable<System.DateTime> timestampOfResponse = null;
        public Object Tag = null;
        public object RowInfo;

        public eStatus StateStart = eStatus.Idle;
        public eStatus StateActivation = eStatus.Idle;
        public eStatus StateRights = eStatus.Idle;
        public eStatus StateDataMirror = eStatus.Idle;
        public eStatus StatePush = eStatus.Idle;
        public eStatus StateSwitchingRule = eStatus.Idle;
        public Object GUIReference;
        public Object GUIReference2;
        public Object GUIReference3;
        public String AES_KEY;
        public String Username;
        public String Password;
        public String Status;
        public eMeterType MeterType;
        public String PushTarget = "NONE";
        public int SourceFileLineNumber = -1;
        public int SourceFileStatusNumber = -1;
        public int OnTimeoutRetries = 0;
    }
    /// <summary>
    /// Adds firmware and kernel names and a nullable timestamp to Device. As a subclass, it can be
    /// stored in a DeviceList and sorted with the same comparer.
    /// </summary>
    public class DevicePLC : Device
    {
        public String FWName_Current = "";
        public String FWName_Last = "";
        public String FWName_NextToLast = "";
        public String FWName_Production = "";
        public String KernelName = "";
        public System.Nullable<System.DateTime> Timestamp;
    }
    /// <summary>
    /// Adds no members to the Dictionary, so Add throws on a duplicate key, as with any Dictionary.
    /// </summary>
    public class DeviceList : System.Collections.Generic.Dictionary<string, Device>
    {
    }
}
