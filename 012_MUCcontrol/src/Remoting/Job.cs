/*
 * Models an imported job: a target with connection parameters in ComPar, a set of named Actions,
 * and a list of TimePoints at which it starts, each carrying its own eStatus. checkImportStatus,
 * on the job and on each action, validates the imported values and sets Ready or ErrorByImport;
 * resetStatus simply re-runs that validation. Every status change of a job, action or time point,
 * and every assignment of the job's start or end time, is reported through the static
 * OnSendAsyncMsgToARCCtrl event. Each report is a Cmd_StatusChanged ARCMsg whose obj is the
 * changed object. Time points sort by their start time, and the job counts its finished actions
 * and time points.
 */
using System;
using System.Collections.Generic;
using MUCcontrol.Remoting.FileHandler;

namespace MUCcontrol.Remoting
{
    /// <summary>
    /// Serialization covers instance fields only; the static event and its subscribers are not part
    /// of the serialized state.
    /// </summary>
    [Serializable()]
    public class Job
    {


        public enum eStatus
        {
            Idle, ErrorByImport, ErrorByInit, ErrorByProcessing, ErrorByFileParsing, Ready, SettingConnectParameters, Connecting, Disconnecting, Working,
            Finished, AbortedByUser, AbortedByTimeout, AbortedByNoConnection, AbortedByNoConnectionWhileWaitingForAnswer, IgnoredTimepast, Impracticable
        } ;

        // declare delegate
        public delegate void OnSendAsyncMsgToARCCtrlDelegate(MsgNodeHandler.ARCMsg msg);
        /// <summary>
        /// Static, so one set of subscribers receives messages from every Job, Action and
        /// TimePoint. Handlers run synchronously on the thread that sets the property, and they
        /// must check the type of msg.obj to know what changed.
        /// </summary>
        public static event OnSendAsyncMsgToARCCtrlDelegate OnSendAsyncMsgToARCCtrl;

        /// <summary>
        /// resetStatus clears this flag; nothing else in this class reads or sets it.
        /// </summary>
        public bool statusAlreadyLoged = false;

