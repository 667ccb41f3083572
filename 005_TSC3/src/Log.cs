/*
 * Sends log messages from one node to up to three outputs: an append-only text file, the console,
 * and a database log entry posted to the DBCTRL node through the node's MsgNode. The LogWrite
 * overloads are the usual entry point. They check the public LOG_ENABLE_* switches in turn,
 * writing to file and console with no level filtering. The database output goes through
 * LogWriteCheckLevel, which tests the message level against the global mask when no device name is
 * given and against a device mask otherwise. Levels and switches are public fields that callers
 * can change at any time; only file appends are serialized, by a per-instance lock.
 */
using System;
using TSC3.lib.io;

namespace TSC3
{
    public class Log
    {
        /// <summary>
        /// Level mask used for database filtering of messages logged with a null device name;
        /// UpdateGlobalTraceLevel replaces it.
        /// </summary>
        public TscTypes.eTLevel MyGlobalTraceLevel;
        /// <summary>
        /// Path that LogToFile appends to; it stays empty unless the log-file constructor ran.
        /// </summary>
        private String csMyLogFile = "";
        public TscTypes.eTLevel MyDeviceTraceLevel; // public, so devices can change and customize
        /// <summary>
        /// Set to 1 only after the log-file constructor has made sure the file exists. LogToFile
        /// returns false while it is 0, so enabling file output on an instance built by another
        /// constructor writes nothing.
        /// </summary>
        private int iUseLogFile = 0;
        /// <summary>
        /// Must be non-null before any database output, since LogDBWrite reads its Address and
        /// calls PostMsg on it.
        /// </summary>
        private MsgNode MyMsgNode;
        public TscTypes.eEventID MyTraceID;
        /// <summary>
        /// The output switches are compared with exactly 1, so any other value, such as 2, counts
        /// as off; by default only database output is on.
        /// </summary>
        public int LOG_ENABLE_CONSOLE_OUTPUT = 0;
        public int LOG_ENABLE_LOG_FILE_OUTPUT = 0;
        public int LOG_ENABLE_DB_OUTPUT = 1;
        public int LOG_ENABLE_TIMESTAMP = 0;
        /// <summary>
        /// Serializes appends to the log file among threads sharing this instance; it does not
        /// guard the level fields or the other outputs.
        /// </summary>
        private Object LockObj = new Object();

        // Constructor
        public Log(MsgNode MsgNode, TscTypes.eTLevel GlobalTraceLevel, TscTypes.eTLevel DeviceTraceLevel)
        {
            // No file is set up here, so iUseLogFile stays 0 and file output is refused even if it
            // is enabled later.
            MyMsgNode = MsgNode;
            MyGlobalTraceLevel = GlobalTraceLevel;
            MyDeviceTraceLevel = DeviceTraceLevel;
            iUseLogFile = 0;
        }

        // Constructor
        public Log(MsgNode MsgNode, ref Int32 iDevTraceLevel, Configuration.NodeConfiguration myConf)
        {
            MyMsgNode = MsgNode;
            // The configured integer is cast straight to the enum; C# does no range check, so an
            // unlisted value becomes a mask whose bits are tested as they are in
            // LogWriteCheckLevel.
            MyGlobalTraceLevel = (TscTypes.eTLevel)myConf.TraceLevel;
            // iDevTraceLevel is only read, so passing it by ref sends nothing back to the caller.
            MyDeviceTraceLevel = (TscTypes.eTLevel)iDevTraceLevel; ;
            iUseLogFile = 0;
        }

