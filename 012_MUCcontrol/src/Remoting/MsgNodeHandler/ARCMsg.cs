/*
 * Carries one command between message nodes. It holds a command id, source and destination
 * addresses, a time taken when the object is created, and an optional wait handle. Untyped object,
 * bool, int and string slots hold data whose meaning depends on the command; Job status messages,
 * for example, put the changed object in obj.
 */
using System;
using System.Threading;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol.Remoting.MsgNodeHandler
{
    public class ARCMsg
    {
        public eARCCommandID CommandID;
        public string DestinationAddr = "";
        public string SourceAddr = "";
        /// <summary>
        /// Set to local time when the object is constructed, not when it is posted.
        /// </summary>
        public System.DateTime jobStartTime = System.DateTime.Now;
        public EventWaitHandle eventHandle;
        public object obj = null;
        public object obj1 = null;
        public object obj2 = null;
        public object obj3 = null;
        public bool bData = false;
        public bool bData1 = false;
        public bool bData2 = false;
        public bool bData3 = false;
        public int iData = 0;
        public int iData1 = 0;
        public int iData2 = 0;
        public int iData3 = 0;
        public string sData = "";
        public string sData1 = "";
        public string sData2 = "";
        public string sData3 = "";
        public string JobId = null;

        public ARCMsg()
        {
        }

        public ARCMsg(eARCCommandID CommandID)
        {
            this.CommandID = CommandID;
        }
    }
}