        public System.DateTime? startTime_ = null;
        public System.DateTime? startTime
        {
            get { return startTime_; }
            // The event fires on every assignment, including null or a value equal to the current
            // one.
            set
            {
                startTime_ = value;

                // send event
                if (OnSendAsyncMsgToARCCtrl != null)
                {
                    MsgNodeHandler.ARCMsg sendmsg = new MsgNodeHandler.ARCMsg(MsgNodeHandler.eARCCommandID.Cmd_StatusChanged);
                    sendmsg.obj = this;
                    OnSendAsyncMsgToARCCtrl(sendmsg);
                }
            }
        }
        public System.DateTime? endTime_ = null;
        public System.DateTime? endTime
        {
            get { return endTime_; }
            set
            {
                endTime_ = value;

                // send event
                if (OnSendAsyncMsgToARCCtrl != null)
                {
                    MsgNodeHandler.ARCMsg sendmsg = new MsgNodeHandler.ARCMsg(MsgNodeHandler.eARCCommandID.Cmd_StatusChanged);
                    sendmsg.obj = this;
                    OnSendAsyncMsgToARCCtrl(sendmsg);
                }
            }
        }
        /// <summary>
        /// Returns only the time of day in 24-hour form, dropping the date; an unset start gives
        /// 00:00:00.
        /// </summary>
        public string getStartTime()
        {
            if (this.startTime != null) return this.startTime.Value.ToString("HH:mm:ss");
            else return "00:00:00";
        }
        /// <summary>
        /// Hours come from TotalHours, so spans of a day or more don't wrap: a start at 22:00:00
        /// and an end at 00:30:15 the next day give 02:30:15, and a 26-hour span shows 26:00:00.
        /// Both times must be set; otherwise the result is 00:00:00.
        /// </summary>
        public string getDurationTime()
        {
            if (this.startTime != null && this.endTime != null)
            {
                TimeSpan durationTime = this.endTime.Value.Subtract(this.startTime.Value);
                return String.Format("{0:00}:{1:00}:{2:00}", (int)durationTime.TotalHours, durationTime.Minutes, durationTime.Seconds);
            }
            return "00:00:00";
        }
        /// <summary>
        /// Holds the status from before the most recent set of Status; Prev_Status returns it and
        /// ignores assignments.
        /// </summary>
        private eStatus prev_status;
        public eStatus Prev_Status
        {
            get { return prev_status; }
            set {}
        }
        private eStatus _status;
        public string lastConnectionString = "";
        /// <summary>
        /// Copies the job's status onto the current time point. It does nothing when there is no
        /// current time point or the statuses already match. A time point that is Finished or
        /// IgnoredTimepast is never overwritten here.
        /// </summary>
        public void synchCurrentTimePointStatus()
        {
            if (current_timePoint != null && current_timePoint.Status != this._status && current_timePoint.Status != eStatus.IgnoredTimepast && current_timePoint.Status != eStatus.Finished)
                current_timePoint.Status = this._status;
        }
        public eStatus Status
        {
            get { return this._status; }
            // Unlike the Action and TimePoint setters, this one updates prev_status and raises the
            // event even when the value is unchanged, so each repeated assignment in
            // checkImportStatus sends its own message.
            set
            {
                prev_status = this._status;
                this._status = value;
                switch (this._status)
                {
                    case eStatus.Ready:
                        break;
                    case eStatus.ErrorByFileParsing:
                        break;
                    case eStatus.ErrorByImport:
                        break;
                    case eStatus.ErrorByInit:
                        break;
                    case eStatus.ErrorByProcessing:
                        break;
                    case eStatus.SettingConnectParameters:
                        break;
                    case eStatus.Connecting:
                        break;
                    case eStatus.Disconnecting:
                        break;
                    case eStatus.Working:
                        break;
                    case eStatus.Finished:
                        break;
                    case eStatus.AbortedByNoConnection:
                        break;
                    case eStatus.AbortedByNoConnectionWhileWaitingForAnswer:
                        break;
                    case eStatus.AbortedByTimeout:
                        break;
                    case eStatus.AbortedByUser:
                        break;
                }
                // send event
                if (OnSendAsyncMsgToARCCtrl != null)
                {
                    MsgNodeHandler.ARCMsg sendmsg = new MsgNodeHandler.ARCMsg(MsgNodeHandler.eARCCommandID.Cmd_StatusChanged);
                    sendmsg.obj = this;
                    OnSendAsyncMsgToARCCtrl(sendmsg);
                }
            }
        }
        /// <summary>
        /// Joins id and serverId with an underscore, so id J1 and serverId S7 give J1_S7;
        /// assignments are ignored.
        /// </summary>
        public string key
        {
            get { return this.id + "_" + this.serverId; }
            set {}
        }


        [Serializable()]
        public class Action
        {
            public const String ID_SNAPSHOT = "SNAPSHOT";
            public const String ID_TOPOLOGY = "TOPOLOGY";
            public const String ID_DEVICELIST = "DEVICELIST";
            public const String ID_LOGBOOK = "LOGBOOK";
            public const String ID_TIMEOPTION = "TIMEOPTION";
            public const String ID_FW_UPLOAD = "FW_UPLOAD";
            public const String ID_FW_FILEPATH_DC = "FW_FILEPATH_DC";
            public const String ID_FW_FILEPATH_PLC = "FW_FILEPATH_PLC";
            public const String ID_FW_FILEPATH_GPRS = "FW_FILEPATH_GPRS";
            public const String ID_FW_FILEPATH_DSL = "FW_FILEPATH_DSL";
            public const String ID_FW_LIST = "FW_LIST";
            public const String ID_FW_ACTIVATING = "FW_ACTIVATING";
            public const String ID_FW_NAME = "FW_NAME";
            public const String ID_FW_INDEX = "FW_INDEX";
            public const String ID_FW_ACTION = "FW_ACTION";
            public const String ID_FW_ACTION_TIME = "FW_ACTION_TIME";
            public const String ID_FW_KERNELUPDATE = "FW_KERNELUPDATE";
            public const String ID_TIMEOUT = "TIMEOUT";
            public const String ID_DISCONNECT = "DISCONNECT";
            public const String ID_RETRIES = "RETRIES";
            public const String ID_DIRECTORYPATH = "DIRECTORYPATH";
            public const String ID_GSM_GPRS = "GSM_GPRS";
            public const String ID_MISC = "MISC";
            public const String ID_WAN_IF_REBOOT = "WAN_IF_REBOOT";
            public const String ID_LOG_PERIOD_RECORD = "LOG_PERIOD_RECORD";

