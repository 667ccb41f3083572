using System;

namespace SimSClient
{
    /// <summary>
    /// Push Text 영역
    /// </summary>
    public class pushdata
    {
        /// <summary>
        /// Byte[]
        /// </summary>
        public byte[] MyByteArray;
        /// <summary>
        /// TextLength
        /// </summary>
        public int TextLength;
        /// <summary>
        /// 채널 No
        /// </summary>
        public string ChannelNumberText = "";
        /// <summary>
        /// Disp Source
        /// </summary>
        public string SourceIDText = "";
        /// <summary>
        /// Status
        /// </summary>
        public string StatusText = "";
        /// <summary>
        /// Block수
        /// </summary>
        public string BlockNumberText = "";
    }
}