        /*********************************************************************
         * constructor, also opens a logfile
         * ******************************************************************/
        public Log(MsgNode MsgNode, TscTypes.eTLevel GlobalTraceLevel,
             TscTypes.eTLevel DeviceTraceLevel, String sLogFileName)
        {
            MyMsgNode = MsgNode;
            MyGlobalTraceLevel = GlobalTraceLevel;
            MyDeviceTraceLevel = DeviceTraceLevel;
            iUseLogFile = 0;
            csMyLogFile = sLogFileName;
            // An existing file is kept and later appended to; only a missing file is created, with
            // a one-line header naming it.
            if (System.IO.File.Exists(sLogFileName) == false)
            {
                // The using block closes the new file before LogToFile opens it again for each
                // append.
                using (System.IO.StreamWriter sw = System.IO.File.CreateText(sLogFileName))
                {
                    sw.WriteLine("Log File:" + sLogFileName + ": Created");
                }
            }
            // This enables LogToFile, but LOG_ENABLE_LOG_FILE_OUTPUT must also be 1 for LogWrite
            // to call it.
            iUseLogFile = 1;
        }
        /*********************************************************************
         * writes the message into an open log file
         * ******************************************************************/
        public Boolean LogToFile(TscTypes.eTLevel Level,
            TscTypes.eEventID EventID, String sMessage, String DeviceName,
            String sServingNode, Int32 iGateStatus, Int32 iCode1)
        {
            // Refuses output unless the log-file constructor succeeded, returning false without
            // touching the disk.
            if (iUseLogFile == 0)
            {
                return false;
            }

            System.DateTime NowTime = System.DateTime.Now;
            String sFullMessage = "";
            // DateTime.ToString() uses the current culture, so the timestamp format depends on
            // machine settings.
            String strTimeStamp = NowTime.ToString();

            // Example: level L_ERROR, message "x", device null, node "N1", status 3 and code 7
            // give "<time>:Lvl:L_ERROR Evt:<event> Msg:x Dev: Node:N1 GState:3 Code:7:" plus CRLF.
            // Enum values print as their names, and a null string adds nothing.
            sFullMessage = strTimeStamp
              + ":Lvl:" + Level
              + " Evt:" + EventID
              + " Msg:" + sMessage
              + " Dev:" + DeviceName
              + " Node:" + sServingNode
              + " GState:" + iGateStatus
              + " Code:" + iCode1 
              + ":\r\n";
            // The file is opened, appended and closed inside the lock for every message, so two
            // threads using this instance cannot interleave lines; other instances writing the
            // same path are not covered by this lock.
            lock (LockObj)
            {
                using (System.IO.StreamWriter sw = System.IO.File.AppendText(csMyLogFile))
                {
                    sw.Write(sFullMessage);
                }
            }
            return true;
        }


        /*****************************************************************************
         * LogWrite handles the output of a log message.
         * It calls LogToFile if log files are turned on.
         * It calls LogConsole if console output is turned on.
         * It calls LogDBWrite if DB Output is turned on.
         * ***************************************************************************/
        public Boolean LogWrite(TscTypes.eTLevel Level, TscTypes.eEventID EventID,
            String sMessage, String DeviceName, String sServingNode,
            int iGateStatus, Int32 iCode1)
        {
            // Each enabled output overwrites iRes, so the result is that of the last enabled one:
            // the database check if it is on, else the console, else the file. With every switch
            // off, the result is true although nothing was written.
            Boolean iRes = true;

            // File and console output get every level; only the database output is filtered by
            // trace level.
            if (LOG_ENABLE_LOG_FILE_OUTPUT == 1)
            {
                iRes = this.LogToFile(Level, EventID, sMessage, DeviceName,
                  sServingNode, iGateStatus, iCode1);
            }

            if (LOG_ENABLE_CONSOLE_OUTPUT == 1)
            {
                // Console output runs after the file write, whatever the file write returned.
                iRes = this.LogConsole(Level, EventID, sMessage, DeviceName,
                  sServingNode, iGateStatus, iCode1);

            }

            if (LOG_ENABLE_DB_OUTPUT == 1)
            {
                // A null device name means a node-wide message checked against the global mask;
                // any non-null name, even an empty one, uses the device mask.
                if (DeviceName == null)
                {
                    iRes = this.LogWriteCheckLevel(this.MyGlobalTraceLevel, Level, EventID, sMessage, DeviceName,
                              sServingNode, iGateStatus, iCode1);
                }
                else
                {
                    iRes = this.LogWriteCheckLevel(this.MyDeviceTraceLevel, Level, EventID, sMessage, DeviceName,
                                               sServingNode, iGateStatus, iCode1);
                }
            }


            return iRes;
        }

        public void UpdateDeviceLogLevel(TscTypes.eTLevel DeviceLogLevel)
        {
            // Replaces the device mask used by the seven-argument LogWrite; the overload that
            // takes its own level ignores this field.
            MyDeviceTraceLevel = DeviceLogLevel;
        }