            public bool readSent = false;
            public bool writeSent = false;
            public int currentDisconnectOnTimes = 0; // ... for the info how many devices have already performed 'Disconnect'

            public int maxRetries = 0;
            public int currentRetries = 0;

            public Job parentJob = null;

            /// <summary>
            /// Nullable so that MISC can tell a missing value from zero: the action is Ready if
            /// either value is set.
            /// </summary>
            public int? wan_if_reboot = null;
            public int? log_period_record = null;

            public Action(Job parentJob)
            {
                this.parentJob = parentJob;
            }
            private eStatus prev_status;
            private eStatus _status;
            public eStatus Status
            {
                get { return this._status; }
                set
                {
                    // Only a real change updates prev_status and raises Cmd_StatusChanged with
                    // this Action as obj.
                    if (this._status != value)
                    {
                        prev_status = this._status;
                        this._status = value;
                        // send event
                        if (OnSendAsyncMsgToARCCtrl != null)
                        {
                            MsgNodeHandler.ARCMsg sendmsg = new MsgNodeHandler.ARCMsg(MsgNodeHandler.eARCCommandID.Cmd_StatusChanged);
                            sendmsg.obj = this;
                            OnSendAsyncMsgToARCCtrl(sendmsg);
                        }
                    }
                }
            }
            public int gridIndex = -1;
            public String AdditionalInfo;
            public string timeoption = "";
            public string fw_filepath_dc = "";
            public string fw_filepath_plc = "";
            public string fw_filepath_gprs = "";
            public string fw_filepath_dsl = "";
            public string fw_name = "";
            /// <summary>
            /// fw_index and fw_action start at -1, and FW_ACTIVATING treats any negative value as
            /// not set.
            /// </summary>
            public int fw_index = -1;
            public int fw_action = -1;
            public string fw_activation_time = "";

            public int timeout = -1;
            public int disconnect = -1;
            public int disconnectOnTimes = -1;
            public string directorypath = "";
            public string id = "";

