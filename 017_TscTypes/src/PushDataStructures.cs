/*
 * Records for the push path: a channel parameter set, a device data block and its response, two
 * messages that each pair a parameter set with a block or a response, and a record naming both
 * ends of a channel to terminate.
 */
using System;


//#######################################################################
//#######################################################################
namespace TscTypes
{
    /// <summary>
    /// Both parts are created together with the message, so a new message never holds a null part,
    /// and a sender fills them in place.
    /// </summary>
    public class PushDataResponseMsg
    {
        public PushDataParameter PDataPara  = new PushDataParameter();
        public PushDevDataRespMsg PDevDataRespPara = new PushDevDataRespMsg();
    }

    public class PushDataRequestMsg
    {
        public PushDataParameter PDataPara = new PushDataParameter();
        public PushDevDataMsg PDevDataPara = new PushDevDataMsg();
    }

    /// <summary>
    /// Sizes, IDs and the timeout start at 0, and the names start out empty; iChannelNumber has no
    /// initializer and so also starts at 0.
    /// </summary>
    public class PushDataParameter
    {
        public int iPushSourceJobID = 0;
        public int iChannelNumber;
        public int iSourceID = 0;
        public int imaxPacketSize = 0;
        public int maxWindowSize = 0;
        public Object TscDeviceObj = null;
        public int ackTimeout = 0;

        public string sTargetGateName   = "";
        public string sTargetNoteName   = "";
        public string sTargetName       = "";
        public string sPushSourceGateName = "";
        public string sPushSourceNoteName = "";

        // fuer den Aufbau der Push-Kanal muessen die zusaetzliche infos zur verfuegung stehen
        public string account = "";
        public string number = "";
        public string version = "";
        public string deviceID = "";

    }

    public class PushDevDataMsg
    {
        public int iChannelNumber;
        public int iDataSourceId;
        public int iStatus;
        public int iBlockNumber;
        /// <summary>
        /// The array starts out null, and the byte count is kept in iDataLen beside it rather than
        /// being taken from the array.
        /// </summary>
        public byte[] bDataBuffer;
        public int iDataLen;
        public string sGateName = "";
    }

    public class PushDevDataRespMsg
    {
        public int iChannelNumber;
        public int iDataSourceId;
        public int iStatus;
        public int iBlockNumber;
        public int iResponse;
        public string sGateName = "";
    }


    public class PushDataTerminateParameter
    {
        public int iPushSourceChn;
        public string sPushTargetName = "";
        public string sPushTargetGateName = "";
        public string sPushSourceGateName = "";
        public string sPushSourceNodeName = "";
    }



    public class debug_info
    {
        public enum eDebug {DebugOff, DebugOn }

        /// <summary>
        /// A new debug_info starts with debugging switched on.
        /// </summary>
        public eDebug DebugState = eDebug.DebugOn;

    }




}
