/*
 * Records the progress of one push job for a single device, both to a push log file and as entries
 * posted to the database controller. The constructor wires the job's device, its owning controller
 * and node configuration to a Log object. LogWrite sends each message through that Log using the
 * public MyLevel and MyTraceID, which callers set before the call and which the method rewrites
 * afterwards. LogDBWrite builds a LogEntry from the device's current properties and posts it to
 * DBCTRL through the controller.
 */
using System;
using TscTypes;
using System.Net.Sockets;
using Configuration;

namespace TSC3
{
    /// <summary>
    /// Push作業中に、TscDeviceログ出力追加
    /// </summary>
    internal class DeviceJob_Push_Log
    {

        public TscTypes.eTLevel MyLevel;   //ログ出力レベル
        public TscTypes.eEventID MyTraceID;
        private TscDevice DeviceRefObj;             //対象機器の管理情報への参照ポイント
        private TscDeviceController MyThisObj;      //親スレッド
        private UInt64 CurrentPushID;               //現在行っているジョブのPushID
        private Configuration.NodeConfiguration myConfiguration; //拠点情報

        private Log PushJobLog; //Push作業ログサブ
        public int PUSH_JOB_ENABLE_CONSOLE_OUTPUT_DEBUG = 1;//コンソール出力の設定はここでローカル設定する。
        public int PUSH_JOB_ENABLE_FILE_OUTPUT_DEBUG = 0;
        public int PUSH_JOB_ENABLE_PUSH_DATA_DEBUG_PRINT = 0;
        public int PUSH_JOB_ENABLE_TARGET_LIST_DEBUG = 0;
        public int PUSH_JOB_ENABLE_DATABASE_LOG = 1;
        public int PUSH_JOB_ENABLE_MESSAGE_RECEIVE_SEQNUM_DEBUG = 0;
        public int PUSH_JOB_ENABLE_NAME_LIST_DEBUG = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="PushID"></param>
        /// <param name="env"></param>
        /// <param name="device"></param>
        /// <param name="myConf"></param>
        public DeviceJob_Push_Log(UInt64 PushID,
                                  TSC3.lib.io.MsgNode env,
                                  TscDevice device,
                                  Configuration.NodeConfiguration myConf)
        {
            this.DeviceRefObj = device;
            this.CurrentPushID = PushID;
            // The message node passed in must be a TscDeviceController, or this cast throws
            // InvalidCastException; the controller is used both by the Log and for posting DB
            // messages.
            this.MyThisObj = (TscDeviceController)env;
            this.myConfiguration = myConf;
            string myModuleName = "TSCPushLogFile.txt";
            // The Log gets two thresholds, the node-wide trace level from configuration and the
            // device's trace level at construction time, and writes to TSCPushLogFile.txt.
            this.PushJobLog = new Log(this.MyThisObj,
                                      (TscTypes.eTLevel)this.myConfiguration.TraceLevel,
                                      (TscTypes.eTLevel)this.DeviceRefObj.device_properties.trace,
                                       myModuleName);
            // These defaults apply to the first LogWrite call until a caller sets others.
            this.MyLevel = eTLevel.Ordinary;
            this.MyTraceID = eEventID.None;
        }

        /// <summary>
        /// ログ出力サブ
        /// </summary>
        /// <param name="sMessage"></param>
        public void LogWrite(string sMessage)
        {
            // Re-reads the device trace level on every write, so a change to the device's trace
            // setting reaches this job's log without recreating the Log.
            this.PushJobLog.UpdateDeviceLogLevel((TscTypes.eTLevel)this.DeviceRefObj.device_properties.trace);
            this.PushJobLog.LogWrite(this.MyLevel,
                                     this.MyTraceID,
                                     sMessage,
                                     this.DeviceRefObj.device_properties.devicename,
                                     this.DeviceRefObj.device_properties.ServingNode,
                                     -1,
                                     0);
            // After writing, the level and event ID are reset for the next call: a level outside
            // the listed values becomes Hilevel here.
            switch (this.MyLevel)
            {
                case eTLevel.None:
                case eTLevel.Ordinary:
                case eTLevel.Info:
                case eTLevel.Down:
                case eTLevel.Lolevel:
                case eTLevel.Hilevel:
                case eTLevel.IO:
                case eTLevel.Timer:
                case eTLevel.DB:
                    break;
                default:
                    this.MyLevel = eTLevel.Hilevel;
                    break;
            }

            // Only the three push event IDs are kept, and anything else becomes Push_TransferOK:
            // with the defaults, the first call logs None and the second logs Push_TransferOK.
            switch (this.MyTraceID)
            {
                case eEventID.Push_ScheduleTransfering:
                case eEventID.Push_TransferOK:
                case eEventID.Push_TransferNG:
                    break;
                default:
                    this.MyTraceID = eEventID.Push_TransferOK;
                    break;
            }
            // After every call MyLevel is Hilevel, so a caller wanting another level must set it
            // again before each LogWrite.
            if (this.MyLevel != eTLevel.Hilevel)
            {
                this.MyLevel = eTLevel.Hilevel;
            }
        }

        /// <summary>
        /// DBにログ情報を出力する（現在は、動作ログテーブルに記録）
        /// </summary>
        /// <param name="Level"></param>
        /// <param name="EventID"></param>
        /// <param name="sMessage"></param>
        /// <param name="iCode1"></param>
        /// <param name="iCode2"></param>
        /// <returns></returns>
        public bool LogDBWrite(TscTypes.eTLevel Level,
                 TscTypes.eEventID EventID,
                 string sMessage,
                 int iCode1,
                 int iCode2
                 )
        {
            var cLogEntry = new TscTypes.LogEntry();
            cLogEntry.EventID = (int)EventID;
            cLogEntry.GateName = this.DeviceRefObj.device_properties.devicename;
            cLogEntry.GateStatus = this.DeviceRefObj.device_properties.status;
            cLogEntry.TraceLevel = (int)Level;
            // For example, device G1 on node N2 with message done gives PushJob Gate:G1 Node:N2
            // Msg:done.
            cLogEntry.Text = "PushJob Gate:" +
                             this.DeviceRefObj.device_properties.devicename +
                             " Node:" + this.DeviceRefObj.device_properties.ServingNode +
                             " Msg:" + sMessage;
            if ((cLogEntry.TraceLevel & (int)Level) == cLogEntry.TraceLevel)
            {
                // The entry is tagged as coming from the device module and posted to DBCTRL as a
                // TSC_LOGADD request, with no reply awaited here.
                cLogEntry.Module = (int)eModuleID.Device;
                { // ログ出力リクエスト送信
                    TSC3.lib.io.Msg reqMessage;
                    reqMessage = new TSC3.lib.io.Msg(eCommandID.TSC_LOGADD, cLogEntry);
                    MyThisObj.PostMsg(reqMessage, "DBCTRL");
                }
            }
            // The result is true on every path and does not depend on whether the database write
            // succeeded.
            return true;
        }
    } //DeviceJob_Push_Log

}// namespace TSC3