            /// <summary>
            /// Resetting means validating again: the status becomes Ready or ErrorByImport from the
            /// current field values.
            /// </summary>
            public void resetStatus()
            {
                checkImportStatus();
            }
            public void checkImportStatus()
            {
                // Comparison upper-cases id, so snapshot and SNAPSHOT both match, and a matched id
                // is stored in upper case. Every branch sets the status and returns.
                if (id.ToUpper() == Job.Action.ID_MISC)
                {
                    id = id.ToUpper();

                    if (wan_if_reboot != null || log_period_record != null)
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }

                if (id.ToUpper() == Job.Action.ID_SNAPSHOT)
                {
                    id = id.ToUpper();

                    // Directory-based actions are Ready only with a non-empty directorypath for
                    // which CommonData.FileSystem.CreatDirPathIfNotExists returns true. The same
                    // test is repeated for TOPOLOGY, DEVICELIST, LOGBOOK, FW_LIST and GSM_GPRS.
                    if ((directorypath != null) && (directorypath.Length > 0) && CommonData.FileSystem.CreatDirPathIfNotExists(directorypath))
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }

                if (id.ToUpper() == Job.Action.ID_TOPOLOGY)
                {
                    id = id.ToUpper();

                    if ((directorypath != null) && (directorypath.Length > 0) && CommonData.FileSystem.CreatDirPathIfNotExists(directorypath))
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }

                if (id.ToUpper() == Job.Action.ID_DEVICELIST)
                {
                    id = id.ToUpper();

                    if ((directorypath != null) && (directorypath.Length > 0) && CommonData.FileSystem.CreatDirPathIfNotExists(directorypath))
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }

                if (id.ToUpper() == Job.Action.ID_LOGBOOK)
                {
                    id = id.ToUpper();

                    if ((directorypath != null) && (directorypath.Length > 0) && CommonData.FileSystem.CreatDirPathIfNotExists(directorypath))
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }

                // FW_UPLOAD is Ready when at least one of the four firmware files exists. When
                // none exists, the status is set to ErrorByImport.
                if (id.ToUpper() == Job.Action.ID_FW_UPLOAD)
                {
                    id = id.ToUpper();

                    // Example: an existing fw_filepath_dc with the other three paths empty counts
                    // 1 and gives Ready. A path set to a file that does not exist adds nothing.
                    int allowNumber = 0;

                    if ((fw_filepath_dc != null) && (fw_filepath_dc.Length > 0) && System.IO.File.Exists(fw_filepath_dc))
                        allowNumber++;

                    if ((fw_filepath_plc != null) && (fw_filepath_plc.Length > 0) && System.IO.File.Exists(fw_filepath_plc))
                        allowNumber++;

                    if ((fw_filepath_gprs != null) && (fw_filepath_gprs.Length > 0) && System.IO.File.Exists(fw_filepath_gprs))
                        allowNumber++;

                    if ((fw_filepath_dsl != null) && (fw_filepath_dsl.Length > 0) && System.IO.File.Exists(fw_filepath_dsl))
                        allowNumber++;

                    if (allowNumber > 0)
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }
                else if (id.ToUpper() == Job.Action.ID_FW_LIST)
                {
                    id = id.ToUpper();

                    if ((directorypath != null) && (directorypath.Length > 0) && CommonData.FileSystem.CreatDirPathIfNotExists(directorypath))
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }
                else if (id.ToUpper() == Job.Action.ID_FW_ACTIVATING)
                {
                    id = id.ToUpper();

                    // All rules must hold: fw_index 0 or more and fw_action 0 or more, plus a
                    // non-empty fw_name when fw_index is 2. fw_index 2 without a name gives
                    // ErrorByImport, while fw_index 1, fw_action 0 and no name gives Ready.
                    bool temp = true;

                    if ((fw_index < 0))
                        temp = false;

                    if ((fw_index == 2) && (fw_name == null || fw_name == ""))
                        temp = false;

                    if ((fw_action < 0))
                        temp = false;

                    if (temp == true)
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }
                else if (id.ToUpper() == Job.Action.ID_FW_KERNELUPDATE)
                {
                    id = id.ToUpper();

                    // Kernel update has no required fields in this check and is set Ready.
                    bool temp = true;

                    if (temp == true)
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }
                else if (id.ToUpper() == Job.Action.ID_GSM_GPRS)
                {
                    id = id.ToUpper();

                    if ((directorypath != null) && (directorypath.Length > 0) && CommonData.FileSystem.CreatDirPathIfNotExists(directorypath))
                    {
                        Status = eStatus.Ready;
                        return;
                    }
                    else
                    {
                        Status = eStatus.ErrorByImport;
                        return;
                    }
                }

                else
                {
                    // Any id without a branch above ends here, including recognised constants such
                    // as TIMEOPTION, TIMEOUT or RETRIES.
                    Status = eStatus.ErrorByImport;
                    return;
                }
            }
        } // class Action

        /// <summary>
        /// One scheduled start of the parent job, with its own status; IComparable orders time
        /// points by startTime.
        /// </summary>
        [Serializable()]
        public class TimePoint : IComparable
        {
            public Job parentJob = null;

            public TimePoint(Job parentJob)
            {
                this.parentJob = parentJob;
            }