        public void UpdateGlobalTraceLevel(TscTypes.eTLevel GlobalTraceLevel)
        {
            // Changes filtering for all later null-device database writes from this instance.
            MyGlobalTraceLevel = GlobalTraceLevel;
        }
        /*****************************************************************************
       * LogWrite handles the output of a log message.
       * It calls LogToFile if log files are turned on.
       * It calls LogConsole if console output is turned on.
       * It calls LogDBWrite if DB Output is turned on.
       * ***************************************************************************/
        public Boolean LogWrite(TscTypes.eTLevel DeviceLogLevel, TscTypes.eTLevel Level, TscTypes.eEventID EventID,
     String sMessage, String DeviceName, String sServingNode,
     int iGateStatus, Int32 iCode1)
        {
            // Same flow as the other LogWrite, except that messages with a device name are checked
            // against the DeviceLogLevel argument rather than MyDeviceTraceLevel, so each caller
            // can pass its own mask; null-device messages still use the global mask.
            Boolean iRes = true;

            if (LOG_ENABLE_LOG_FILE_OUTPUT == 1)
            {
                iRes = this.LogToFile(Level, EventID, sMessage, DeviceName,
                  sServingNode, iGateStatus, iCode1);
            }

            if (LOG_ENABLE_CONSOLE_OUTPUT == 1)
            {
                iRes = this.LogConsole(Level, EventID, sMessage, DeviceName,
                  sServingNode, iGateStatus, iCode1);

            }

            if (LOG_ENABLE_DB_OUTPUT == 1)
            {
                if (DeviceName == null)
                {
                    iRes = this.LogWriteCheckLevel(this.MyGlobalTraceLevel, Level, EventID, sMessage, DeviceName,
                              sServingNode, iGateStatus, iCode1);
                }
                else
                {
                    // Per-call mask; MyDeviceTraceLevel is neither read nor changed here.
                    iRes = this.LogWriteCheckLevel(DeviceLogLevel, Level, EventID, sMessage, DeviceName,
                                               sServingNode, iGateStatus, iCode1);
                }
            }


            return iRes;
        }


