using System;

namespace SimSClient
{
    /// <summary>
    /// Push 대상 Parameter 
    /// </summary>
    public class PushTargetNameListParameter
    {
        /// <summary>
        /// targetName
        /// </summary>
        public String sTargetName = "";
        /// <summary>
        /// account ( 단말 account )
        /// int에서 String으로 바꾸기 5자리까지 (0~40,320)
        /// </summary>
        public String sAccount = "";
        /// <summary>
        /// number ( 단말 number(0~31) )
        /// </summary>
        public String sNumber = "";
        /// <summary>
        /// Version,
        /// </summary>
        public String sVersion = "";
        /// <summary>
        /// DeviceID
        /// </summary>
        public String sDeviceID = "";
    }
}