            /// <summary>
            /// Sorting time points with this gives ascending startTime. Any other object, including
            /// null, makes this return -1, which puts this instance first.
            /// </summary>
            public int CompareTo(object obj)
            {
                try
                {
                    if (obj is Job.TimePoint)
                    {
                        Job.TimePoint otherTimePoint = (Job.TimePoint)obj;
                        DateTime thisTime = this.startTime;
                        DateTime otherTime = otherTimePoint.startTime;
                        return thisTime.CompareTo(otherTime);
                    }
                }
                catch { }

                return (-1);
            }

            /// <summary>
            /// Time points start as Ready, while Job and Action statuses start at the enum default,
            /// Idle.
            /// </summary>
            private eStatus prev_status = eStatus.Ready;
            private eStatus _status = eStatus.Ready;
            public eStatus Status
            {
                get { return this._status; }
                set
                {
                    if (this._status != value)
                    {
                        prev_status = this._status;
                        this._status = value;
                        // send event
                        if (OnSendAsyncMsgToARCCtrl != null)
                        {
                            MsgNodeHandler.ARCMsg sendmsg = new MsgNodeHandler.ARCMsg(MsgNodeHandler.eARCCommandID.Cmd_StatusChanged);
                            sendmsg.obj = this;
                            OnSendAsyncMsgToARCCtrl(sendmsg);
                        }
                    }
                }
            }
            /// <summary>
            /// Unlike the job's startTime, setting this raises no event.
            /// </summary>
            public System.DateTime startTime;
            public bool statusAlreadyLoged = false;
        } // class TimePoint
        /// <summary>
        /// Its HEADER_ID decides which concrete subtype checkImportStatus casts it to and
        /// validates.
        /// </summary>
        public ComParameter ComPar;

        public string id = "";
        public string serverId = "";
        public string username = "";
        public string password = "";
        public string comment = "";
        public int gridIndex = -1;

        public int timeout = 100;
        public int allConnectRetries = 0;
        public int currentConnectRetries = 0;
        public int maxConnectRetries = 0;

        public List<TimePoint> starttimes = new List<TimePoint>(); // start time definition
        /// <summary>
        /// May be null; synchCurrentTimePointStatus then does nothing.
        /// </summary>
        public TimePoint current_timePoint;                        // current start time

        /// <summary>
        /// Counts the actions whose status is Finished. An exception during enumeration, such as
        /// the dictionary changing, stops the loop and the count reached so far is returned.
        /// Assignments are ignored.
        /// </summary>
        public int occuredActions
        {
            get
            {
                int occuredActions = 0;
                try
                {
                    foreach (KeyValuePair<String, Action> pair in this.actions)
                    {
                        if (pair.Value.Status == eStatus.Finished)
                            occuredActions++;
                    }
                }
                catch { }
                return occuredActions;
            }
            set {}
        }
        /// <summary>
        /// With alsoActions, each action first re-runs its own import check; the job is then
        /// validated again and statusAlreadyLoged is cleared.
        /// </summary>
        public void resetStatus(bool alsoActions)
        {
            if (alsoActions == true)
            {
                foreach (KeyValuePair<String, Action> pair in this.actions)
                {
                    pair.Value.resetStatus();
                }
            }
            checkImportStatus();
            this.statusAlreadyLoged = false;
        }

        public Dictionary<String, Action> actions = new Dictionary<String, Action>();
        public Action current_action;

        /// <summary>
        /// Same counting as occuredActions, but over starttimes.
        /// </summary>
        public int occuredStarttimes
        {
            get
            {
                int occuredStarttimes = 0;
                try
                {
                    foreach (TimePoint timepoint in this.starttimes)
                    {
                        if (timepoint.Status == eStatus.Finished)
                            occuredStarttimes++;
                    }
                }
                catch { }
                return occuredStarttimes;
            }
            set {}
        }

