/*
 * Defines the message object that MsgNode and MsgController pass between named nodes. Senders fill
 * in the routing fields: MsgNode.PostMsg stamps SourceAddr and DestinationAddr, and MsgController
 * sets DestinationAddr again when it delivers. The rest is a loose payload of command ids, job
 * references, untyped objects and numbered string, bool and int slots, none of which this class
 * gives a fixed meaning.
 */
using System;
using System.Collections;
using System.Threading;

namespace CommonData
{
    /// <summary>
    /// SMLに準拠した通信コマンド列を表す
    ///  ex)
    ///     Open Request
    ///     Get Proc Parameter Request
    ///     Set Proc Parameter Request
    ///     Close Request
    /// </summary>
    public class Msg
    {
        //
        // 操作しているジョブのID名
        //
        public string JobId;

        //
        // 送信側アドレス [通信ログ用]
        //
        public string SourceAddr = "";
        //
        // 送信先アドレス
        //
        public string DestinationAddr = "";
        //
        // メッセージコマンドID
        //
        public eCommandID CommandID = eCommandID.Cmd_Ping;
        //
        // MasterのコマンドID
        //
        public eCommandID CommandID_Master = eCommandID.Cmd_Ping;
        //
        // 相手先IP
        //
        public string IP = "";
        //
        // 相手先 Port番号
        //
        public int Port;
        //
        // 遅延送信用パラメータ
        //
        public int SendDelay;

        //
        // 抽象化したデータ入力ソース種別を格納
        //
        public eReadSource source;

        public IDeviceJob deviceJob;
        public IMsgJob msgJob;

        //
        // デバッグ情報トレース文字列
        //
        public string debug_trace = "";

        //
        // ジョブ開始時間
        //
        public DateTime jobStartTime = DateTime.Now;
        /// <summary>
        /// Formats jobStartTime with the current culture's long time pattern, so only the time of
        /// day shows. The field is set when the Msg is constructed unless a caller overwrites it.
        /// </summary>
        public String jobStartTimeToString()
        {
            return jobStartTime.ToLongTimeString();
        }

        //
        // ジョブタイトル
        //
        public string jobTitle = "";

        /// <summary>
        /// These and the obj slots are typed object, so receivers must cast them. A failed cast
        /// inside OnRecvMsg ends up in the catch of MsgNode's worker loop, and the message is
        /// dropped.
        /// </summary>
        public object wizard;
        public object stationPoint;
        public object userCtrlPage;
        public object updateHandler;
        public object msgCreater;

        //
        // 一般汎用引数
        //
        public object obj;
        public object obj1;
        public object obj2;
        public object obj3;
        public object obj4;

        public EventWaitHandle eventHandle;

        public string sData = "";
        public string sData1 = "";
        public string sData2 = "";
        public string sData3 = "";
        public string sData4 = "";
        public string sData5 = "";
        public bool bData;
        public bool bData1;
        public bool bData2;
        public bool bData3;
        public bool bData4;

        public int iData;
        public int iData1;
        public int iData2;
        public int iData3;
        public int iData4;
        public int iData5;

        // CM110_MessageActionCode
        public byte[] dataBlock;
        public ArrayList dataBlocks;
        public byte seq;

        public int SMLInternMsgDelay = -1;

        public Msg()
        {
        }

        /// <summary>
        /// CommandID_Master starts out equal to CommandID. The parameterless constructor and the
        /// data-only constructors below leave both fields at Cmd_Ping.
        /// </summary>
        public Msg(eCommandID _cmd)
        {
            CommandID = _cmd;
            CommandID_Master = CommandID;
        }
        public Msg(eCommandID _cmd, Object _obj)
        {
            CommandID = _cmd;
            CommandID_Master = CommandID;
            obj = _obj;
        }
        /// <summary>
        /// This constructor and the next fill only payload slots, so CommandID keeps its Cmd_Ping
        /// default until a caller sets it.
        /// </summary>
        public Msg(int _iData1, int _iData2, int _iData3, int _iData4, int _iData5, byte[] _dataBlock)
        {
            iData1 = _iData1;
            iData2 = _iData2;
            iData3 = _iData3;
            iData4 = _iData4;
            iData5 = _iData5;
            dataBlock = _dataBlock;
        }
        public Msg(string _sData, int _iData1, int _iData2)
        {
            sData = _sData;
            iData1 = _iData1;
            iData2 = _iData2;
        }


        /// <summary>
        /// Msg>Descriptive Output
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Cmd_CheckFiles prints no addresses. Every other command adds
            // SourceAddr->DestinationAddr, which are empty until the message is posted; an
            // unposted ping gives "cmd=Cmd_Ping : ->".
            switch (CommandID)
            {
                case eCommandID.Cmd_CheckFiles:
                    return "cmd=" + CommandID.ToString();
                default:
                    return "cmd=" + CommandID.ToString() + " : " + SourceAddr + "->" + DestinationAddr;
            }

        }

    }
}