        /*********************************************************************
         * Check Trace Levels
         * ******************************************************************/
        private Boolean LogWriteCheckLevel(TscTypes.eTLevel MyMainLevel, TscTypes.eTLevel Level, TscTypes.eEventID EventID,
            String sMessage, String DeviceName, String sServingNode,
            int iGateStatus, Int32 iCode1)
        {
            // entire log OFF
            if ((MyMainLevel & TscTypes.eTLevel.L_ALWAYS_LOG) == TscTypes.eTLevel.L_ALWAYS_LOG)
            {
                // The bit blocks run in fixed order: ALWAYS_LOG, ERROR, CONFIG, TRACE, DEBUG,
                // MSGOUT, MSGIN, SERIAL, NEVER_LOG. In each block whose bit is set, an accepted
                // level is written and returns true. A listed level the block does not accept only
                // breaks out of the switch, so the next set bit gets its chance. A level value not
                // listed at all returns false at once, without trying later bits.
                switch (Level)
                {
                    // Under this bit only L_ALWAYS_LOG is written; each other listed level breaks
                    // out and is tried against the later bits.
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ERROR: break;
                    case TscTypes.eTLevel.L_CONFIG: break;
                    case TscTypes.eTLevel.L_TRACE: break;
                    case TscTypes.eTLevel.L_DEBUG: break;
                    case TscTypes.eTLevel.L_MSGOUT: break;
                    case TscTypes.eTLevel.L_MSGIN: break;
                    case TscTypes.eTLevel.L_SERIAL: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }

            // Errors ON
            if ((MyMainLevel & TscTypes.eTLevel.L_ERROR) == TscTypes.eTLevel.L_ERROR)
            {
                // Example: with the ALWAYS_LOG and ERROR bits set, an L_ERROR message breaks out
                // of the first block and is written here. With the ALWAYS_LOG bit alone, the same
                // message reaches the end and returns false.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_CONFIG: break;
                    case TscTypes.eTLevel.L_TRACE: break;
                    case TscTypes.eTLevel.L_DEBUG: break;
                    case TscTypes.eTLevel.L_MSGOUT: break;
                    case TscTypes.eTLevel.L_MSGIN: break;
                    case TscTypes.eTLevel.L_SERIAL: break;
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }
            // Configuration
            if ((MyMainLevel & TscTypes.eTLevel.L_CONFIG) == TscTypes.eTLevel.L_CONFIG)
            {
                // The CONFIG bit also accepts L_ERROR, so from here each bit mostly lets through
                // the levels of the earlier bits as well.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_CONFIG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_TRACE: break;
                    case TscTypes.eTLevel.L_DEBUG: break;
                    case TscTypes.eTLevel.L_MSGOUT: break;
                    case TscTypes.eTLevel.L_MSGIN: break;
                    case TscTypes.eTLevel.L_SERIAL: break;
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }

            // Trace 
            if ((MyMainLevel & TscTypes.eTLevel.L_TRACE) == TscTypes.eTLevel.L_TRACE)
            {
                // The TRACE bit adds L_TRACE to errors and configuration; L_DEBUG still breaks out
                // to the later blocks.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_CONFIG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_TRACE:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_DEBUG: break;
                    case TscTypes.eTLevel.L_MSGOUT: break;
                    case TscTypes.eTLevel.L_MSGIN: break;
                    case TscTypes.eTLevel.L_SERIAL: break;
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }

            // Debug
            if ((MyMainLevel & TscTypes.eTLevel.L_DEBUG) == TscTypes.eTLevel.L_DEBUG)
            {
                // The DEBUG bit accepts everything up to L_DEBUG, but not the MSGOUT, MSGIN or
                // SERIAL levels.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_CONFIG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_TRACE:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_DEBUG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_MSGOUT: break;
                    case TscTypes.eTLevel.L_MSGIN: break;
                    case TscTypes.eTLevel.L_SERIAL: break;
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }

            // DCP Out
            if ((MyMainLevel & TscTypes.eTLevel.L_MSGOUT) == TscTypes.eTLevel.L_MSGOUT)
            {
                // The MSGOUT bit accepts error, config, trace and MSGOUT levels but not L_DEBUG or
                // L_MSGIN. A mask with only this bit drops debug messages, while a mask that also
                // has the DEBUG bit has already written them in the DEBUG block.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_CONFIG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_TRACE:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_DEBUG: break;
                    case TscTypes.eTLevel.L_MSGOUT:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_MSGIN: break;
                    case TscTypes.eTLevel.L_SERIAL: break;
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }

            // DCPIn
            if ((MyMainLevel & TscTypes.eTLevel.L_MSGIN) == TscTypes.eTLevel.L_MSGIN)
            {
                // Mirrors the MSGOUT block, accepting L_MSGIN instead of L_MSGOUT.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_CONFIG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_TRACE:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_DEBUG: break;
                    case TscTypes.eTLevel.L_MSGOUT: break;
                    case TscTypes.eTLevel.L_MSGIN:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_SERIAL: break;
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }

            // Serial
            if ((MyMainLevel & TscTypes.eTLevel.L_SERIAL) == TscTypes.eTLevel.L_SERIAL)
            {
                // The SERIAL bit accepts every listed level except L_NEVER_LOG, which breaks out
                // to the last block.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_CONFIG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_TRACE:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_DEBUG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_MSGOUT:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_MSGIN:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_SERIAL:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    case TscTypes.eTLevel.L_NEVER_LOG: break;
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }

            // All levels
            if ((MyMainLevel & TscTypes.eTLevel.L_NEVER_LOG) == TscTypes.eTLevel.L_NEVER_LOG)
            {
                // The L_NEVER_LOG bit accepts every listed level, including L_NEVER_LOG itself,
                // which no earlier block writes.
                switch (Level)
                {
                    case TscTypes.eTLevel.L_ERROR:
                    case TscTypes.eTLevel.L_CONFIG:
                    case TscTypes.eTLevel.L_TRACE:
                    case TscTypes.eTLevel.L_DEBUG:
                    case TscTypes.eTLevel.L_MSGOUT:
                    case TscTypes.eTLevel.L_MSGIN:
                    case TscTypes.eTLevel.L_SERIAL:
                    case TscTypes.eTLevel.L_NEVER_LOG:
                    case TscTypes.eTLevel.L_ALWAYS_LOG:
                        LogDBWrite(Level, EventID, sMessage, DeviceName,
                          sServingNode, iGateStatus, iCode1);
                        return true;
                    default: return false;
                }
            }
            // Reached when no set bit accepted the level, including a mask holding none of the
            // tested bits; the message is not written.
            return false;
        }

        /********************************************************************
         * Dummy LogWrite to console
         * *******************************************************************/
        public void LogWrite(String sMessage)
        {
            // Honours only the console switch; the message carries no level, so it never goes to
            // the file or the database.
            if (LOG_ENABLE_CONSOLE_OUTPUT == 1)
            {
                Console.WriteLine("Msg:" + sMessage);
            }
        }


        /********************************************************************
         * 
         * LogConsole handles messages for console output.
         * 
         * *******************************************************************/
        public Boolean LogConsole(String sMessage, int iCode0)
        {
            // Writes whatever LOG_ENABLE_CONSOLE_OUTPUT says, with no separator: message "ok" and
            // code 5 print as "Msg:okCode:5".
            Console.WriteLine("Msg:" + sMessage + "Code:" + iCode0);
            return true;
        }

        /********************************************************************
         * 
         * LogConsole handles messages for console output.
         * 
         * *******************************************************************/
        public Boolean LogConsole(TscTypes.eTLevel Level,
            TscTypes.eEventID EventID, String sMessage, String DeviceName,
            String sServingNode, int iGateStatus, Int32 iCode1)
        {
            // Does not check the console switch itself; LogWrite does that before calling. The
            // line matches the LogToFile format without the trailing colon and CRLF, and WriteLine
            // adds the newline.
            System.DateTime NowTime = System.DateTime.Now;
            String sFullMessage = "";
            String strTimeStamp = NowTime.ToString();

            sFullMessage = strTimeStamp
              + ":Lvl:" + Level
              + " Evt:" + EventID
              + " Msg:" + sMessage
              + " Dev:" + DeviceName
              + " Node:" + sServingNode
              + " GState:" + iGateStatus
              + " Code:" + iCode1;

            Console.WriteLine(sFullMessage);

            return true;
        }

        /********************************************************************
         * 
         * LogDBWrite handles messages for output to the database.
         * 
         * *******************************************************************/
        public Boolean LogDBWrite(TscTypes.eTLevel Level,
            TscTypes.eEventID EventID, String sMessage, String DeviceName,
            String sServingNode, int iGateStatus, int iCode1)
        {
            // Builds a database log entry and hands it to the DBCTRL node as a C_LOG_WRITE
            // message. PostMsg's result, if any, is not examined, so true is returned whenever the
            // call completes.
            TscTypes.LogEntry CommandsLogEntry = new TscTypes.LogEntry();

            // Enum values are stored as their integer values.
            CommandsLogEntry.EventID = (Int32)EventID;
            CommandsLogEntry.GateName = DeviceName;
            CommandsLogEntry.GateStatus = iGateStatus;
            CommandsLogEntry.TraceLevel = (Int32)Level;
            CommandsLogEntry.Text = sMessage;
            // The Module number comes from the sending node's address. Matching is exact and
            // case-sensitive; an unlisted or null address gets the same number as DEVCTRL.
            switch (MyMsgNode.Address)
            {
                case "DEVCTRL": CommandsLogEntry.Module = 120; break;
                case "NCTRL": CommandsLogEntry.Module = 100; break;
                case "DCTRL": CommandsLogEntry.Module = 140; break;
                case "DBCTRL": CommandsLogEntry.Module = 130; break;
                case "WCTRL": CommandsLogEntry.Module = 110; break;
                default: CommandsLogEntry.Module = 120; break;
            }
            TSC3.lib.io.Msg WriteMsg = new TSC3.lib.io.Msg(TscTypes.eCommandID.C_LOG_WRITE, CommandsLogEntry);
            // The destination is always DBCTRL, whatever this node's own address is.
            MyMsgNode.PostMsg(WriteMsg, "DBCTRL");
            return true;
        }

        /********************************************************************
         * 
         * LogDBWrite handles messages for output to the database.
         * 
         * *******************************************************************/
        public Boolean LogDBWrite(TscTypes.eTLevel Level, String sMessage, String DeviceName)
        {
            TscTypes.LogEntry CommandsLogEntry = new TscTypes.LogEntry();

            // Short form for messages with no event: EventID and GateStatus are 0, and Module is
            // fixed at 120 whatever the node address. No trace-level check is made, so every call
            // is posted.
            CommandsLogEntry.EventID = 0;
            CommandsLogEntry.GateName = DeviceName;
            CommandsLogEntry.GateStatus = 0;
            CommandsLogEntry.TraceLevel = (Int32)Level;
            CommandsLogEntry.Text = sMessage;
            CommandsLogEntry.Module = 120;
            TSC3.lib.io.Msg WriteMsg = new TSC3.lib.io.Msg(TscTypes.eCommandID.C_LOG_WRITE, CommandsLogEntry);
            MyMsgNode.PostMsg(WriteMsg, "DBCTRL");
            return true;
        }
    }
}
