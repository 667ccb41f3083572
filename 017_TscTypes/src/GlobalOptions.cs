using System;

namespace TscTypes
{
    public class globaloptions
    {
        public UInt32 PortTSC;
        public int PasswordStrength;
        public int HeartbeatInterval;
        public int MaxMissingHeartbeats;
        public int DeviceIDTimeout;    
        public int DefaultWebPort;
        public int TraceLevel;
        public int WatchdogWindow;
        public int AllowRoundRobin;
        /// <summary>
        /// true means the global manager button is ON and this server is active.
        /// </summary>
        public bool AcceptUnknown;   // the state of the Global Manger Button. true= ON= we are active
    }

    public static class GlobalFlag
    {
        /// <summary>
        /// A process-wide switch; while true, new clients are not accepted.
        /// </summary>
        public static bool DoNotAcceptClients = false;
    }



}