        /// <summary>
        /// Status starts from Ready, so a job that failed earlier can pass again; each failed check
        /// then sets ErrorByImport. Checks don't stop at the first failure, so one call can raise
        /// several Cmd_StatusChanged events. An empty id or serverId fails at once.
        /// </summary>
        public void checkImportStatus()
        {
            Status = eStatus.Ready;

            if (id.Length == 0 || serverId.Length == 0)
            {
                Status = eStatus.ErrorByImport;
                return;
            }

            // Each case casts ComPar to the subtype its HEADER_ID names, so HEADER_ID must match
            // the object's real type or the cast throws InvalidCastException. ComPar must be
            // non-null. Any other HEADER_ID adds no checks and leaves the job Ready.
            switch (ComPar.HEADER_ID)
            {
                case "IPT":
                    {
                        // IPT needs a valid ip, a non-empty callingid, gatename and password, a
                        // port above 0, and a timeout of 0 or more.
                        if (((ComParIPT)ComPar).ip == null || CommonData.CommonResources.ipIsValid(((ComParIPT)ComPar).ip) == false)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                        if (((ComParIPT)ComPar).callingid == null || ((ComParIPT)ComPar).callingid.Length == 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                        if (((ComParIPT)ComPar).gatename == null || ((ComParIPT)ComPar).gatename.Length == 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                        if (((ComParIPT)ComPar).password == null || ((ComParIPT)ComPar).password.Length == 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                        if (((ComParIPT)ComPar).port <= 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                        if (((ComParIPT)ComPar).timeout < 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                    }
                    break;
                case "LAN":
                    {
                        // LAN checks only the ip and that timeout is not negative.
                        if (((ComParLAN)ComPar).ip == null || CommonData.CommonResources.ipIsValid(((ComParLAN)ComPar).ip) == false)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                        if (((ComParLAN)ComPar).timeout < 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                    }
                    break;
                case "MODEM":
                    {
                        if (((ComParModem)ComPar).modem_callnumber == null || ((ComParModem)ComPar).modem_callnumber.Length == 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                        // A baudrate or databits of 0 or less skips its check and passes. Only
                        // positive values must be in the listed sets, so 9600 passes and 14400
                        // fails.
                        if (((ComParModem)ComPar).modem_baudrate > 0)
                        {
                            switch (((ComParModem)ComPar).modem_baudrate)
                            {
                                case 1200:
                                case 2400:
                                case 3600:
                                case 4800:
                                case 9600:
                                case 19200:
                                case 38400:
                                case 57600:
                                case 115200: break;
                                default:
                                    {
                                        Status = eStatus.ErrorByImport;
                                    }
                                    break;
                            }
                        }
                        if (((ComParModem)ComPar).modem_databits > 0)
                        {
                            switch (((ComParModem)ComPar).modem_databits)
                            {
                                case 5:
                                case 6:
                                case 7:
                                case 8: break;
                                default:
                                    {
                                        Status = eStatus.ErrorByImport;
                                    }
                                    break;
                            }
                        }
                        // String settings are checked only when non-null, and the match is exact
                        // and case-sensitive: parity Even passes but even fails.
                        if (((ComParModem)ComPar).modem_stopbits != null)
                        {
                            switch (((ComParModem)ComPar).modem_stopbits)
                            {
                                case "0":
                                case "1":
                                case "1.5":
                                case "2": break;
                                default:
                                    {
                                        Status = eStatus.ErrorByImport;
                                    }
                                    break;
                            }
                        }
                        if (((ComParModem)ComPar).modem_flowcontrol != null)
                        {
                            switch (((ComParModem)ComPar).modem_flowcontrol)
                            {
                                case "Hardware":
                                case "None":
                                case "Xon/Xoff": break;
                                default:
                                    {
                                        Status = eStatus.ErrorByImport;
                                    }
                                    break;
                            }
                        }
                        if (((ComParModem)ComPar).modem_parity != null)
                        {
                            switch (((ComParModem)ComPar).modem_parity)
                            {
                                case "Even":
                                case "Mark":
                                case "None":
                                case "Odd":
                                case "Space": break;
                                default:
                                    {
                                        Status = eStatus.ErrorByImport;
                                    }
                                    break;
                            }
                        }
                        if (((ComParModem)ComPar).timeout < 0)
                        {
                            Status = eStatus.ErrorByImport;
                        }
                    }
                    break;
            }
        }
    }
}
