/*
 * Streams a prepared SML request file to a device in windows and follows the device's answers
 * through a small state machine. UpdateHandler reads the file with stateful SML parsers and
 * rewrites each set-parameter request with this job's server id, credentials and upload-type
 * parameter names. It wraps runs of those requests between generated open and close messages.
 * Messages enter through OnRecvMsg into CtrlStateContext, whose current state handles them.
 * Internal posts run synchronously and nest; external posts go up through OnToUpperInstance
 * carrying progress counters, while a watchdog and status requests drive resuming from the last
 * block the device accepted.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Collections;
using System.Timers;

using CommonData;
using SMLInteropt;
using System.Text;
using System.Diagnostics;
using System.Threading;


namespace MUCcontrol_DeviceHandler
{
    /// <summary>
    /// Owns the file stream, three SML parsers, the progress counters that PostMsg copies into each
    /// outgoing device job, and the list of transaction ids sent. Every nested state reaches all of
    /// it through context.UH, so the fields act as state shared across state objects that are
    /// created and thrown away on each transition.
    /// </summary>
    public class UpdateHandler : MsgNode
    {
        /// <summary>
        /// Intern makes CtrlStateContext.PostMsg call Process directly on the calling thread, so
        /// the posted message is fully handled before PostMsg returns. Extern stamps address,
        /// device job, progress and gate name onto the message and raises
        /// onToUpperInstanceDelegate.
        /// </summary>
        public enum eDestination
        {
            Intern,
            Extern
        }

        /// <summary>
        /// How the values are used by the build and send states: stepA builds only the upload-init
        /// request and waits; stepB rebuilds init plus the first data window and sends it at once;
        /// stepB2 skips blocks the device already accepted and waits; stepB3 skips and sends at
        /// once; stepC keeps sending the following windows; stepD reports the end. Entering Idle
        /// sets stepA.
        /// </summary>
        private enum eUploadVariantCascadeSteps
        {
            none = 0,
            stepA = 1,
            stepB = 2,
            stepB2 = 3,
            stepB3 = 4,
            stepC = 5,
            stepD = 6
        }

        /// <summary>
        /// Used only to register this node during construction.
        /// </summary>
        private MsgController msgCtrl;

        private DeviceJob deviceJob = null;
        /// <summary>
        /// The setter discards its value; deviceJob changes only when OnRecvMsg receives a message
        /// that carries a DeviceJob.
        /// </summary>
        public DeviceJob DeviceJob
        {
            set { }
            get { return this.deviceJob; }
        }

        private CommonResources.eUploadType uploadType;
        private CommonResources.eUploadVariant uploadVariant;
        /// <summary>
        /// Set to stepA whenever an Idle state is constructed, advanced by CtrlStateSendReceive and
        /// CtrlStateRetry, and read by CtrlStateBuildSMLFile to choose which window to build next.
        /// </summary>
        private eUploadVariantCascadeSteps uploadVariantCascadeStep;

        /// <summary>
        /// Created in the constructor and never replaced; it holds the current state and the
        /// watchdog for the whole life of the handler.
        /// </summary>
        private CtrlStateContext context;

        public delegate void OnToUpperInstanceDelegate(Msg msg);
        /// <summary>
        /// Receives every message posted with eDestination.Extern; with no subscriber those
        /// messages are dropped in OnToUpperInstance.
        /// </summary>
        public event OnToUpperInstanceDelegate onToUpperInstanceDelegate;

        /// <summary>
        /// Assigned by getFileinfo before the existence check, so it is non-null whenever the path
        /// was valid. The file-reading methods test it before touching the stream.
        /// </summary>
        private FileInfo fileInfo = null;
        /// <summary>
        /// fileSize is the stream length; fileSize_handled grows as requests are read. Both are
        /// copied into the device job on every external post for progress display.
        /// </summary>
        private long fileSize;
        private long fileSize_handled;

        /// <summary>
        /// requestCount_max is the block total read from the file's upload-init request and is the
        /// number the completion checks compare the last handled block with. requestCount_handled
        /// holds the last block number read and can be -1 when the last request read had no block
        /// number.
        /// </summary>
        private int requestCount_max;
        private int requestCount_handled;

        /// <summary>
        /// retry_current counts status rounds since the last progress; retry_max comes from
        /// CommonResources. The test retry_current &lt;= retry_max allows retry_max + 1 rounds:
        /// with retry_max 3, rounds run at 0, 1, 2 and 3 and the fifth attempt aborts.
        /// </summary>
        private int retry_current;
        private int retry_max;

        /// <summary>
        /// Public and replaceable at run time by the CommonResources event and by the silence-timer
        /// message. Each CtrlStateBuildSMLFile copies both values when it is constructed, so a
        /// change applies from the next window on.
        /// </summary>
        public int fileUpload_windowSize = CommonResources.fileUpload_windowSize;
        public int fileUpload_internMsgDelay = CommonResources.fileUpload_internMsgDelay;

        /// <summary>
        /// Octet-string form of the file name parameter found in the file's requests;
        /// CtrlStateRetry compares it with the name the device reports before trusting the device's
        /// last accepted block number.
        /// </summary>
        private String smlFileVersion;

        /// <summary>
        /// Set from the device job in CtrlStateCheckFile; serverID, username and password are
        /// written into every message this class builds or rewrites.
        /// </summary>
        private String filename_full;
        private String iptGatename;
        private String serverID;
        private String username;
        private String password;
        /// <summary>
        /// Post-incremented by each header this class builds (open, close, status and data-block
        /// headers), so every generated message gets its own group number.
        /// </summary>
        private Int32 groupNo;


        /// <summary>
        /// Written into every open request; the default 0xFF stands until CtrlStateCheckFile copies
        /// the value found in the file's own open request.
        /// </summary>
        private uint ABORTONERROR = 0xFF;
        private uint MSGID;
        /// <summary>
        /// Shared by the three transaction-id generators and incremented before use; nothing in
        /// this class resets it, so numbers keep rising across uploads.
        /// </summary>
        private Int64 CurrentTIDNo;
        private Int64 CurrentReqFileIDNo;

        /// <summary>
        /// Every transaction id this handler put into an outgoing document. Entering Idle clears
        /// it, and the fallback attention handling only inspects responses whose ids appear here.
        /// </summary>
        private List<String> transferedTransactionId = null;

        /// <summary>
        /// transferBlock is the window currently being built or sent and is replaced for every
        /// window. transferBlock_info lives as long as the handler and carries the last handled and
        /// accepted block numbers and the attach flag between states; CtrlStateRetry also clears it
        /// and reuses it for its status-request document.
        /// </summary>
        private TransferBlock transferBlock;
        private TransferBlock transferBlock_info; 

        /// <summary>
        /// sml parses ad-hoc reads (open request, whole-file scans) and is reset by
        /// extractSMLElement and extractSMLFileVersion. sml_file_paser feeds the sequential request
        /// reader, so its buffered partial input survives those resets. sml_encoder turns built XML
        /// back into bytes to send.
        /// </summary>
        private SML sml;
        private SML sml_encoder;
        private SML sml_file_paser;
        /// <summary>
        /// Opened by initSMLFile; stream is the reader's base stream, which all reads and seeks use
        /// directly.
        /// </summary>
        private StreamReader sReader;
        private Stream stream;


        #region SML

        /// <summary>
        /// The order matters: transferedTransactionId must exist before CtrlStateContext is
        /// created, because the context starts in a new CtrlStateIdle whose constructor clears that
        /// list.
        /// </summary>
        public UpdateHandler(String addr_)
            : base(addr_)
        {
            // Subscribes to a static event, so the static delegate list keeps a reference to this
            // handler until the finalizer unsubscribes.
            CommonResources.OnFileUpload_WindowSizeChanged += new CommonResources.OnFileUpload_WindowSizeChangedDelegate(OnFileUpload_WindowSizeChanged);
            sml = new SML();
            sml_encoder = new SML();
            sml_file_paser = new SML();
            transferedTransactionId = new List<String>();
            this.fileInfo = null;
            this.uploadVariant = CommonResources.eUploadVariant.Unknown;
            this.transferBlock_info = new TransferBlock();
            context = new CtrlStateContext(this);
            msgCtrl = new MsgController();
            msgCtrl.RegisterMsgNode(this);
            this.retry_max = CommonResources.fileUpload_retries_max;
            this.uploadType = CommonResources.eUploadType.Unknown;
        }

        /// <summary>
        /// Unsubscribes from the window-size event and closes the file through Dispose.
        /// </summary>
        ~UpdateHandler()
        {
            CommonResources.OnFileUpload_WindowSizeChanged -= OnFileUpload_WindowSizeChanged;
            Dispose();
        }

        /// <summary>
        /// Closes the reader and its stream but leaves the fields set, so a later read throws
        /// ObjectDisposedException, which the reading methods' catch blocks turn into a null or
        /// false result. Any close error is swallowed.
        /// </summary>
        public void Dispose()
        {
            try 
            { 
                if (sReader != null)
                    sReader.Close();
                if (stream != null)
                    stream.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called by CommonResources when the window size changes; only states built afterwards see
        /// the new value.
        /// </summary>
        private void OnFileUpload_WindowSizeChanged(int fileUpload_windowSize)
        {
            this.fileUpload_windowSize = fileUpload_windowSize;
        }

        /// <summary>
        /// Delegates to the current transfer block; throws NullReferenceException if no window has
        /// been built yet.
        /// </summary>
        public Boolean containsTransactionId(String transactionID)
        {
            return (this.transferBlock.containsTransactionId(transactionID));
        }

        /// <summary>
        /// A response may carry an id in hex form, so if the given id parses as a hex number its
        /// octet-string form is looked up as well. Returns true on either match.
        /// </summary>
        public Boolean containsTransferedTransactionId(String transactionID)
        {
            if (this.transferedTransactionId.Contains(transactionID))
                return true;
            if (CommonResources.isAHexNumber(transactionID))
            {
                if (this.transferedTransactionId.Contains(Converter.HexStr2OctetStr(transactionID)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The open, plain and close generators share one counter. With CurrentTIDNo at 6 this
        /// returns "Up;0007;o" and the next close id is "Up;0008;c". D4 sets only a minimum width,
        /// so 10000 prints five digits.
        /// </summary>
        public String generateNextOpenTID()
        {
            String transactionId = "";

            this.CurrentTIDNo++;
            transactionId = "Up;" + this.CurrentTIDNo.ToString("D4") + ";o";

            return transactionId;
        }

        public String generateNextTID()
        {
            String transactionId = "";

            this.CurrentTIDNo++;
            transactionId = "Up;" + this.CurrentTIDNo.ToString("D4");

            return transactionId;
        }

        public String generateNextCloseTID()
        {
            String transactionId = "";

            this.CurrentTIDNo++;
            transactionId = "Up;" + this.CurrentTIDNo.ToString("D4") + ";c";

            return transactionId;
        }

        /// <summary>
        /// Removes every "0x" in the value, not just a leading one, then returns null if nothing is
        /// left. Examples: "0x1A2B" and "1A2B" both give "0x1A2B" when apend_0x is true; "0x" gives
        /// null; a null input gives null.
        /// </summary>
        private String toSMLValue(String value, Boolean apend_0x)
        {
            String res = null;

            if (value != null)
            {
                String s = value.Replace("0x", "");
                if (s.Length > 0)
                {
                    if (apend_0x)
                        res = "0x" + s;
                    else
                        res = s;
                }
            }
            return res;
        }

        /// <summary>
        /// Separate from the transaction counter; 1 becomes "00000001". Each open request built by
        /// buildHEAD consumes one.
        /// </summary>
        public String generateNextReqFileID()
        {
            String reqFileID = "";

            this.CurrentReqFileIDNo++;
            reqFileID = this.CurrentReqFileIDNo.ToString("D8");

            return reqFileID;
        }

        /// <summary>
        /// Must run before any read or seek; the states call it once per job after getFileinfo
        /// succeeds.
        /// </summary>
        public void initSMLFile(String filepath)
        {
            this.sReader = new StreamReader(filepath);
            this.stream = sReader.BaseStream;
        }

        /// <summary>
        /// Reads a single chunk of up to bufferLength bytes into the shared sml parser without
        /// resetting it. Returns true whenever no exception occurs, even if the parser produced no
        /// document; readSize is 0 at end of stream.
        /// </summary>
        public Boolean readSML(out XmlDocument xmlDoc, int bufferLength, out int readSize)
        {
            xmlDoc = null;
            readSize = 0;
            try
            {
                Byte[] bytes = new Byte[bufferLength];
                readSize = this.stream.Read(bytes, 0, bytes.Length);
                sml.SmlMsgParser(bytes, readSize, out xmlDoc);

                return true;
            }
            catch
            { 
            }
            return false;
        }

        /// <summary>
        /// Returns true only if the file exists. Any exception from the path (invalid characters,
        /// access) is swallowed and gives false.
        /// </summary>
        public Boolean getFileinfo(String filename)
        {
            try
            {
                if ((this.fileInfo = new FileInfo(filename)) != null)
                {
                    if (File.Exists(filename))
                    { 
                        return true; 
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// The parser is reset together with the seek because it keeps partial input between
        /// chunks; without the reset, leftover bytes from the old position would be joined to bytes
        /// from the new one.
        /// </summary>
        public void seekFileStream(Int64 offset, SeekOrigin seekOrigin)
        {
            this.sml_file_paser.Reset();
            this.stream.Seek(offset, seekOrigin);
        }

        /// <summary>
        /// Builds a match pattern for SML.getXmlSmlNode whose ItemIsTarget element is the
        /// attentionNo value read by callers. With an id, the header must carry that id after
        /// toSMLValue adds "0x"; with null, any attention response in the message matches.
        /// </summary>
        public String XSML_PATTERN_GetAttentionRsp(String transactionId)
        {
            if (transactionId != null)
                return "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + toSMLValue(transactionId, true) + "\"/></SmlMsgHeader>" +
                                "<SmlAttentionRes Type=\"record\"><attentionNo Type=\"uint64\" ItemIsTarget=\"true\"/></SmlAttentionRes>" +
                                "</SmlMessage>";
            else
                return "<SmlMessage><SmlAttentionRes Type=\"record\"><attentionNo Type=\"uint64\" ItemIsTarget=\"true\"/></SmlAttentionRes>" +
                                "</SmlMessage>";
        }

        /// <summary>
        /// Pattern for the upload file name parameter in a device response. The parameter name
        /// depends on uploadType; for any type other than CONFIG or FIRMWARE the name value is left
        /// empty.
        /// </summary>
        public String XSML_PATTERN_Upload_Filename
        {
            get
            {
                String uploadArr = String.Empty;
                switch (this.uploadType)
                {
                    case CommonResources.eUploadType.CONFIG:
                        uploadArr = "0x818100020002";
                        break;
                    case CommonResources.eUploadType.FIRMWARE:
                        uploadArr = "0x818100030002";
                        break;
                }
                return "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\""+ uploadArr + "\"/>" +
                        "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" ItemIsTarget=\"true\"/>" +
                        "</procParVal></parTree>";
            }
            set { }
        }

        /// <summary>
        /// Pattern for the request-length parameter; CtrlStateCheckFile reads the block total from
        /// it in the upload-init request. The name is chosen by uploadType like the file-name
        /// pattern.
        /// </summary>
        public String XSML_PATTERN_Upload_Req_Length
        {
            get
            {
                String uploadArr = String.Empty;
                switch (this.uploadType)
                {
                    case CommonResources.eUploadType.CONFIG:
                        uploadArr = "0x818100020003";
                        break;
                    case CommonResources.eUploadType.FIRMWARE:
                        uploadArr = "0x818100030003";
                        break;
                }
                return "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + uploadArr + "\"/>" +
                        "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" ItemIsTarget=\"true\"/>" +
                        "</procParVal></parTree>";
            }
            set { }
        }

        /// <summary>
        /// Pattern for the last successfully received block number in a status response, read by
        /// extractLastAcceptedBlocknumber.
        /// </summary>
        public String XSML_PATTERN_Upload_Last_Successful_No
        {
            get
            {
                String uploadArr = String.Empty;
                switch (this.uploadType)
                {
                    case CommonResources.eUploadType.CONFIG:
                        uploadArr = "0x818100020004";
                        break;
                    case CommonResources.eUploadType.FIRMWARE:
                        uploadArr = "0x818100030004";
                        break;
                }
                return "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + uploadArr + "\"/>" +
                        "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" ItemIsTarget=\"true\"/>" +
                        "</procParVal></parTree>";
            }
            set { }
        }

        /// <summary>
        /// Builds the header and body of an open request as inner XML for an SmlMessage element. It
        /// consumes one transaction id, one group number and one request-file id on each call.
        /// Credentials are passed through GetXMLConformedString before being placed in attributes.
        /// </summary>
        public String buildHEAD(String serverID, String username, String password, uint abortOnError, uint smlMsgIdentifier, out String transactionId)
        {
            transactionId = generateNextOpenTID();
            String req = "<SmlMsgHeader Type=\"record\">" +
                            "<transactionId Type=\"data\" Value=\"" + transactionId + "\"/>" +
                            "<groupNo Type=\"uint\" Value=\"" + this.groupNo++ + "\"/>" +
                            "<abortOnError Type=\"uint\" Value=\"" + abortOnError + "\"/>" +
                            "<smlMsgIdentifier Type=\"uint\" Value=\"" + smlMsgIdentifier + "\"/>" +
                          "</SmlMsgHeader>" +
                          "<SmlOpenReq Type=\"record\">" +
                            "<clientId Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(CommonResources.ClientId) + "\"/>" +
                            "<reqFileId Type=\"data\" Value=\"" + generateNextReqFileID() + "\"/>" +
                            "<serverId Type=\"data\" Value=\"" + toSMLValue(serverID, true) + "\"/>" +
                            "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(username) + "\"/>" +
                            "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(password) + "\"/>" +
                         "</SmlOpenReq>";
            return req;
        }

        /// <summary>
        /// Builds a close request with a fresh ";c" id and the next group number; abortOnError is
        /// fixed at 0.
        /// </summary>
        public String buildTAIL(out String transactionId)
        {
            transactionId = generateNextCloseTID();
            String req = "<SmlMsgHeader Type=\"record\">" +
                            "<transactionId Type=\"data\" Value=\"" + transactionId + "\"/>" +
                            "<groupNo Type=\"uint\" Value=\"" + this.groupNo++ + "\"/>" +
                            "<abortOnError Type=\"uint\" Value=\"0\"/>" +
                           "</SmlMsgHeader>" +
                           "<SmlCloseReq  Type=\"record\"/>";
            return req;
        }

        /// <summary>
        /// Builds one data-block set-parameter request: the binary is turned into a hex string and
        /// wrapped with the file name, message number and block number. Returns null when the hex
        /// conversion yields null. The serverId written is the handler's serverID field.
        /// </summary>
        public String getXsmlPattern_WriteFirmwareDatablock(String transactionId, String serverId, String username, String password, String filename, Int32 msgNumber, Int32 blocknumber, Byte[] binary)
        {
            String res = null;

            String binary_HexString = Converter.UnsignedByteArrayToHexString(binary);
            if (binary_HexString != null)
            {
                res = "<SmlMsgHeader Type=\"record\">" +
                        "<transactionId Type=\"data\" Value=\"" + transactionId + "\"/>" +
                        "<groupNo Type=\"uint\" Value=\"" + this.groupNo++ + "\"/>" +
                        "<abortOnError Type=\"uint\" Value=\"0\"/>" +
                       "</SmlMsgHeader>" +
                       "<SmlSetProcParReq Type=\"record\">" +
                         "<serverId Type=\"data\" Value=\"" + toSMLValue(serverID, true) + "\"/>" +
                         "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(username) + "\"/>" +
                         "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(password) + "\"/>" +
                         "<parTreePath Type=\"record\">" +
                            "<path_Entry Type=\"uint64\" Value=\"0x8181C78101FF\"/>" +
                         "</parTreePath>" +
                         "<parTree Type=\"record\">" +
                            "<parName Type=\"uint64\" Value=\"0x8181C78101FF\"/>" +
                            "<child_List Type=\"record\">" +
                                "<parTree Type=\"record\">" +
                                    "<parName Type=\"uint64\" Value=\"0x818100020002\"/>" +
                                        "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(filename) + "\"/></procParVal>" +
                                "</parTree>" +
                                "<parTree Type=\"record\">" +
                                    "<parName Type=\"uint64\" Value=\"0x818100020005\"/>" +
                                        "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" Value=\"" + msgNumber + "\"/></procParVal>" +
                                "</parTree>" +
                                "<parTree Type=\"record\">" +
                                    "<parName Type=\"uint64\" Value=\"0x818100020101\"/>" +
                                    "<child_List Type=\"record\">" +
                                        "<parTree Type=\"record\">" +
                                            "<parName Type=\"uint64\" Value=\"0x8181000202FF\"/>" +
                                                "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" Value=\"" + blocknumber + "\"/></procParVal>" +
                                        "</parTree>" +
                                        "<parTree Type=\"record\">" +
                                            "<parName Type=\"uint64\" Value=\"0x8181000203FF\"/>" +
                                                "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" Value=\"" + CommonResources.get0xHexNumber(binary_HexString) + "\"/></procParVal>" +
                                        "</parTree>" +
                                    "</child_List>" +
                                "</parTree>" +
                            "</child_List>" +
                        "</parTree>" +
                      "</SmlSetProcParReq>";
            }
            return res;
        }

        private void doDelay(int preparedBytes, int transferLimit)
        {
            if (transferLimit > 0 && preparedBytes > 0)
            {
                float transferDurationInMs = (float)preparedBytes / (float)transferLimit * 1000;
                System.Threading.Thread.Sleep((int)transferDurationInMs);
            }
        }

        /// <summary>
        /// Same as the full overload with no delay between parsed documents.
        /// </summary>
        public XmlNode getSMLSetProcParReq(int bufferLength, ref int countSetProcParRequests, out int readSize, out String transactionId, out int blocknumber)
        {
            return getSMLSetProcParReq(bufferLength, ref countSetProcParRequests, out readSize, out transactionId, out blocknumber, -1);
        }

        /// <summary>
        /// Reads the stream in bufferLength chunks through sml_file_paser until a parsed document
        /// contains a set-parameter request. That message is rewritten for this job and returned.
        /// Open, close and other messages are skipped. Returns null at end of stream or on any
        /// exception, so callers treat null as "no more requests". readSize is only the size of the
        /// last chunk read, and blocknumber stays -1 when the request has no block number.
        /// </summary>
        public XmlNode getSMLSetProcParReq(int bufferLength, ref int countSetProcParRequests, out int readSize, out String transactionId, out int blocknumber, int internMsgDelay)
        {
            XmlNode xmlNode_parTree = null;
            uint msgid = 0;
            String name = null, type = null, value = null, blocknumber_ = null;

            XmlDocument xmlDoc = null;
            readSize = 0;
            transactionId = null;
            blocknumber = -1;
            try
            {
                if (this.fileInfo != null)
                {
                    // The parser reports a document only once it holds a complete one, so with
                    // small buffers, such as 50 bytes, several reads feed it before the first
                    // true.
                    Byte[] bytes = new Byte[bufferLength];
                    while ((readSize = this.stream.Read(bytes, 0, bytes.Length)) > 0)
                    {
                        if (this.sml_file_paser.SmlMsgParser(bytes, readSize, out xmlDoc))
                        {
                            if (xmlDoc != null)
                            {
                                XmlElement root = xmlDoc.DocumentElement;
                                if (root != null)
                                {
                                    // Throttles reading: the pause happens once per parsed
                                    // document that has a root, before its messages are examined.
                                    if (internMsgDelay > 0)
                                    {
                                        System.Threading.Thread.Sleep(internMsgDelay);
                                    }
                                    foreach (XmlNode xmlNode_smlMessage in root.ChildNodes)
                                    {
                                        if (SML.getXSMLMsgBody(xmlNode_smlMessage, out msgid, out xmlNode_parTree))
                                        {
                                            // The request counter rises for every set-parameter
                                            // request returned, including ones without a block
                                            // number, and the window loops measure their window
                                            // size with it.
                                            if (msgid != 0)
                                            {
                                                if (msgid == (uint)SML_MESSAGE_BODY_TYPE.SML_SETPROCPARAMETER_REQ)
                                                {
                                                    countSetProcParRequests++;

                                                    // In these patterns the ItemIsTarget element is the
                                                    // one whose attributes SML.getXmlAttributes returns.
                                                    String SML_serverId_PATTERN = "<serverId Type=\"data\" ItemIsTarget=\"true\"/>";
                                                    String SML_transactionId_PATTERN = "<transactionId Type=\"data\" ItemIsTarget=\"true\"/>";
                                                    String SML_parTree_PATTERN = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020101\"/><procParVal Type=\"record\" ItemIsTarget=\"true\"/></parTree>";
                                                    String SML_blockNumber_UploadFirmwareInit_PATTERN = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020005\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" ItemIsTarget=\"true\"/></procParVal></parTree>";
                                                    String SML_blockNumber_UploadConfigInit_PATTERN = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100030005\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" ItemIsTarget=\"true\"/></procParVal></parTree>";

                                                    // ************************************************************
                                                    // delete 1536->parTree
                                                    // ************************************************************
                                                    XmlNode xmlNode_parTree_data = SML.getXmlSmlNode(xmlNode_parTree, SML_parTree_PATTERN, true);
                                                    // A parTree under this parameter name whose
                                                    // procParVal carries no value is removed from the
                                                    // request before it is sent; one with a value is
                                                    // kept.
                                                    if (xmlNode_parTree_data != null)
                                                    {
                                                        if (SML.getXmlAttributes(xmlNode_parTree_data, out name, out type, out blocknumber_))
                                                        {
                                                            if ((blocknumber_ == null) || ((blocknumber_ != null) && (blocknumber_.Length == 0)))
                                                            {
                                                                xmlNode_parTree_data.ParentNode.RemoveChild(xmlNode_parTree_data);
                                                            }
                                                        }
                                                    }

                                                    // ************************************************************
                                                    // get 1536->transactionId
                                                    // ************************************************************
                                                    XmlNode xmlNode_transactionId = SML.getXmlSmlNode(xmlNode_smlMessage, SML_transactionId_PATTERN, true);
                                                    // The data request keeps the transaction id written
                                                    // in the file; only open, close and status messages
                                                    // get generated ids.
                                                    if (xmlNode_transactionId != null)
                                                    {
                                                        if (SML.getXmlAttributes(xmlNode_transactionId, out name, out type, out value))
                                                        {
                                                            transactionId = value;
                                                        }
                                                    }

                                                    // ************************************************************
                                                    // get blocknumer
                                                    // ************************************************************
                                                    XmlNode xmlNode_blocknumber = null;
                                                    // The number is looked for under the name used
                                                    // before the FIRMWARE rewrite and then under the
                                                    // rewritten one. A non-numeric value leaves
                                                    // blocknumber at -1.
                                                    xmlNode_blocknumber = SML.getXmlSmlNode(xmlNode_parTree, SML_blockNumber_UploadFirmwareInit_PATTERN, true);
                                                    if (xmlNode_blocknumber == null)
                                                    {
                                                        xmlNode_blocknumber = SML.getXmlSmlNode(xmlNode_parTree, SML_blockNumber_UploadConfigInit_PATTERN, true);
                                                    }
                                                    if (xmlNode_blocknumber != null)
                                                    {
                                                        if (SML.getXmlAttributes(xmlNode_blocknumber, out name, out type, out blocknumber_))
                                                        {
                                                            try
                                                            {
                                                                blocknumber = Convert.ToInt32(blocknumber_);
                                                            }
                                                            catch
                                                            { 
                                                            }
                                                        }
                                                    }

                                                    // The credentials are inserted as new elements built
                                                    // in the request's own document, so no node import
                                                    // between documents is needed.
                                                    XmlElement xmlElement_username = xmlNode_smlMessage.OwnerDocument.CreateElement("username");
                                                    xmlElement_username.SetAttribute("Type", "data");
                                                    xmlElement_username.SetAttribute("Value", this.username);

                                                    XmlElement xmlElement_password = xmlNode_smlMessage.OwnerDocument.CreateElement("password");
                                                    xmlElement_password.SetAttribute("Type", "data");
                                                    xmlElement_password.SetAttribute("Value", this.password);

                                                    // ************************************************************
                                                    // set serverId in SmlSetProcParReq
                                                    // ************************************************************
                                                    XmlNode xmlNodeServerId = SML.getXmlSmlNode(xmlNode_parTree, SML_serverId_PATTERN, true);
                                                    xmlNodeServerId.Attributes.GetNamedItem("Value").Value = this.toSMLValue(this.serverID, true);

                                                    // username goes directly after serverId and password
                                                    // after username, giving the order serverId,
                                                    // username, password in the request body.
                                                    xmlNode_parTree.InsertAfter(xmlElement_username, xmlNodeServerId);
                                                    xmlNode_parTree.InsertAfter(xmlElement_password, xmlElement_username);

                                                    // Only FIRMWARE uploads rename parameters; CONFIG
                                                    // requests are sent with the names as they appear in
                                                    // the file.
                                                    switch (this.uploadType)
                                                    {
                                                        case CommonResources.eUploadType.FIRMWARE:

                                                            String SML_Filename_PATTERN_Firmware = "<path_Entry Type=\"uint64\" Value=\"0x818100020001\" ItemIsTarget=\"true\"/>";
                                                            String SML_Filename_PATTERN_Config = "<path_Entry Type=\"uint64\" Value=\"0x8181C78101FF\" ItemIsTarget=\"true\"/>";

                                                            Boolean isConfig = false;
                                                            Boolean isFirmware = false;

                                                            try
                                                            {
                                                                //
                                                                // the order of the following evaluations is crucial!!!
                                                                //
                                                                XmlNode xmlNodePathEntry = null; ;
                                                                // check for config-update
                                                                if ((xmlNodePathEntry = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_PATTERN_Config, true)) != null)
                                                                {
                                                                    isConfig = true;
                                                                    xmlNodePathEntry.Attributes.GetNamedItem("Value").Value = "0x8181C7810EFF";
                                                                }
                                                                // check for firmware-update
                                                                else if ((xmlNodePathEntry = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_PATTERN_Firmware, true)) != null)
                                                                {
                                                                    isFirmware = true;
                                                                    xmlNodePathEntry.Attributes.GetNamedItem("Value").Value = "0x818100030001";
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            // For a firmware path entry the four file-level
                                                            // names are each replaced by their counterpart from
                                                            // the firmware family. Each replacement is tried on
                                                            // its own so a missing name does not stop the
                                                            // others.
                                                            if (isFirmware)
                                                            {
                                                                String SML_Filename_Filename_Config = "<parName Type=\"uint64\" Value=\"0x818100020001\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_Filelength_Config = "<parName Type=\"uint64\" Value=\"0x818100020002\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_Blocknumber_Config = "<parName Type=\"uint64\" Value=\"0x818100020003\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_LastAcceptedNumber_Config = "<parName Type=\"uint64\" Value=\"0x818100020004\" ItemIsTarget=\"true\"/>";

                                                                try
                                                                {
                                                                    XmlNode xmlNodeParName = null;
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_Filename_Config, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x818100030001";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    XmlNode xmlNodeParName = null;
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_Filelength_Config, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x818100030002";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    XmlNode xmlNodeParName = null;
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_Blocknumber_Config, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x818100030003";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    XmlNode xmlNodeParName = null;
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_LastAcceptedNumber_Config, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x818100030004";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            // For a configuration path entry, the path, length,
                                                            // child list, file name, block number and data names
                                                            // are all replaced. One try covers all six, so an
                                                            // exception stops the remaining replacements.
                                                            if (isConfig)
                                                            {
                                                                String SML_Filename_PathEntry = "<parName Type=\"uint64\" Value=\"0x8181C78101FF\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_Filelength = "<parName Type=\"uint64\" Value=\"0x818100020005\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_ChildList = "<parName Type=\"uint64\" Value=\"0x818100020101\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_Filename = "<parName Type=\"uint64\" Value=\"0x818100020002\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_BlockNumber = "<parName Type=\"uint64\" Value=\"0x8181000202FF\" ItemIsTarget=\"true\"/>";
                                                                String SML_Filename_Data = "<parName Type=\"uint64\" Value=\"0x8181000203FF\" ItemIsTarget=\"true\"/>";
                                                                try
                                                                {
                                                                    XmlNode xmlNodeParName = null;
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_PathEntry, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x8181C7810EFF";
                                                                    }
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_Filelength, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x818100030005";
                                                                    }
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_ChildList, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x818100030101";
                                                                    }
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_Filename, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x818100030002";
                                                                    }
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_BlockNumber, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x8181000302FF";
                                                                    }
                                                                    if ((xmlNodeParName = SML.getXmlSmlNode(xmlNode_smlMessage, SML_Filename_Data, true)) != null)
                                                                    {
                                                                        xmlNodeParName.Attributes.GetNamedItem("Value").Value = "0x8181000303FF";
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            break;

                                                        case CommonResources.eUploadType.CONFIG:
                                                            break;
                                                    }

                                                    // Returns at the first set-parameter request; any
                                                    // later messages in the same parsed document are not
                                                    // examined.
                                                    return xmlNode_smlMessage;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Reads the next set-parameter request and keeps it only if its parTreePath entry is the
        /// upload-init path for the current upload type, as it reads after the rewrite in
        /// getSMLSetProcParReq. Otherwise the request is consumed and null is returned, so callers
        /// call this right after seeking to the file start.
        /// </summary>
        public XmlNode getSMLSetProcParReq_FileUploadInit(int bufferLength, out String transactionId, out int readSize)
        {
            int setProcParRequestCount = 0;
            int blocknumber;
            XmlNode xmlNode_setProcParReq = getSMLSetProcParReq(bufferLength, ref setProcParRequestCount, out readSize, out transactionId, out blocknumber);
            if (xmlNode_setProcParReq != null)
            {
                String Filename_PathEntry = String.Empty;
                switch (this.uploadType)
                {
                    case CommonResources.eUploadType.CONFIG:
                        Filename_PathEntry = "0x818100020001";
                        break;
                    case CommonResources.eUploadType.FIRMWARE:
                        Filename_PathEntry = "0x818100030001";
                        break;
                }
                String SML_Filename_PATTERN = "<parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"" + Filename_PathEntry + "\" ItemIsTarget=\"true\"/></parTreePath>";
                XmlNode xmlNode_parName = SML.getXmlSmlNode(xmlNode_setProcParReq, SML_Filename_PATTERN, true);
                if (xmlNode_parName != null)
                {
                    return xmlNode_setProcParReq;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a get-parameter request for the upload-init path, asking the device for its
        /// current upload status. It consumes a plain transaction id and a group number; serverId
        /// comes from the serverID field.
        /// </summary>
        public String getXsmlPattern_checkUploadStatusRequest(String serverId, String username, String password, out String transactionId)
        {
            transactionId = generateNextTID();
            String req = null;

            String pathEntry = String.Empty;
            switch (this.uploadType)
            {
                case CommonResources.eUploadType.CONFIG:
                    pathEntry = "0x818100020001";
                    break;
                case CommonResources.eUploadType.FIRMWARE:
                    pathEntry = "0x818100030001";
                    break;
            }

            req = "<SmlMsgHeader Type=\"record\">" +
                    "<transactionId Type=\"data\" Value=\"" + transactionId + "\"/>" +
                    "<groupNo Type=\"uint\" Value=\"" + this.groupNo++ + "\"/>" +
                    "<abortOnError Type=\"uint\" Value=\"0\"/>" +
                   "</SmlMsgHeader>" +
                   "<SmlGetProcParReq Type=\"record\">" +
                     "<serverId Type=\"data\" Value=\"" + toSMLValue(serverID, true) + "\"/>" +
                     "<username Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(username) + "\"/>" +
                     "<password Type=\"data\" Value=\"" + CommonResources.GetXMLConformedString(password) + "\"/>" +
                     "<parTreePath Type=\"record\">" +
                        "<path_Entry Type=\"uint64\" Value=\"" + pathEntry + "\"/>" +
                     "</parTreePath>" +
                   "</SmlGetProcParReq>";
            return req;
        }

        /// <summary>
        /// Seeks to the file start, resets the shared parser and parses one 1000-byte chunk. It
        /// returns the first open request found in that chunk. If the open request does not fit
        /// into those bytes, or anything throws, the result is null.
        /// </summary>
        public XmlNode getSMLOpenReq()
        {
            XmlNode xmlNode_paramTemplate = null;
            uint msgid = 0;
            XmlDocument xmlDoc = null;
            int readSize = 0;

            XmlNode xsml_openreq = null;
            try
            {
                Byte[] bytes = new Byte[1000];
                this.stream.Seek(0, SeekOrigin.Begin);
                readSize = this.stream.Read(bytes, 0, bytes.Length);
                this.sml.Reset();
                if (this.sml.SmlMsgParser(bytes, readSize, out xmlDoc))
                {
                    XmlElement root = xmlDoc.DocumentElement;
                    if (root != null)
                    {
                        foreach (XmlNode xmlNode_smlMessage in root.ChildNodes)
                        {
                            if (SML.getXSMLMsgBody(xmlNode_smlMessage, out msgid, out xmlNode_paramTemplate))
                            {
                                if (msgid != 0)
                                {
                                    if (msgid == (uint)SML_MESSAGE_BODY_TYPE.SML_OPEN_REQ)
                                    {
                                        xsml_openreq = xmlNode_smlMessage;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return xsml_openreq;
        }

        /// <summary>
        /// Re-parses the node's outer XML into a fresh document so the document overload can walk
        /// its children.
        /// </summary>
        public Boolean extractSMLElement(XmlNode xmlElement, String XSML_PATTERN, out String name, out String type, out String value)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlElement.OuterXml);

            return extractSMLElement(xmlDoc, XSML_PATTERN, out name, out type, out value);
        }

        /// <summary>
        /// Returns the attributes of the first element matching the pattern in any child message.
        /// It returns true both when a match is found and when none is, with all outputs left null
        /// in that case. False comes only from an exception, so callers must check value for null.
        /// </summary>
        public Boolean extractSMLElement(XmlDocument xmlDoc, String XSML_PATTERN, out String name, out String type, out String value)
        {
            name = null;
            type = null;
            value = null;

            XmlElement xmlRoot;
            try
            {
                // Resets the shared sml parser although nothing is parsed here; any partial input
                // held in sml is discarded.
                this.sml.Reset();
                xmlRoot = xmlDoc.DocumentElement;
                if (xmlRoot != null)
                {
                    foreach (XmlNode xmlNode_smlMessage in xmlRoot.ChildNodes)
                    {
                        XmlNode xmlNode_paramTemplate = SML.getXmlSmlNode(xmlNode_smlMessage, XSML_PATTERN, true);
                        if (xmlNode_paramTemplate != null)
                        {
                            if (SML.getXmlAttributes(xmlNode_paramTemplate, out name, out type, out value))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans requests from the file start until one yields a file name. The loop reads one more
        /// request before testing found, so the stream ends up past that point; callers seek again
        /// before building windows. Returns true unless an exception occurs, even when no name was
        /// found.
        /// </summary>
        public Boolean extractSMLFileVersion(int bufferLength, out String smlFileVersion)
        {
            Boolean found = false;
            smlFileVersion = null;

            try
            {
                if (this.fileInfo != null)
                {
                    seekFileStream(0, SeekOrigin.Begin);
                    int setProcParRequestCount = 0;
                    int readSize = 0;
                    String transactionId;
                    int blocknumber;
                    XmlNode xsml_setProcParReq;
                    while (((xsml_setProcParReq = getSMLSetProcParReq(bufferLength, ref setProcParRequestCount, out readSize, out transactionId, out blocknumber)) != null) && (!found))
                    {
                        if (extractSMLFileVersion(xsml_setProcParReq, out smlFileVersion))
                        {
                            if (smlFileVersion != null)
                            {
                                found = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks for the file-name parameter under the name that matches uploadType and returns its
        /// value converted from hex to an octet string. Returns true without a version when the
        /// parameter is absent or fileInfo is null; false only on an exception.
        /// </summary>
        public Boolean extractSMLFileVersion(XmlNode xsml_setProcParReq, out String smlFileVersion)
        {
            smlFileVersion = null;

            try
            {
                if (this.fileInfo != null)
                {
                    this.sml.Reset();
                    String Filename_PathEntry = String.Empty;
                    switch (this.uploadType)
                    {
                        case CommonResources.eUploadType.CONFIG:
                            Filename_PathEntry = "0x818100020002";
                            break;
                        case CommonResources.eUploadType.FIRMWARE:
                            Filename_PathEntry = "0x818100030002";
                            break;
                    }
                    String SML_Filename_PATTERN = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + Filename_PathEntry + "\"/>" +
                                                    "<procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" ItemIsTarget=\"true\"/></procParVal>" +
                                                    "</parTree>";
                    String name = null, type = null, value = null;
                    if (xsml_setProcParReq != null)
                    {
                        XmlNode xmlNode_filename = SML.getXmlSmlNode(xsml_setProcParReq, SML_Filename_PATTERN, true);
                        if (xmlNode_filename != null)
                        {
                            if (SML.getXmlAttributes(xmlNode_filename, out name, out type, out value))
                            {
                                if ((name != null) && (type != null) && (value != null))
                                {
                                    smlFileVersion = Converter.HexStr2OctetStr(value);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides where an interrupted upload may resume. If the device reports a file name that
        /// is empty or differs from smlFileVersion, the result is 0 with true, meaning start over.
        /// If the names match, or smlFileVersion is null, the reported last-successful number is
        /// returned, 0 when it is not an integer. False means nothing usable was found, and then
        /// CtrlStateRetry does not leave its state.
        /// </summary>
        public Boolean extractLastAcceptedBlocknumber(XmlDocument xmlDoc, String smlFileVersion, out int lastAcceptedBlocknumber)
        {
            Boolean found = false;
            lastAcceptedBlocknumber = 0;

            try
            {
                String name, type, value;
                Boolean goon = true;

                if (extractSMLElement(xmlDoc, XSML_PATTERN_Upload_Filename, out name, out type, out value))
                {
                    String filenameValue = Converter.HexStr2OctetStr(value);
                    if ((filenameValue == null) || (filenameValue.Length == 0) || ((filenameValue != null) && (smlFileVersion != null) && (filenameValue.Length > 0) && (filenameValue != smlFileVersion)))
                    {
                        lastAcceptedBlocknumber = 0;
                        goon = false;
                        found = true;
                    }
                }
                else
                {
                    goon = false;
                }
                if (goon)
                {
                    if (extractSMLElement(xmlDoc, XSML_PATTERN_Upload_Last_Successful_No, out name, out type, out value))
                    {
                        try
                        {
                            lastAcceptedBlocknumber = Convert.ToInt32(value);
                        }
                        catch
                        {
                            lastAcceptedBlocknumber = 0;
                        }
                        found = true;
                    }
                }
            }
            catch
            {
            }
            return found;
        }

        /// <summary>
        /// Marks blocks of the window from one response document. Each block takes the first
        /// message holding a matching attention response, gets isChecked set and the value stored.
        /// Without the id check every block matches the first attention response in the document
        /// and so all receive the same value. The return stays false; callers use the marks on the
        /// blocks.
        /// </summary>
        public Boolean extractAttentionRsp(XmlDocument xmlDoc, TransferBlock transferBlock, Boolean alsoCheckTId)
        {
            Boolean found = false;
            String name = null, type = null, value = null;

            try
            {
                XmlElement xmlRoot = xmlDoc.DocumentElement;
                if (xmlRoot != null)
                {
                    foreach (MsgBlock xsmlMsgBlock in transferBlock.msgBlocks.Values)
                    {
                        foreach (XmlNode xmlNode_smlMessage in xmlRoot.ChildNodes)
                        {
                            XmlNode xmlNode_attentionRsp;
                            if (alsoCheckTId)
                                xmlNode_attentionRsp = SML.getXmlSmlNode(xmlNode_smlMessage, XSML_PATTERN_GetAttentionRsp(xsmlMsgBlock.transactionId), true);
                            else
                                xmlNode_attentionRsp = SML.getXmlSmlNode(xmlNode_smlMessage, XSML_PATTERN_GetAttentionRsp(null), true);

                            if (xmlNode_attentionRsp != null)
                            {
                                xsmlMsgBlock.isChecked = true;
                                if (SML.getXmlAttributes(xmlNode_attentionRsp, out name, out type, out value))
                                {
                                    xsmlMsgBlock.attentionRsp = Converter.HexStringToULong(value);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return found;
        }

        /// <summary>
        /// Collects every non-empty attention value in the document. The list stays null and the
        /// result false when there is none; an exception also gives false.
        /// </summary>
        public Boolean extractAttentionRsp(XmlDocument xmlDoc, out List<ulong> attentionRsp)
        {
            Boolean found = false;
            String name = null, type = null, value = null;
            
            attentionRsp = null;
            try
            {
                XmlElement xmlRoot = xmlDoc.DocumentElement;
                if (xmlRoot != null)
                {
                    foreach (XmlNode xmlNode_smlMessage in xmlRoot.ChildNodes)
                    {
                        XmlNode xmlNode_attentionRsp = SML.getXmlSmlNode(xmlNode_smlMessage, XSML_PATTERN_GetAttentionRsp(null), true);
                        if (xmlNode_attentionRsp != null)
                        {
                            if (SML.getXmlAttributes(xmlNode_attentionRsp, out name, out type, out value))
                            {
                                if ((value != null) && (value.Length > 0))
                                {
                                    if (attentionRsp == null)
                                        attentionRsp = new List<ulong>();
                                    attentionRsp.Add(Converter.HexStringToULong(value));
                                    found = true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }
            return found;
        }

        /// <summary>
        /// Starts from found = true and turns it false only when a node exists but its attributes
        /// cannot be read. A missing node leaves that output at 0 and still returns true, and an
        /// exception keeps the values read so far and returns true.
        /// </summary>
        public Boolean extractSMLOpenReqData(XmlNode xmlElement_openreq, out uint ABORTONERROR, out uint MSGID)
        {
            Boolean found = true;

            ABORTONERROR = 0;
            MSGID = 0;

            String name = null, type = null, value = null;
            try
            {
                String SML_abortOnError_PATTERN = "<abortOnError Type=\"uint\" ItemIsTarget=\"true\"/>";
                String SML_messageIdentifier_PATTERN = "<smlMsgIdentifier Type=\"uint\" ItemIsTarget=\"true\"/>";

                XmlNode xmlNode_attentionRsp;

                xmlNode_attentionRsp = SML.getXmlSmlNode(xmlElement_openreq, SML_abortOnError_PATTERN, true);
                if (xmlNode_attentionRsp != null)
                {
                    if (SML.getXmlAttributes(xmlNode_attentionRsp, out name, out type, out value))
                    {
                        // The value is parsed as a 16-bit unsigned number, so a value above 65535
                        // or a non-number throws and ends the extraction.
                        ABORTONERROR = Convert.ToUInt16(value);
                    }
                    else
                    {
                        found = false;
                    }
                }

                xmlNode_attentionRsp = SML.getXmlSmlNode(xmlElement_openreq, SML_messageIdentifier_PATTERN, true);
                if (xmlNode_attentionRsp != null)
                {
                    if (SML.getXmlAttributes(xmlNode_attentionRsp, out name, out type, out value))
                    {
                        MSGID = Convert.ToUInt16(value);
                    }
                    else
                    {
                        found = false;
                    }
                }
            }
            catch
            {
            }
            return found;
        }
#endregion


#region CPP
        /// <summary>
        /// Counts every parsed document in the file and posts a progress refresh after each one.
        /// Progress is set from the stream position, and requestCount_max rises by one per
        /// document. In debug mode each document is also appended, pretty-printed, to a fixed debug
        /// file.
        /// </summary>
        public Boolean extractOrgFwFileToXSMLFile(int bufferLength, out Int32 count)
        {
            XmlDocument xmlDoc = null;
            int readSize = 0;
            count = 0;
            try
            {
                if (this.fileInfo != null)
                {
                    Byte[] bytes = new Byte[bufferLength];

                    this.stream.Seek(0, SeekOrigin.Begin);
                    this.sml.Reset();
                    fileSize = stream.Length;
                    while ((readSize = this.stream.Read(bytes, 0, bytes.Length)) > 0)
                    {
                        if (this.sml.SmlMsgParser(bytes, readSize, out xmlDoc))
                        {
                            if (xmlDoc != null)
                            {
                                if (VersionInfo.DEBUG_MODE)
                                {
                                    String xmlString_ = SML.PrettyPrintXML(xmlDoc, System.Text.Encoding.Unicode);
                                    
                                    StreamWriter SW = new StreamWriter("C:\\XSmlFileOfOrgFwFile.xml", true);
                                    SW.Write(xmlString_ + "\r\n");
                                    SW.Close();
                                }

                                this.fileSize_handled = stream.Position;
                                count = ++(this.requestCount_max);
                                Msg msg = new Msg(eCommandID.swMsgRefreshProgressBar);
                                msg.SourceAddr = this.Address;
                                this.context.PostMsg(msg, eDestination.Extern);
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts set-parameter requests in the whole file whose path entry is the one in the
        /// pattern. After each parsed document it updates fileSize_handled and requestCount_max and
        /// posts a progress refresh. Returns false on any exception, with count holding the tally
        /// so far.
        /// </summary>
        public Boolean extractSetProcParRequests(int bufferLength, out Int32 count)
        {
            XmlNode xmlNode_parTree = null;
            uint msgid = 0;

            XmlDocument xmlDoc = null;
            int readSize = 0;
            count = 0;
            try
            {
                if (this.fileInfo != null)
                {
                    Byte[] bytes = new Byte[bufferLength];

                    this.stream.Seek(0, SeekOrigin.Begin);
                    this.sml.Reset();
                    fileSize = stream.Length;
                    while ((readSize = this.stream.Read(bytes, 0, bytes.Length)) > 0)
                    {
                        if (this.sml.SmlMsgParser(bytes, readSize, out xmlDoc))
                        {
                            if (xmlDoc != null)
                            {
                                XmlElement root = xmlDoc.DocumentElement;
                                if (root != null)
                                {
                                    foreach (XmlNode xmlNode_smlMessage in root.ChildNodes)
                                    {
                                        if (SML.getXSMLMsgBody(xmlNode_smlMessage, out msgid, out xmlNode_parTree))
                                        {
                                            if (msgid != 0)
                                            {
                                                if (msgid == (uint)SML_MESSAGE_BODY_TYPE.SML_SETPROCPARAMETER_REQ)
                                                {
                                                    String SMLSetProcParReq_Path = "<SmlSetProcParReq Type=\"record\"><parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"0x8181C78101FF\" ItemIsTarget=\"true\"/></parTreePath></SmlSetProcParReq>";
                                                    XmlNode xmlNode_parTree_data = SML.getXmlSmlNode(xmlNode_parTree, SMLSetProcParReq_Path, true);
                                                    if (xmlNode_parTree_data != null)
                                                    {
                                                        count++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                this.fileSize_handled = stream.Position;
                                this.requestCount_max = count;
                                Msg msg = new Msg(eCommandID.swMsgRefreshProgressBar);
                                msg.SourceAddr = this.Address;
                                this.context.PostMsg(msg, eDestination.Extern);
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
#endregion  
  

#region implementation of abstract method 'OnRecvMsg'
        /// <summary>
        /// Entry point for messages from the message controller. The job is refreshed first so
        /// states and external posts see the current job, then the state machine runs; all
        /// exceptions are swallowed.
        /// </summary>
        public override void OnRecvMsg(Msg msg)
        {
            try
            {
                // update device job
                if ((msg.deviceJob != null) && (msg.deviceJob is DeviceJob))
                {
                    this.deviceJob = (DeviceJob)msg.deviceJob;
                }
                context.Process(msg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Attaches this handler to the message so the receiver can tell which handler sent it.
        /// </summary>
        public void OnToUpperInstance(Msg msg)
        {
            if (onToUpperInstanceDelegate != null)
            {
                msg.updateHandler = this;
                onToUpperInstanceDelegate(msg);
            }
        }
#endregion  


#region state control

        /// <summary>
        /// Each state returns false from Process for messages it does not handle, and
        /// CtrlStateContext then applies its own fallback.
        /// </summary>
        protected abstract class CtrlState
        {
            protected CtrlStateContext context;

            public abstract Boolean Process(Msg msg);
            public abstract void OnWatchDog();
            /// <summary>
            /// The class name, printed on every state change through CurrentState.
            /// </summary>
            public String ID() { return this.GetType().Name; }
        }

        protected class Watchdog
        {
            /// <summary>
            /// Interval in milliseconds used by the parameterless enable and reset calls; the
            /// one-argument calls overwrite it.
            /// </summary>
            public Int32 WatchdogTimerValue = 60000;

            /// <summary>
            /// Set when the timer fires and never cleared here.
            /// </summary>
            public Boolean TimeoutOccured;

            private System.Timers.Timer WatchdogTimer;

            public delegate void OnWatchDogDelegate();
            public event OnWatchDogDelegate OnWatchDog;

            public CtrlStateContext context;

            /// <summary>
            /// The Elapsed handler is attached once; the timer stays stopped until one of the
            /// enable or reset calls runs.
            /// </summary>
            public Watchdog(CtrlStateContext context)
            {
                this.context = context;
                this.WatchdogTimer = new System.Timers.Timer();
                WatchdogTimer.Elapsed += new ElapsedEventHandler(OnWatchdogTimerHandler);
            }

            /// <summary>
            /// Stopping before changing the interval and starting again restarts the countdown from
            /// the full new interval.
            /// </summary>
            public void EnableWatchdog(Int32 watchdogTimerValue)
            {
                WatchdogTimer.Enabled = false;
                this.WatchdogTimerValue = watchdogTimerValue;
                WatchdogTimer.Interval = this.WatchdogTimerValue;
                WatchdogTimer.Enabled = true;
            }

            /// <summary>
            /// Leaves an already running timer enabled rather than stopping it first.
            /// </summary>
            public void EnableWatchdog()
            {
                WatchdogTimer.Interval = this.WatchdogTimerValue;
                if (!WatchdogTimer.Enabled)
                    WatchdogTimer.Enabled = true;
            }

            public void ResetWatchdog(Int32 watchdogTimerValue)
            {
                WatchdogTimer.Enabled = false;
                this.WatchdogTimerValue = watchdogTimerValue;
                WatchdogTimer.Interval = this.WatchdogTimerValue;
                WatchdogTimer.Enabled = true;
            }

            public void ResetWatchdog()
            {
                WatchdogTimer.Enabled = false;
                WatchdogTimer.Interval = this.WatchdogTimerValue;
                WatchdogTimer.Enabled = true;
            }

            public void DisableWatchdog()
            {
                WatchdogTimer.Enabled = false;
            }

            /// <summary>
            /// Runs on a thread-pool thread, since no synchronizing object is set. It disables the
            /// timer, so each arming fires at most once, then calls the state's OnWatchDog, which
            /// can change state from that thread as well as from OnRecvMsg.
            /// </summary>
            public void OnWatchdogTimerHandler(Object sender, ElapsedEventArgs e)
            {
                this.TimeoutOccured = true;
                ((System.Timers.Timer)sender).Enabled = false;
                if (OnWatchDog != null)
                    OnWatchDog();
            }
        }

        /// <summary>
        /// Holds the current state and routes messages. Internal posts recurse into Process, so one
        /// incoming message can run through several states before the call returns.
        /// </summary>
        protected class CtrlStateContext
        {
            /// <summary>
            /// error is set by the fallback attention handling when a response carries an attention
            /// value other than the accepted one; build stepC then ends the upload. ready marks
            /// that the first window of a job was built and announced, and the silence-timer
            /// message is ignored until it is true.
            /// </summary>
            public Boolean error;

            public Boolean ready;

            private CtrlState currentState;
            private CtrlState previousState;

            /// <summary>
            /// Remembered from the last message that carried them and stamped onto every external
            /// post.
            /// </summary>
            private String IP;
            private int Port;

            public UpdateHandler UH;

            public Watchdog watchdog;

            /// <summary>
            /// The initial Idle state is created before the watchdog exists, which works because
            /// the Idle constructor does not touch the watchdog.
            /// </summary>
            public CtrlStateContext(UpdateHandler updateHandler)
            {
                this.UH = updateHandler;
                this.CurrentState = new CtrlStateIdle(this);
                this.watchdog = new Watchdog(this);
                this.watchdog.OnWatchDog += new Watchdog.OnWatchDogDelegate(OnWatchDog);
            }

            /// <summary>
            /// Called from the timer thread; it forwards to whichever state is current at that
            /// moment.
            /// </summary>
            private void OnWatchDog()
            {
                if (this.CurrentState != null)
                {
                    this.CurrentState.OnWatchDog();
                }
            }

            public CtrlState CurrentState
            {
                get { return currentState; }

                // Every transition through this setter records the old state and logs the new one;
                // assigning the field directly does neither.
                set
                {
                    this.previousState = this.currentState;
                    this.currentState = value;
                    Console.WriteLine("UpdateHandler State: " + this.currentState.ID());
                }
            }

            public CtrlState PreviousState
            {
                get { return previousState; }
                set { }
            }

            /// <summary>
            /// Remembers IP and port, lets the current state handle the message, and if the state
            /// returns false applies the fallback for attention responses. Exceptions from any of
            /// it are swallowed.
            /// </summary>
            public void Process(Msg msg)
            { 
                try
                {
                    if (msg == null)
                    {
                        return;
                    }

                    if ((msg.IP != null) && (msg.IP != ""))
                    {
                        this.IP = msg.IP;
                    }
                    if (msg.Port > 0)
                    {
                        this.Port = msg.Port;
                    }

                    // A preparation or incoming-command message always starts from a fresh Idle
                    // state, created through the field so nothing is logged. Its constructor still
                    // resets the cascade step, the retries, the flags and the id list.
                    switch (msg.CommandID)
                    {
                        case eCommandID.swMsgPreparation:
                            currentState = new CtrlStateIdle(this);
                            break;
                        case eCommandID.hwCmdIncomming:
                            currentState = new CtrlStateIdle(this);
                            break;
                        default:
                            break;
                    }

                    // A state that handled the message returns true and the fallback is skipped;
                    // Idle, for example, answers unknown messages with busy and returns false so
                    // they still reach the fallback.
                    Boolean processed = this.currentState.Process(msg);

                    if (!processed)
                    {
                        DeviceJob deviceJob;
                        MsgJob msgJob;
                        ArrayList transactionIds;
                        System.Xml.XmlDocument xmlDoc;
                        System.Xml.XmlElement xmlRoot;

                        switch (msg.CommandID)
                        {
                            // Handles attention responses that arrive while the current state does
                            // not take them, such as responses to cascade windows that come in
                            // after the machine has moved on to building. Only the next handled
                            // job is examined.
                            case eCommandID.hwMsgAttentionResponse:
                                if ((deviceJob = this.UH.deviceJob) != null)
                                {
                                    deviceJob.resetSeeking_NextHandledIMsgJob();
                                    if ((msgJob = deviceJob.getNextHandledMsgJobOnPop()) != null)
                                    {
                                        if (VersionInfo.DEBUG_MODE)
                                        {
                                            String xmlString;
                                            xmlString = SML.PrettyPrintXML(msgJob.XSmlResDoc, System.Text.Encoding.Unicode);
                                        }
                                        transactionIds = msgJob.transactionIds;
                                        if ((xmlDoc = msgJob.getXSmlResDoc()) != null)
                                        {
                                            if ((xmlRoot = xmlDoc.DocumentElement) != null)
                                            {
                                                // Only ids this handler sent are checked, and the
                                                // loop stops as soon as an error has been recorded.
                                                foreach (String respTId in transactionIds)
                                                {
                                                    if (error)
                                                        break;
                                                    if (this.UH.containsTransferedTransactionId(respTId))
                                                    {
                                                        foreach (XmlNode xmlNode_smlMessage in xmlRoot.ChildNodes)
                                                        {
                                                            Boolean found = false;
                                                            ulong attentionRsp = 0;
                                                            String name = null, type = null, value = null;
                                                            XmlNode xmlNode_attentionRsp = SML.getXmlSmlNode(xmlNode_smlMessage, this.UH.XSML_PATTERN_GetAttentionRsp(respTId), true);
                                                            if (xmlNode_attentionRsp != null)
                                                            {
                                                                if (SML.getXmlAttributes(xmlNode_attentionRsp, out name, out type, out value))
                                                                {
                                                                    attentionRsp = Converter.HexStringToULong(value);
                                                                    found = true;
                                                                }
                                                            }
                                                            // A value of 0 means no attention response was found
                                                            // for the id and is not an error. Any other value
                                                            // except the accepted one sets error and posts a
                                                            // build message, which in stepC moves on to stepD
                                                            // and reports the abort.
                                                            if ((attentionRsp > 0) && (attentionRsp != Converter.HexStringToULong("0x8181C7C7FD00")))
                                                            {
                                                                error = true;
                                                                CurrentState = new CtrlStateBuildSMLFile(this);
                                                                Msg msgX = new Msg(eCommandID.swMsgBuildIXMLFile);
                                                                msgX.SourceAddr = this.UH.Address;
                                                                this.PostMsg(msgX, eDestination.Intern);
                                                            }
                                                            if (found || error)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        // A close response after the last block completes
                                                        // the upload only if no error was seen and every
                                                        // block of the current window has been checked.
                                                        // Example: requestCount_max 120 and
                                                        // lastHandledBlocknumber 120 with all blocks checked
                                                        // moves to Idle and posts completion.
                                                        if (msgJob.ContainsCloseRsp)
                                                        {
                                                            if (this.UH.transferBlock_info.lastHandledBlocknumber >= this.UH.requestCount_max)
                                                            {
                                                                if (!error)
                                                                {
                                                                    Boolean ready = true;
                                                                    if ((this.UH.transferBlock != null) && (this.UH.transferBlock.msgBlocks != null))
                                                                    {
                                                                        foreach (MsgBlock msgBlock in this.UH.transferBlock.msgBlocks.Values)
                                                                        {
                                                                            if (!msgBlock.isChecked)
                                                                                ready = false;
                                                                        }
                                                                    }
                                                                    if (ready)
                                                                    {
                                                                        CurrentState = new CtrlStateIdle(this);
                                                                        Msg msgX = new Msg(eCommandID.hwMsgUploadCompleted);
                                                                        msgX.SourceAddr = this.UH.Address;
                                                                        this.PostMsg(msgX, eDestination.Extern);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        default:
                                break;
                        }
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Intern handles the message immediately by nested processing. Extern first copies the
            /// handler's progress into the job, then forwards it up. The job is the message's own,
            /// or else the handler's current one.
            /// </summary>
            public void PostMsg(Msg msg, eDestination dest)
            {
                switch (dest)
                {
                    case eDestination.Intern:
                        this.Process(msg);
                        break;

                    case eDestination.Extern:

                        try
                        {
                            msg.IP = this.IP;
                            msg.Port = this.Port;
                            if (msg.deviceJob == null)
                            {
                                msg.deviceJob = UH.deviceJob;
                            }
                            if ((msg.deviceJob != null) && (msg.deviceJob is DeviceJob))
                            {
                                DeviceJob deviceJob = (DeviceJob)msg.deviceJob;
                                deviceJob.firmwareUpdate_fileSize = this.UH.fileSize;
                                deviceJob.firmwareUpdate_fileSize_handled = this.UH.fileSize_handled;
                                deviceJob.firmwareUpdate_requestCount_max = this.UH.requestCount_max;
                                deviceJob.firmwareUpdate_requestCount_handled = this.UH.requestCount_handled;
                                // requestCount_handled can be -1 after reading a request without a
                                // block number, so the copy is clamped to 0 for display.
                                if (deviceJob.firmwareUpdate_requestCount_handled < 0)
                                    deviceJob.firmwareUpdate_requestCount_handled = 0;
                                deviceJob.firmwareUpdate_smlFileVersion = this.UH.smlFileVersion;
                            }
                        }
                        catch
                        {
                        }

                        // The gate name was saved from the incoming command in Idle and goes on
                        // every external message.
                        msg.sData = this.UH.iptGatename;
                        this.UH.OnToUpperInstance(msg);

                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Entering idle resets the cascade, the retry budget and the ready and error flags, and
        /// forgets the transaction ids sent: the device handler gives an answer to the handler that
        /// sent its id, and another upload's file may number its requests alike.
        /// </summary>
        protected class CtrlStateIdle : CtrlState
        {
            /// <summary>
            /// Also disables the job's response timer so no timeout from the previous upload
            /// arrives while idle.
            /// </summary>
            public CtrlStateIdle(CtrlStateContext context)
            {
                this.context = context;
                this.context.UH.transferedTransactionId.Clear();
                this.context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepA;
                this.context.UH.retry_max = CommonResources.fileUpload_retries_max;
                this.context.UH.retry_current = 0;
                this.context.ready = false;
                this.context.error = false;
                if (this.context.UH.deviceJob != null)
                {
                    this.context.UH.deviceJob.resetResponseTimer();
                    this.context.UH.deviceJob.disableResponseTimer();
                }
            }

            public override void OnWatchDog()
            {
            }

            /// <summary>
            /// Only an incoming command starts work; every other message gets a busy reply and is
            /// passed on to the fallback by returning false.
            /// </summary>
            public override Boolean Process(Msg msg)
            {
                Boolean processed = true;
                switch (msg.CommandID)
                {
                    case eCommandID.hwCmdIncomming:

                        // Counters restart for the new job; the upload type and variant are copied
                        // from the job before the file is examined.
                        context.UH.transferedTransactionId.Clear();
                        context.UH.requestCount_max = 0;
                        context.UH.requestCount_handled = 0;
                        DeviceJob deviceJob = (DeviceJob)msg.deviceJob;
                        context.UH.uploadType = deviceJob.uploadType;
                        context.UH.uploadVariant = deviceJob.uploadVariant;
                        // The state changes before the gate name is stored and before the internal
                        // post, so the post is handled by CtrlStateCheckFile. The gate name is set
                        // before any external post that nested processing may make.
                        context.CurrentState = new CtrlStateCheckFile(context);
                        context.UH.iptGatename = msg.sData;
                        Msg msgX = new Msg(eCommandID.swMsgExtractSMLFile);
                        msgX.SourceAddr = context.UH.Address;
                        msgX.deviceJob = deviceJob;
                        context.PostMsg(msgX, eDestination.Intern);
                        break;

                    default:
                        Msg msgXX = new Msg(eCommandID.hwMsgBusy);
                        msgXX.SourceAddr = context.UH.Address;
                        context.PostMsg(msgXX, eDestination.Extern);
                        processed = false;
                        break;
                }
                return processed;
            }
        }

        protected class CtrlStateCheckFile : CtrlState
        {
            public CtrlStateCheckFile(CtrlStateContext context)
            {
                this.context = context;
            }

            public override void OnWatchDog()
            {
            }

            /// <summary>
            /// Opens and checks the job's file, reads the open-request settings, block total and
            /// file version, then starts a status query through CtrlStateRetry. Any failure to read
            /// the file or the block total returns to Idle, reports a read failure and closes the
            /// file.
            /// </summary>
            public override Boolean Process(Msg msg)
            {
                Boolean processed = true;

                switch (msg.CommandID)
                {
                    
                    case eCommandID.swMsgExtractSMLFile:

                        DeviceJob deviceJob = (DeviceJob)msg.deviceJob;
                        // Only the file name part of the path is kept here; the full path is used
                        // for opening.
                        context.UH.filename_full = Path.GetFileName(deviceJob.firmwareUpdate_filePath);
                        context.UH.serverID = deviceJob.serverId;
                        context.UH.username = deviceJob.username;
                        context.UH.password = deviceJob.password;
                        context.UH.uploadType = deviceJob.uploadType;
                        context.UH.uploadVariant = deviceJob.uploadVariant;

                        if (context.UH.getFileinfo(deviceJob.firmwareUpdate_filePath))
                        {
                            // Chunk size for the sequential request reader while checking the
                            // file; the build state uses 50.
                            int bufferLength = 500;
                            context.UH.initSMLFile(deviceJob.firmwareUpdate_filePath);
                            // getSMLOpenReq seeks to the start itself, and the abort flag and
                            // message id found there are reused in every open request built later.
                            XmlNode xmlOpenReq = context.UH.getSMLOpenReq();
                            uint ABORTONERROR;
                            uint MSGID;
                            if (context.UH.extractSMLOpenReqData(xmlOpenReq, out ABORTONERROR, out MSGID))
                            {
                                context.UH.ABORTONERROR = ABORTONERROR;
                                context.UH.MSGID = MSGID;
                            }
                            int blocks_total = -1;
                            // Reset to the start so the first set-parameter request read is the
                            // upload-init request.
                            context.UH.seekFileStream(0L, SeekOrigin.Begin);
                            String transactionId;
                            int readSize;
                            XmlNode xsml_setProcParReq;
                            String name, type, value;
                            if ((xsml_setProcParReq = context.UH.getSMLSetProcParReq_FileUploadInit(bufferLength, out transactionId, out readSize)) != null)
                            {
                                if (context.UH.extractSMLElement(xsml_setProcParReq, context.UH.XSML_PATTERN_Upload_Req_Length, out name, out type, out value))
                                {
                                    try
                                    {
                                        blocks_total = Convert.ToInt32(value);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // A missing or non-numeric length leaves -1 and counts as an
                            // unreadable file. A length of 0 is accepted.
                            if (blocks_total >= 0)
                            {
                                // Both counters are set to the full length here; the build states
                                // later reset or add to fileSize_handled.
                                context.UH.fileSize = context.UH.stream.Length;
                                context.UH.fileSize_handled = context.UH.stream.Length; ;
                                context.UH.requestCount_max = blocks_total;
                                context.UH.requestCount_handled = 0;

                                String smlFileVersion;
                                // extractSMLFileVersion moves the stream, so each variant branch
                                // below seeks to the start again before any window is built.
                                if (context.UH.extractSMLFileVersion(bufferLength, out smlFileVersion))
                                {
                                    context.UH.smlFileVersion = smlFileVersion;
                                }

                                Msg msgX = new Msg(eCommandID.hwMsgFileSQReady);
                                msgX.SourceAddr = context.UH.Address;
                                context.PostMsg(msgX, eDestination.Extern);

                                // Both variants first ask the device for its upload status through
                                // CtrlStateRetry, so an earlier partial upload of the same file
                                // can be resumed. The cascade variant also announces that the file
                                // is available.
                                if (context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_Cascade)
                                {
                                    context.UH.seekFileStream(0L, SeekOrigin.Begin);
                                    context.CurrentState = new CtrlStateRetry(context);
                                    Msg msgXX = new Msg(eCommandID.swMsgTransmissionErrorDetected);
                                    msgXX.SourceAddr = context.UH.Address;
                                    context.PostMsg(msgXX, eDestination.Intern);

                                    Msg msgM = new Msg(eCommandID.hwMsgFileSQAvailable);
                                    msgM.SourceAddr = context.UH.Address;
                                    context.PostMsg(msgM, eDestination.Extern);
                                }
                                else if (context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_StepByStep)
                                {
                                    context.UH.seekFileStream(0L, SeekOrigin.Begin);
                                    context.CurrentState = new CtrlStateRetry(context);
                                    Msg msgXX = new Msg(eCommandID.swMsgTransmissionErrorDetected);
                                    msgXX.SourceAddr = context.UH.Address;
                                    context.PostMsg(msgXX, eDestination.Intern);
                                }
                                else
                                {
                                    // An unknown upload variant ends here after the ready message,
                                    // and the file stays open.
                                    context.CurrentState = new CtrlStateIdle(context);
                                }
                            }
                            else
                            {
                                context.CurrentState = new CtrlStateIdle(context);
                                Msg msgX = new Msg(eCommandID.hwMsgsmlFileReadFailure);
                                msgX.SourceAddr = context.UH.Address;
                                context.PostMsg(msgX, eDestination.Extern);
                                context.UH.Dispose();
                            }
                        }
                        else
                        {
                            context.CurrentState = new CtrlStateIdle(context);
                            Msg msgX = new Msg(eCommandID.hwMsgsmlFileReadFailure);
                            msgX.SourceAddr = context.UH.Address;
                            context.PostMsg(msgX, eDestination.Extern);
                            context.UH.Dispose();
                        }
                        break;
                    default:
                        processed = false;
                        break;
                }
                return processed;
            }
        }

        protected class CtrlStateBuildSMLFile : CtrlState
        {
            /// <summary>
            /// Copied from the handler when the state is constructed, so a change applies to the
            /// next window rather than to one being built.
            /// </summary>
            private int fileUpload_windowSize;
            private int internMsgDelay;

            /// <summary>
            /// Starts at 0 for each new state object; window size is measured as the difference
            /// within one Process call, while the read position lives in the handler's stream.
            /// </summary>
            private int currentSetProcParRequestCount;
            private int bufferLength;
            private int readSize;
            private int blocknumber;

            /// <summary>
            /// Static, so it counts data blocks across every build state object. stepC adds one per
            /// block and compares the total with CommonResources.fileUpload_checkStatus to insert a
            /// status check. Example: a check value of 100 and a window of 10 give a status round
            /// after ten stepC windows.
            /// </summary>
            static private int countX = 0;

            public CtrlStateBuildSMLFile(CtrlStateContext context)
            {
                this.context = context;
                this.fileUpload_windowSize = context.UH.fileUpload_windowSize;
                this.internMsgDelay = context.UH.fileUpload_internMsgDelay;

                this.currentSetProcParRequestCount = 0;
                // Small chunks make the parser finish each request after only a few reads.
                this.bufferLength = 50;
                this.readSize = 0;
                this.blocknumber = 0;
            }

            public override void OnWatchDog()
            {
            }

            /// <summary>
            /// Builds the next transfer document for the current variant and cascade step. The
            /// silence-timer message then sends a window that was built but held back.
            /// </summary>
            public override Boolean Process(Msg msg)
            {
                Boolean processed = true;

                switch (msg.CommandID)
                {
                    case eCommandID.hwMsgReqSilenceTimer:
                        {
                            // Ignored until a first window has been built and announced. The job
                            // may then update the window size and delay (values above 0 only)
                            // before the prepared window is handed to CtrlStateSendReceive.
                            if (this.context.ready)
                            {
                                DeviceJob dJobX = msg.deviceJob as DeviceJob;
                                if (dJobX != null)
                                {
                                    if (dJobX.fileUpload_windowSize > 0)
                                    {
                                        context.UH.fileUpload_windowSize = dJobX.fileUpload_windowSize;
                                    }
                                    if (dJobX.fileUpload_internMsgDelay > 0)
                                    {
                                        context.UH.fileUpload_internMsgDelay = dJobX.fileUpload_internMsgDelay;
                                    }
                                }
                                // Adds the bytes counted while building the held window and
                                // records its last block number for progress.
                                context.UH.fileSize_handled += this.readSize;
                                context.UH.requestCount_handled = this.blocknumber;
                                context.CurrentState = new CtrlStateSendReceive(context);
                                Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                msgX.SourceAddr = context.UH.Address;
                                context.PostMsg(msgX, eDestination.Intern);
                            }
                            break;
                        }

                    case eCommandID.swMsgBuildIXMLFile:

                        if (context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_Cascade)
                        {
                            try
                            {
                                String openTID;
                                // The long-lived block that carries last handled and accepted
                                // numbers across windows, distinct from the new block built for
                                // each window.
                                TransferBlock lastTransferBlock = context.UH.transferBlock_info;

                                switch (context.UH.uploadVariantCascadeStep)
                                {
                                    // Starts a new upload: open message, the upload-init request
                                    // only, and close. It does not send; it announces the file and
                                    // waits for the silence-timer message.
                                    case eUploadVariantCascadeSteps.stepA:
                                        {
                                            try
                                            {
                                                countX = 0;
                                                TransferBlock transferBlock = new TransferBlock();
                                                context.UH.transferBlock = transferBlock;
                                                // Seeking also resets the file parser, so the next
                                                // request read is the upload-init request at the
                                                // start of the file.
                                                context.UH.seekFileStream(0L, SeekOrigin.Begin);

                                                XmlDocument xmlDoc = new XmlDocument();
                                                xmlDoc.LoadXml("<SmlFile/>");
                                                transferBlock.xmlDoc = xmlDoc;

                                                XmlElement xmlElement_parent = xmlDoc.CreateElement("SmlMessage");
                                                // The open message's id is stored both in the
                                                // sent-id list and on the block, which later
                                                // attaches it to the outgoing job as its open
                                                // request id.
                                                xmlElement_parent.InnerXml = context.UH.buildHEAD(context.UH.serverID, context.UH.username, context.UH.password, context.UH.ABORTONERROR, context.UH.MSGID, out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_open = xmlElement_parent;
                                                transferBlock.transactionId_open = openTID;

                                                XmlNode xmlNode_setProcParReq_file;
                                                if ((xmlNode_setProcParReq_file = context.UH.getSMLSetProcParReq_FileUploadInit(bufferLength, out openTID, out readSize)) != null)
                                                {
                                                    XmlElement xmlElement_setProcParReq_file = xmlDoc.CreateElement("SmlMessage");
                                                    // The request is copied as inner XML text into a new
                                                    // SmlMessage of this document, which re-parses it
                                                    // there.
                                                    xmlElement_setProcParReq_file.InnerXml = xmlNode_setProcParReq_file.InnerXml;
                                                    xmlDoc.DocumentElement.AppendChild(xmlElement_setProcParReq_file);
                                                    MsgBlock transferBlockMessage = new MsgBlock(openTID);
                                                    transferBlockMessage.msgReq = xmlElement_setProcParReq_file;
                                                    transferBlock.addXsmlMsg(openTID, transferBlockMessage);
                                                    context.UH.transferedTransactionId.Add(openTID);
                                                }

                                                XmlElement xmlElement_parent_close = xmlDoc.CreateElement("SmlMessage");
                                                xmlElement_parent_close.InnerXml = context.UH.buildTAIL(out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent_close);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_close = xmlElement_parent_close;
                                                transferBlock.transactionId_close = openTID;

                                                // The availability message goes out only for the
                                                // first window after Idle; ready then stays true
                                                // until Idle resets it.
                                                if (!context.ready)
                                                {
                                                    Msg msgX = new Msg(eCommandID.hwMsgFileSQAvailable);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                }
                                                context.ready = true; ;
                                            }
                                            catch
                                            {
                                            }
                                            break;
                                        }
                                    // Rebuilds from the start with the init request followed by
                                    // the first data window, and sends immediately, without
                                    // waiting for the silence-timer message.
                                    case eUploadVariantCascadeSteps.stepB:
                                        {
                                            try
                                            {
                                                countX = 0;
                                                TransferBlock transferBlock = new TransferBlock();
                                                context.UH.transferBlock = transferBlock;
                                                context.UH.seekFileStream(0L, SeekOrigin.Begin);

                                                XmlDocument xmlDoc = new XmlDocument();
                                                xmlDoc.LoadXml("<SmlFile/>");
                                                transferBlock.xmlDoc = xmlDoc;

                                                XmlElement xmlElement_parent = xmlDoc.CreateElement("SmlMessage");
                                                xmlElement_parent.InnerXml = context.UH.buildHEAD(context.UH.serverID, context.UH.username, context.UH.password, context.UH.ABORTONERROR, context.UH.MSGID, out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_open = xmlElement_parent;
                                                transferBlock.transactionId_open = openTID;

                                                XmlNode xmlNode_setProcParReq_file;
                                                if ((xmlNode_setProcParReq_file = context.UH.getSMLSetProcParReq_FileUploadInit(bufferLength, out openTID, out readSize)) != null)
                                                {
                                                    XmlElement xmlElement_setProcParReq_file = xmlDoc.CreateElement("SmlMessage");
                                                    xmlElement_setProcParReq_file.InnerXml = xmlNode_setProcParReq_file.InnerXml;
                                                    xmlDoc.DocumentElement.AppendChild(xmlElement_setProcParReq_file);
                                                    MsgBlock transferBlockMessage = new MsgBlock(openTID);
                                                    transferBlockMessage.msgReq = xmlElement_setProcParReq_file;
                                                    transferBlock.addXsmlMsg(openTID, transferBlockMessage);
                                                    context.UH.transferedTransactionId.Add(openTID);
                                                }

                                                int currentCount = this.currentSetProcParRequestCount;
                                                String transactionId;
                                                XmlNode xmlNode_setProcParReq;
                                                // Requests without a block number are counted but
                                                // not added. With a window size of 10 the loop stops
                                                // after the tenth request counted in this call; at
                                                // end of file the window is shorter.
                                                while ((xmlNode_setProcParReq = context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out this.readSize, out transactionId, out this.blocknumber, this.internMsgDelay)) != null)
                                                {
                                                    context.UH.fileSize_handled += readSize;
                                                    context.UH.requestCount_handled = this.blocknumber;
                                                    if (this.blocknumber >= 0)
                                                    {
                                                        // The block number of the last request added; the
                                                        // completion checks compare it with
                                                        // requestCount_max.
                                                        lastTransferBlock.lastHandledBlocknumber = this.blocknumber;
                                                        XmlElement xmlElement_setProcParReq = xmlDoc.CreateElement("SmlMessage");
                                                        xmlElement_setProcParReq.InnerXml = xmlNode_setProcParReq.InnerXml;
                                                        xmlDoc.DocumentElement.AppendChild(xmlElement_setProcParReq);
                                                        MsgBlock transferBlockMessage = new MsgBlock(transactionId);
                                                        transferBlockMessage.msgReq = xmlElement_setProcParReq;
                                                        transferBlock.addXsmlMsg(transactionId, transferBlockMessage);
                                                        context.UH.transferedTransactionId.Add(transactionId);
                                                        if ((this.currentSetProcParRequestCount - currentCount) >= fileUpload_windowSize)
                                                        {
                                                            currentCount = this.currentSetProcParRequestCount;
                                                            break;
                                                        }
                                                    }
                                                }
                                                
                                                XmlElement xmlElement_parent_close = xmlDoc.CreateElement("SmlMessage");
                                                xmlElement_parent_close.InnerXml = context.UH.buildTAIL(out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent_close);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_close = xmlElement_parent_close;
                                                transferBlock.transactionId_close = openTID;

                                                // Moves straight to sending; after the send,
                                                // CtrlStateSendReceive switches to stepC and builds
                                                // the next window.
                                                context.CurrentState = new CtrlStateSendReceive(context);
                                                Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                                msgX.SourceAddr = context.UH.Address;
                                                context.PostMsg(msgX, eDestination.Intern);
                                            }
                                            catch
                                            {
                                            }
                                            break;
                                        }
                                    // Resumes an upload the device already partly holds: skips
                                    // accepted blocks, builds a data window without the init
                                    // request, and waits for the silence-timer message.
                                    case eUploadVariantCascadeSteps.stepB2:
                                        {
                                            try
                                            {
                                                countX = 0;
                                                TransferBlock transferBlock = new TransferBlock();
                                                context.UH.transferBlock = transferBlock;

                                                // attachToBlock is set by CtrlStateRetry when the
                                                // device reported a usable status and is consumed
                                                // here so the skip happens once.
                                                if (lastTransferBlock.attachToBlock)
                                                {
                                                    lastTransferBlock.attachToBlock = false;
                                                    context.UH.seekFileStream(0L, SeekOrigin.Begin);
                                                    if (lastTransferBlock.lastAccptedBlocknumber > 0)
                                                    {
                                                        int resetImageCounter = 0;
                                                        // The read happens before the comparison, so the
                                                        // request numbered lastAccptedBlocknumber is
                                                        // consumed too. With 20 accepted, requests below 20
                                                        // and request 20 are dropped, and the window starts
                                                        // with the next request, 21 if numbers run
                                                        // consecutively.
                                                        while ((context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out this.readSize, out openTID, out this.blocknumber) != null) && (this.blocknumber < lastTransferBlock.lastAccptedBlocknumber))
                                                        {
                                                            context.UH.requestCount_handled = this.blocknumber;
                                                            // Progress refresh after the 1st, 16th, 31st skipped
                                                            // request and so on, plus one more after the
                                                            // skipping ends.
                                                            if (resetImageCounter++ % 15 == 0)
                                                            {
                                                                Msg msgX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                                                msgX.SourceAddr = context.UH.Address;
                                                                context.PostMsg(msgX, eDestination.Extern);
                                                            }
                                                        }
                                                        Msg msgXX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                                        msgXX.SourceAddr = context.UH.Address;
                                                        context.PostMsg(msgXX, eDestination.Extern);
                                                    }
                                                }

                                                XmlDocument xmlDoc = new XmlDocument();
                                                xmlDoc.LoadXml("<SmlFile/>");
                                                transferBlock.xmlDoc = xmlDoc;

                                                XmlElement xmlElement_parent = xmlDoc.CreateElement("SmlMessage");
                                                xmlElement_parent.InnerXml = context.UH.buildHEAD(context.UH.serverID, context.UH.username, context.UH.password, context.UH.ABORTONERROR, context.UH.MSGID, out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_open = xmlElement_parent;
                                                transferBlock.transactionId_open = openTID;

                                                int currentCount = this.currentSetProcParRequestCount;
                                                XmlNode xmlNode_setProcParReq;
                                                int readSize_;
                                                int blocknumber_;
                                                while ((xmlNode_setProcParReq = context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out readSize_, out openTID, out blocknumber_, this.internMsgDelay)) != null)
                                                {
                                                    // Bytes accumulate into the state's readSize; the
                                                    // silence-timer handler adds the total to
                                                    // fileSize_handled when the window is sent.
                                                    this.readSize += readSize_;
                                                    this.blocknumber = blocknumber_;
                                                    if (this.blocknumber >= 0)
                                                    {
                                                        lastTransferBlock.lastHandledBlocknumber = this.blocknumber;
                                                        XmlElement xmlElement_setProcParReq = xmlDoc.CreateElement("SmlMessage");
                                                        xmlElement_setProcParReq.InnerXml = xmlNode_setProcParReq.InnerXml;
                                                        xmlDoc.DocumentElement.AppendChild(xmlElement_setProcParReq);
                                                        MsgBlock transferBlockMessage = new MsgBlock(openTID);
                                                        transferBlockMessage.msgReq = xmlElement_setProcParReq;
                                                        transferBlock.addXsmlMsg(openTID, transferBlockMessage);
                                                        context.UH.transferedTransactionId.Add(openTID);
                                                        if ((this.currentSetProcParRequestCount - currentCount) >= fileUpload_windowSize)
                                                        {
                                                            currentCount = this.currentSetProcParRequestCount;
                                                            break;
                                                        }
                                                    }
                                                }
                                                
                                                XmlElement xmlElement_parent_close = xmlDoc.CreateElement("SmlMessage");
                                                xmlElement_parent_close.InnerXml = context.UH.buildTAIL(out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent_close);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_close = xmlElement_parent_close;
                                                transferBlock.transactionId_close = openTID;


                                                // On the first window after Idle the file is
                                                // announced and the window is held until the
                                                // silence-timer message; on later ones it is also
                                                // held, with ready already true.
                                                if (!context.ready)
                                                {
                                                    Msg msgX = new Msg(eCommandID.hwMsgFileSQAvailable);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                }
                                                context.ready = true; ;
                                            }
                                            catch
                                            {
                                            }
                                            break;
                                        }
                                    // Like stepB2 but sends at once; CtrlStateRetry chooses it
                                    // while windows are already being streamed.
                                    case eUploadVariantCascadeSteps.stepB3:
                                        {
                                            try
                                            {
                                                countX = 0;
                                                Msg msgX;

                                                TransferBlock transferBlock = new TransferBlock();
                                                context.UH.transferBlock = transferBlock;

                                                if (lastTransferBlock.attachToBlock)
                                                {
                                                    lastTransferBlock.attachToBlock = false;
                                                    context.UH.seekFileStream(0L, SeekOrigin.Begin);
                                                    if (lastTransferBlock.lastAccptedBlocknumber > 0)
                                                    {
                                                        int resetImageCounter = 0;
                                                        while ((context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out this.readSize, out openTID, out this.blocknumber) != null) && (this.blocknumber < lastTransferBlock.lastAccptedBlocknumber))
                                                        {
                                                            context.UH.requestCount_handled = this.blocknumber;
                                                            if (resetImageCounter++ % 15 == 0)
                                                            {
                                                                msgX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                                                msgX.SourceAddr = context.UH.Address;
                                                                context.PostMsg(msgX, eDestination.Extern);
                                                            }
                                                        }
                                                        msgX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                                        msgX.SourceAddr = context.UH.Address;
                                                        context.PostMsg(msgX, eDestination.Extern);
                                                    }
                                                }

                                                XmlDocument xmlDoc = new XmlDocument();
                                                xmlDoc.LoadXml("<SmlFile/>");
                                                transferBlock.xmlDoc = xmlDoc;

                                                XmlElement xmlElement_parent = xmlDoc.CreateElement("SmlMessage");
                                                xmlElement_parent.InnerXml = context.UH.buildHEAD(context.UH.serverID, context.UH.username, context.UH.password, context.UH.ABORTONERROR, context.UH.MSGID, out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_open = xmlElement_parent;
                                                transferBlock.transactionId_open = openTID;

                                                int currentCount = this.currentSetProcParRequestCount;
                                                XmlNode xmlNode_setProcParReq;
                                                int readSize_;
                                                int blocknumber_;
                                                while ((xmlNode_setProcParReq = context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out readSize_, out openTID, out blocknumber_, this.internMsgDelay)) != null)
                                                {
                                                    this.readSize += readSize_;
                                                    this.blocknumber = blocknumber_;
                                                    if (this.blocknumber >= 0)
                                                    {
                                                        lastTransferBlock.lastHandledBlocknumber = this.blocknumber;
                                                        XmlElement xmlElement_setProcParReq = xmlDoc.CreateElement("SmlMessage");
                                                        xmlElement_setProcParReq.InnerXml = xmlNode_setProcParReq.InnerXml;
                                                        xmlDoc.DocumentElement.AppendChild(xmlElement_setProcParReq);
                                                        MsgBlock transferBlockMessage = new MsgBlock(openTID);
                                                        transferBlockMessage.msgReq = xmlElement_setProcParReq;
                                                        transferBlock.addXsmlMsg(openTID, transferBlockMessage);
                                                        context.UH.transferedTransactionId.Add(openTID);
                                                        if ((this.currentSetProcParRequestCount - currentCount) >= fileUpload_windowSize)
                                                        {
                                                            currentCount = this.currentSetProcParRequestCount;
                                                            break;
                                                        }
                                                    }
                                                }
                                                
                                                XmlElement xmlElement_parent_close = xmlDoc.CreateElement("SmlMessage");
                                                xmlElement_parent_close.InnerXml = context.UH.buildTAIL(out openTID);
                                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent_close);
                                                context.UH.transferedTransactionId.Add(openTID);
                                                transferBlock.xmlElement_close = xmlElement_parent_close;
                                                transferBlock.transactionId_close = openTID;

                                                context.CurrentState = new CtrlStateSendReceive(context);
                                                msgX = new Msg(eCommandID.swMsgSendReceive);
                                                msgX.SourceAddr = context.UH.Address;
                                                context.PostMsg(msgX, eDestination.Intern);
	                                        }
	                                        catch
	                                        {
	                                        }
	                                        break;
	                                    }

                                    // Builds and sends the following window. It ends the upload
                                    // when an error was recorded or the file has no more numbered
                                    // requests, and inserts a status check after enough blocks.
                                    case eUploadVariantCascadeSteps.stepC:
                                        {
                                            try
                                            {
                                                // An error from the fallback attention handling ends
                                                // the upload through stepD with the abort report.
                                                if (context.error)
                                                {
                                                    context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepD;
                                                    Msg msgX = new Msg(eCommandID.swMsgBuildIXMLFile);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Intern);
                                                }
                                                else
                                                {
                                                    // A check value of 0 or less never triggers a status
                                                    // round.
                                                    if ((CommonResources.fileUpload_checkStatus > 0) && (CommonResources.fileUpload_checkStatus <= countX))
                                                    {
                                                        countX = 0;
                                                        context.CurrentState = new CtrlStateRetry(context);
                                                        Msg msgX = new Msg(eCommandID.swMsgTransmissionErrorDetected);
                                                        msgX.SourceAddr = context.UH.Address;
                                                        context.PostMsg(msgX, eDestination.Intern);
                                                    }
                                                    else
                                                    {
                                                        TransferBlock transferBlock = new TransferBlock();
                                                        context.UH.transferBlock = transferBlock;

                                                        Boolean found = false;
                                                        XmlDocument xmlDoc = new XmlDocument();
                                                        xmlDoc.LoadXml("<SmlFile/>");
                                                        transferBlock.xmlDoc = xmlDoc;

                                                        XmlElement xmlElement_parent = xmlDoc.CreateElement("SmlMessage");
                                                        xmlElement_parent.InnerXml = context.UH.buildHEAD(context.UH.serverID, context.UH.username, context.UH.password, context.UH.ABORTONERROR, context.UH.MSGID, out openTID);
                                                        xmlDoc.DocumentElement.AppendChild(xmlElement_parent);
                                                        context.UH.transferedTransactionId.Add(openTID);
                                                        transferBlock.xmlElement_open = xmlElement_parent;
                                                        transferBlock.transactionId_open = openTID;

                                                        int currentCount = this.currentSetProcParRequestCount;
                                                        String transactionId;
                                                        XmlNode xmlNode_setProcParReq;
                                                        // Here each request's last-chunk size goes straight
                                                        // to fileSize_handled and requestCount_handled
                                                        // follows every request, including -1 for one
                                                        // without a number.
                                                        while ((xmlNode_setProcParReq = context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out this.readSize, out transactionId, out this.blocknumber, this.internMsgDelay)) != null)
                                                        {
                                                            context.UH.fileSize_handled += readSize;
                                                            context.UH.requestCount_handled = this.blocknumber;
                                                            if (this.blocknumber >= 0)
                                                            {
                                                                // found records that at least one numbered block was
                                                                // added; without one the file is exhausted.
                                                                countX++;
                                                                found = true;
                                                                lastTransferBlock.lastHandledBlocknumber = this.blocknumber;
                                                                XmlElement xmlElement_setProcParReq = xmlDoc.CreateElement("SmlMessage");
                                                                xmlElement_setProcParReq.InnerXml = xmlNode_setProcParReq.InnerXml;
                                                                xmlDoc.DocumentElement.AppendChild(xmlElement_setProcParReq);
                                                                MsgBlock transferBlockMessage = new MsgBlock(transactionId);
                                                                transferBlockMessage.msgReq = xmlElement_setProcParReq;
                                                                transferBlock.addXsmlMsg(transactionId, transferBlockMessage);
                                                                context.UH.transferedTransactionId.Add(transactionId);
                                                                if ((this.currentSetProcParRequestCount - currentCount) >= fileUpload_windowSize)
                                                                {
                                                                    currentCount = this.currentSetProcParRequestCount;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        
                                                        XmlElement xmlElement_parent_close = xmlDoc.CreateElement("SmlMessage");
                                                        xmlElement_parent_close.InnerXml = context.UH.buildTAIL(out openTID);
                                                        xmlDoc.DocumentElement.AppendChild(xmlElement_parent_close);
                                                        context.UH.transferedTransactionId.Add(openTID);
                                                        transferBlock.xmlElement_close = xmlElement_parent_close;
                                                        transferBlock.transactionId_close = openTID;

                                                        // With data the window goes to CtrlStateSendReceive,
                                                        // which sends it and builds the next one. Without
                                                        // data a document holding only open and close is
                                                        // left unsent and stepD runs instead.
                                                        if (found)
                                                        {
                                                            context.CurrentState = new CtrlStateSendReceive(context);
                                                            Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                                            msgX.SourceAddr = context.UH.Address;
                                                            context.PostMsg(msgX, eDestination.Intern);
                                                        }
                                                        else
                                                        {
                                                            context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepD;
                                                            Msg msgX = new Msg(eCommandID.swMsgBuildIXMLFile);
                                                            msgX.SourceAddr = context.UH.Address;
                                                            context.PostMsg(msgX, eDestination.Intern);
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            break;
                                        }
                                    // Reports the end of a streamed upload: completion when no
                                    // error was recorded, otherwise abort with a return to Idle.
                                    // The file is closed in both cases; on success the state is
                                    // left unchanged.
                                    case eUploadVariantCascadeSteps.stepD:
                                        {
                                            try
                                            {
                                                if (!context.error)
                                                {
                                                    Msg msgX = new Msg(eCommandID.hwMsgUploadCompletedFiveResp);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    context.UH.Dispose();
                                                }
                                                else
                                                {
                                                    context.CurrentState = new CtrlStateIdle(context);
                                                    Msg msgX = new Msg(eCommandID.hwMsgUploadAbortedFiveResp);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    context.UH.Dispose();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            break;
                                        }
                                    default:
                                        processed = false;
                                        break;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_StepByStep)
                        {
                            try
                            {
                                String openTID;

                                // The step-by-step variant builds one window per round and waits
                                // for its answers before the next, with no cascade step involved.
                                TransferBlock transferBlock = new TransferBlock();
                                TransferBlock lastTransferBlock = context.UH.transferBlock_info;
                                context.UH.transferBlock = transferBlock;

                                // The skip runs only once after a status round that reported a
                                // usable block number, using the same read-then-compare rule as
                                // the cascade skip.
                                if (lastTransferBlock.attachToBlock)
                                {
                                    lastTransferBlock.attachToBlock = false;
                                    context.UH.seekFileStream(0L, SeekOrigin.Begin);

                                    if (lastTransferBlock.lastAccptedBlocknumber > 0)
                                    {
                                        int resetImageCounter = 0;
                                        while ((context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out this.readSize, out openTID, out this.blocknumber) != null) && (this.blocknumber < lastTransferBlock.lastAccptedBlocknumber))
                                        {
                                            context.UH.requestCount_handled = this.blocknumber;
                                            if (resetImageCounter++ % 15 == 0)
                                            {
                                                Msg msgX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                                msgX.SourceAddr = context.UH.Address;
                                                context.PostMsg(msgX, eDestination.Extern);
                                            }
                                        }
                                        Msg msgXX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                        msgXX.SourceAddr = context.UH.Address;
                                        context.PostMsg(msgXX, eDestination.Extern);
                                    }
                                }

                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml("<SmlFile/>");
                                transferBlock.xmlDoc = xmlDoc;

                                XmlElement xmlElement_parent = xmlDoc.CreateElement("SmlMessage");
                                xmlElement_parent.InnerXml = context.UH.buildHEAD(context.UH.serverID, context.UH.username, context.UH.password, context.UH.ABORTONERROR, context.UH.MSGID, out openTID);
                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent);
                                context.UH.transferedTransactionId.Add(openTID);
                                transferBlock.xmlElement_open = xmlElement_parent;
                                transferBlock.transactionId_open = openTID;

                                int currentCount = this.currentSetProcParRequestCount;
                                XmlNode xmlNode_setProcParReq;
                                int readSize_;
                                int blocknumber_;
                                // Unlike the cascade loops, every request is added, including one
                                // without a block number such as the upload-init request.
                                while ((xmlNode_setProcParReq = context.UH.getSMLSetProcParReq(this.bufferLength, ref this.currentSetProcParRequestCount, out readSize_, out openTID, out blocknumber_, this.internMsgDelay)) != null)
                                {
                                    this.readSize += readSize_;
                                    this.blocknumber = blocknumber_;
                                    lastTransferBlock.lastHandledBlocknumber = this.blocknumber;
                                    XmlElement xmlElement_setProcParReq = xmlDoc.CreateElement("SmlMessage");
                                    xmlElement_setProcParReq.InnerXml = xmlNode_setProcParReq.InnerXml;
                                    xmlDoc.DocumentElement.AppendChild(xmlElement_setProcParReq);
                                    MsgBlock transferBlockMessage = new MsgBlock(openTID);
                                    transferBlockMessage.msgReq = xmlElement_setProcParReq;
                                    transferBlock.addXsmlMsg(openTID, transferBlockMessage);
                                    context.UH.transferedTransactionId.Add(openTID);
                                    if ((this.currentSetProcParRequestCount - currentCount) >= fileUpload_windowSize)
                                    {
                                        currentCount = this.currentSetProcParRequestCount;
                                        break;
                                    }
                                }
                                
                                XmlElement xmlElement_parent_close = xmlDoc.CreateElement("SmlMessage");
                                xmlElement_parent_close.InnerXml = context.UH.buildTAIL(out openTID);
                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent_close);
                                context.UH.transferedTransactionId.Add(openTID);
                                transferBlock.xmlElement_close = xmlElement_parent_close;
                                transferBlock.transactionId_close = openTID;

                                // The first window after Idle resets byte progress, announces the
                                // file and waits for the silence-timer message. Later windows are
                                // counted and sent at once.
                                if (!context.ready)
                                {
                                    context.UH.fileSize_handled = 0;
                                    Msg msgX = new Msg(eCommandID.hwMsgFileSQAvailable);
                                    msgX.SourceAddr = context.UH.Address;
                                    context.PostMsg(msgX, eDestination.Extern);
                                }
                                else
                                {
                                    context.UH.fileSize_handled += readSize;
                                    context.UH.requestCount_handled = this.blocknumber;
                                    context.CurrentState = new CtrlStateSendReceive(context);
                                    Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                    msgX.SourceAddr = context.UH.Address;
                                    context.PostMsg(msgX, eDestination.Intern);
                                }
                                context.ready = true; ;
                            }
                            catch
                            {
                            }
                        }
                        break;
                    default:
                        processed = false;
                        break;
                }

                return processed;
            }
        }

        protected class CtrlStateSendReceive : CtrlState
        {
            /// <summary>
            /// currentTIdCount counts response ids received for the window; it starts at 0 with
            /// each new state object, so it covers only the window sent while this object is
            /// current.
            /// </summary>
            private int currentTIdCount;
            /// <summary>
            /// Cascade answers may arrive in several jobs; their documents are kept until all
            /// expected ids are in and then evaluated together.
            /// </summary>
            private List<XmlDocument> respDocs;

            public CtrlStateSendReceive(CtrlStateContext context)
            {
                this.context = context;
                this.currentTIdCount = 0;
                this.respDocs = new List<XmlDocument>();
            }

            public override void OnWatchDog()
            {
            }

            /// <summary>
            /// Sends the prepared transfer document, and evaluates the device's answers to decide
            /// whether to go on, retry, finish or abort.
            /// </summary>
            public override Boolean Process(Msg msg)
            {
                Boolean processed = true;

                switch (msg.CommandID)
                {
                    case eCommandID.swMsgSendReceive:
                        {
                            if (this.context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_Cascade)
                            {
                                try
                                {
                                    byte[] outputBytes = null;
                                    ArrayList transactionIds = null;
                                    TransferBlock transferBlock = context.UH.transferBlock;
                                    XmlElement root = transferBlock.xmlDoc.DocumentElement;
                                    // Encoding turns the XML document into bytes; if it fails,
                                    // nothing is sent and the state stays put.
                                    if (context.UH.sml_encoder.XMLToSML(root, out outputBytes, out transactionIds))
                                    {
                                        DeviceJob deviceJob;
                                        if ((deviceJob = this.context.UH.deviceJob) != null)
                                        {
                                            // The document and open id are attached to the next
                                            // job waiting for a request, so the answer can be
                                            // matched to it later. The response timer restarts for
                                            // this send.
                                            deviceJob.resetSeeking_NextUnhandledIMsgJob();
                                            MsgJob msgJob;
                                            if ((msgJob = deviceJob.getNextUnhandledMsgJob()) != null)
                                            {
                                                msgJob.XSmlReqDoc = transferBlock.xmlDoc;
                                                msgJob.OpenReqId = transferBlock.transactionId_open;
                                            }

                                            deviceJob.resetResponseTimer();
                                            deviceJob.enableResponseTimer();
                                        }

                                        // The cascade step decides what follows the send: after
                                        // stepA the machine waits for the answer, while stepB–B3
                                        // and stepC go on building and sending without waiting.
                                        switch (this.context.UH.uploadVariantCascadeStep)
                                        {
                                            case eUploadVariantCascadeSteps.stepA:
                                                {
                                                    Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    msgX.dataBlock = outputBytes;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    break;
                                                }
                                            case eUploadVariantCascadeSteps.stepB:
                                            case eUploadVariantCascadeSteps.stepB2:
                                            case eUploadVariantCascadeSteps.stepB3:
                                                {
                                                    Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    msgX.dataBlock = outputBytes;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    // From here windows are streamed: the step becomes
                                                    // stepC and the next window is built at once by
                                                    // nested processing.
                                                    context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepC;
                                                    context.CurrentState = new CtrlStateBuildSMLFile(context);
                                                    msgX = new Msg(eCommandID.swMsgBuildIXMLFile);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Intern);
                                                    break;
                                                }
                                            case eUploadVariantCascadeSteps.stepC:
                                                {
                                                    Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    msgX.dataBlock = outputBytes;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    msgX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    context.CurrentState = new CtrlStateBuildSMLFile(context);
                                                    msgX = new Msg(eCommandID.swMsgBuildIXMLFile);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    // Unlike the other internal posts, this goes through
                                                    // the inherited PostMsg addressed to the handler
                                                    // itself, not through the context's synchronous
                                                    // Intern path, so the next stepC window is not built
                                                    // inside this call.
                                                    context.UH.PostMsg(msgX, context.UH.Address);
                                                    break;
                                                }
                                            // Nothing is sent for stepD.
                                            case eUploadVariantCascadeSteps.stepD:
                                                break;
                                            default:
                                                {
                                                    Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    msgX.dataBlock = outputBytes;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    break;
                                                }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (this.context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_StepByStep)
                            {
                                try
                                {
                                    byte[] outputBytes = null;
                                    ArrayList transactionIds = null;
                                    TransferBlock transferBlock = context.UH.transferBlock;
                                    XmlElement root = transferBlock.xmlDoc.DocumentElement;
                                    // The step-by-step variant only sends here; the answer
                                    // handling below decides on the next window.
                                    if (context.UH.sml_encoder.XMLToSML(root, out outputBytes, out transactionIds))
                                    {
                                        DeviceJob deviceJob;
                                        if ((deviceJob = this.context.UH.deviceJob) != null)
                                        {
                                            deviceJob.resetSeeking_NextUnhandledIMsgJob();
                                            MsgJob msgJob;
                                            if ((msgJob = deviceJob.getNextUnhandledMsgJob()) != null)
                                            {
                                                msgJob.XSmlReqDoc = transferBlock.xmlDoc;
                                                msgJob.OpenReqId = transferBlock.transactionId_open;
                                            }


                                            deviceJob.resetResponseTimer();
                                            deviceJob.enableResponseTimer();
                                        }

                                        Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                        msgX.SourceAddr = context.UH.Address;
                                        msgX.dataBlock = outputBytes;
                                        context.PostMsg(msgX, eDestination.Extern);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        break;
                        }
                    // Handles the next handled job. Cascade answers are gathered until the
                    // window's expected id count is reached and then checked together, followed by
                    // a completion check. Step-by-step answers are checked per job and lead to the
                    // next window, a retry, completion or abort.
                    case eCommandID.hwMsgAttentionResponse:
                        {
                            TransferBlock transferBlock = context.UH.transferBlock;
                            TransferBlock lastTransferBlock = context.UH.transferBlock_info;

                            DeviceJob deviceJob;
                            if ((deviceJob = context.UH.deviceJob) != null)
                            {
                                deviceJob.resetSeeking_NextHandledIMsgJob();
                                MsgJob msgJob;
                                if ((msgJob = deviceJob.getNextHandledMsgJobOnPop()) != null)
                                {
                                    if (context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_Cascade)
                                    {
                                        ArrayList transactionIds = msgJob.transactionIds;
                                        int expectedTransactionIdsCount = transferBlock.getTransactionIdsCount();
                                        // Counts are added before the null test, so a job without
                                        // an id list throws here and the message is lost in the
                                        // context's catch.
                                        this.currentTIdCount += transactionIds.Count;
                                        respDocs.Add(msgJob.XSmlResDoc);
                                        // Example: a window expecting 12 ids answered in two jobs
                                        // of 7 and 5 ids is evaluated only when the second job
                                        // arrives, using both stored documents.
                                        if ((transactionIds != null) && (this.currentTIdCount >= expectedTransactionIdsCount))
                                        {
                                            // Stays true only while every checked block carries
                                            // the accepted attention value; any other value clears
                                            // it and stops both loops.
                                            Boolean retryRequired = true;
                                            foreach (XmlDocument respDoc in this.respDocs)
                                            {
                                                if (VersionInfo.DEBUG_MODE)
                                                {
                                                    String xmlString;
                                                    xmlString = SML.PrettyPrintXML(msgJob.XSmlReqDoc, System.Text.Encoding.Unicode);
                                                    xmlString = SML.PrettyPrintXML(respDoc, System.Text.Encoding.Unicode);
                                                }
                                                // Without the id check every block takes the first
                                                // attention response in the document, so one value
                                                // decides all blocks of that document.
                                                context.UH.extractAttentionRsp(respDoc, transferBlock, false);
                                                int foundIndex = 0;
                                                foreach (MsgBlock msgBlock in transferBlock.msgBlocks.Values)
                                                {
                                                    foundIndex++;
                                                    if (msgBlock.isChecked)
                                                    {
                                                        if (msgBlock.MissingAttentionRsp &&
                                                            expectedTransactionIdsCount >= this.currentTIdCount)
                                                        {
                                                            retryRequired = false;
                                                        }
                                                        if (msgBlock.attentionRsp != Converter.HexStringToULong("0x8181C7C7FD00"))
                                                        {
                                                            retryRequired = false;
                                                        }
                                                    }
                                                    if (!retryRequired)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (!retryRequired)
                                                {
                                                    break;
                                                }
                                            }
                                            // The stored documents are dropped after evaluation so
                                            // a later window starts with an empty list.
                                            this.respDocs.Clear();
                                            // When true, only stepA goes on, to stepB, which
                                            // rebuilds the file start with the first data window.
                                            // In every other step the answer needs no action here
                                            // because streaming continues on its own.
                                            if (retryRequired)
                                            {
                                                switch (this.context.UH.uploadVariantCascadeStep)
                                                {
                                                    case eUploadVariantCascadeSteps.stepB:
                                                    case eUploadVariantCascadeSteps.stepB2:
                                                    case eUploadVariantCascadeSteps.stepB3:
                                                    case eUploadVariantCascadeSteps.stepC:
                                                    case eUploadVariantCascadeSteps.stepD:
                                                        break;
                                                    case eUploadVariantCascadeSteps.stepA:
                                                        this.context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepB;
                                                        this.context.CurrentState = new CtrlStateBuildSMLFile(context);
                                                        Msg msgXY = new Msg(eCommandID.swMsgBuildIXMLFile);
                                                        msgXY.SourceAddr = context.UH.Address;
                                                        context.PostMsg(msgXY, eDestination.Intern);
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                // Any rejected or missing attention response in a
                                                // cascade window aborts the whole upload instead of
                                                // retrying.
                                                context.CurrentState = new CtrlStateIdle(context);
                                                Msg msgX = new Msg(eCommandID.hwMsgUploadAbortedFiveResp);
                                                msgX.SourceAddr = context.UH.Address;
                                                context.PostMsg(msgX, eDestination.Extern);
                                                context.UH.Dispose();
                                            }
                                        }
                                        // The completion check runs on every reply job, including
                                        // jobs that arrive before all ids of the window are in. It
                                        // takes effect only on the close response after the last
                                        // block, of the window still current: the first window's
                                        // answer has already built and sent the data windows above.
                                        if ((context.UH.transferBlock_info.lastHandledBlocknumber >= context.UH.requestCount_max) && !context.error && transferBlock == context.UH.transferBlock)
                                        {
                                            if (msgJob.ContainsCloseRsp)
                                            {
                                                Boolean ready = true;
                                                List<ulong> attentionRsp;
                                                // Every attention value in the close response must
                                                // be the accepted one for completion; any other
                                                // value reports an abort. Both outcomes return to
                                                // Idle and close the file.
                                                if (context.UH.extractAttentionRsp(msgJob.XSmlResDoc, out attentionRsp))
                                                {
                                                    if (attentionRsp != null)
                                                    {
                                                        foreach (ulong attBytes in attentionRsp)
                                                        {
                                                            if (attBytes != Converter.HexStringToULong("0x8181C7C7FD00"))
                                                            {
                                                                ready = false;
                                                            }
                                                        }
                                                    }
                                                }
                                                if (ready)
                                                {
                                                    context.CurrentState = new CtrlStateIdle(context);
                                                    Msg msgX = new Msg(eCommandID.hwMsgUploadCompleted);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    context.UH.Dispose();
                                                }
                                                else
                                                {
                                                    context.CurrentState = new CtrlStateIdle(context);
                                                    Msg msgX = new Msg(eCommandID.hwMsgUploadAbortedFiveResp);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    context.UH.Dispose();
                                                }
                                            }
                                        }
                                    }
                                    else if (context.UH.uploadVariant == CommonResources.eUploadVariant.Variant_StepByStep)
                                    {
                                        // Step-by-step answers are checked job by job against the
                                        // ids of the window, but errors count only once all
                                        // expected ids have arrived.
                                        ArrayList transactionIds = msgJob.transactionIds;
                                        int expectedTransactionIdsCount = transferBlock.getTransactionIdsCount();
                                        this.currentTIdCount += transactionIds.Count;
                                        if ((transactionIds != null) && (transactionIds.Count > 0))
                                        {
                                            Boolean allChecked = true;
                                            if (VersionInfo.DEBUG_MODE)
                                            {
                                                String xmlString;
                                                xmlString = SML.PrettyPrintXML(msgJob.XSmlReqDoc, System.Text.Encoding.Unicode);
                                                xmlString = SML.PrettyPrintXML(msgJob.XSmlResDoc, System.Text.Encoding.Unicode);
                                            }
                                            // With the id check each block takes the attention
                                            // response carrying its own id, so blocks whose
                                            // answers have not arrived stay unchecked.
                                            context.UH.extractAttentionRsp(msgJob.XSmlResDoc, transferBlock, true);
                                            int foundIndex = 0;
                                            foreach (MsgBlock msgBlock in transferBlock.msgBlocks.Values)
                                            {
                                                foundIndex++;
                                                Boolean errorFounded = false;
                                                // Missing or wrong answers count as an error only
                                                // when currentTIdCount has reached the expected
                                                // count. Before that they only keep allChecked
                                                // false.
                                                if (msgBlock.MissingAttentionRsp &&
                                                    (this.currentTIdCount >= expectedTransactionIdsCount))
                                                {
                                                    errorFounded = true;
                                                }
                                                if ((msgBlock.attentionRsp != Converter.HexStringToULong("0x8181C7C7FD00")) &&
                                                    (this.currentTIdCount >= expectedTransactionIdsCount))
                                                {
                                                    errorFounded = true;
                                                }
                                                if (!msgBlock.isChecked)
                                                {
                                                    allChecked = false;
                                                }
                                                if (errorFounded)
                                                {
                                                    allChecked = false;
                                                    // An error on the last block of the final window
                                                    // ends the upload with an abort report. An error
                                                    // anywhere else starts a status round that resumes
                                                    // from the device's last accepted block.
                                                    if ((lastTransferBlock.lastHandledBlocknumber >= context.UH.requestCount_max) && (foundIndex == transferBlock.msgBlocks.Values.Count))
                                                    {
                                                        context.CurrentState = new CtrlStateIdle(context);
                                                        Msg msgX = new Msg(eCommandID.hwMsgUploadAbortedFiveResp);
                                                        msgX.SourceAddr = context.UH.Address;
                                                        context.PostMsg(msgX, eDestination.Extern);
                                                        context.UH.Dispose();
                                                    }
                                                    else
                                                    {
                                                        context.CurrentState = new CtrlStateRetry(context);
                                                        Msg msgX = new Msg(eCommandID.swMsgTransmissionErrorDetected);
                                                        msgX.SourceAddr = context.UH.Address;
                                                        context.PostMsg(msgX, eDestination.Intern);
                                                    }
                                                    break;
                                                }
                                            }

                                            // When every block of the window is answered correctly
                                            // the upload finishes after the final block, or the
                                            // next window is built once all expected ids have
                                            // arrived.
                                            if (allChecked)
                                            {
                                                // Progress past the point of the last error restores
                                                // the full retry budget. Example: error at block 40,
                                                // now at 50, so retry_current returns to 0.
                                                if (lastTransferBlock.lastHandledBlocknumber > lastTransferBlock.lastHandledBlocknumber_onErrorDetected)
                                                    context.UH.retry_current = 0;
                                                if (lastTransferBlock.lastHandledBlocknumber >= context.UH.requestCount_max)
                                                {
                                                    context.CurrentState = new CtrlStateIdle(context);
                                                    Msg msgX = new Msg(eCommandID.hwMsgUploadCompleted);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                }
                                                else
                                                {
                                                    Msg msgX = new Msg(eCommandID.hwMsgRefreshIMageInProgress);
                                                    msgX.SourceAddr = context.UH.Address;
                                                    context.PostMsg(msgX, eDestination.Extern);
                                                    // The response timer is stopped before building, and
                                                    // the build state sends the next window at once
                                                    // because ready is already true.
                                                    if (this.currentTIdCount >= expectedTransactionIdsCount)
                                                    {
                                                        deviceJob.resetResponseTimer();
                                                        deviceJob.disableResponseTimer();

                                                        context.CurrentState = new CtrlStateBuildSMLFile(context);
                                                        msgX = new Msg(eCommandID.swMsgBuildIXMLFile);
                                                        msgX.SourceAddr = context.UH.Address;
                                                        context.PostMsg(msgX, eDestination.Intern);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    default:
                        processed = false;
                        break;
                }
                return processed;
            }
        }

        protected class CtrlStateRetry : CtrlState
        {
            /// <summary>
            /// Sum of response ids seen in this status round.
            /// </summary>
            private int receivedMsgCount;

            public CtrlStateRetry(CtrlStateContext context)
            {
                this.context = context;
                this.receivedMsgCount = 0;
            }

            /// <summary>
            /// A status round got no answer before the watchdog fired; it starts another round
            /// while retries remain, otherwise reports an abort, returns to Idle and closes the
            /// file.
            /// </summary>
            public override void OnWatchDog()
            {
                if (context.UH.retry_current <= context.UH.retry_max)
                {
                    context.CurrentState = new CtrlStateRetry(context);
                    // The watchdog is disabled before posting: the posted message re-enables it
                    // with 60000 ms (Intern posts are processed synchronously), so a silent new
                    // round times out again.
                    context.watchdog.DisableWatchdog();
                    Msg msgX = new Msg(eCommandID.swMsgTransmissionErrorDetected);
                    msgX.SourceAddr = context.UH.Address;
                    context.PostMsg(msgX, eDestination.Intern);
                }
                else
                {
                    context.CurrentState = new CtrlStateIdle(context);
                    Msg msgX = new Msg(eCommandID.hwMsgUploadAbortedFiveResp);
                    msgX.SourceAddr = context.UH.Address;
                    context.PostMsg(msgX, eDestination.Extern);
                    context.UH.Dispose();
                    context.watchdog.DisableWatchdog();
                }
            }

            /// <summary>
            /// Sends status requests and, from the answer, decides the step and position at which
            /// the upload resumes. The watchdog runs from each send until a usable answer arrives.
            /// </summary>
            public override Boolean Process(Msg msg)
            {
                Boolean processed = true;
                switch (msg.CommandID)
                {
                    case eCommandID.hwMsgAttentionResponse:
                        {
                            // Restarts the 60 s countdown each time an answer job arrives, so a
                            // stream of unusable answers does not itself trigger a new round.
                            this.context.watchdog.EnableWatchdog(60000);
                            TransferBlock lastTransferBlock = context.UH.transferBlock_info;
                            DeviceJob deviceJob;
                            if ((deviceJob = context.UH.deviceJob) != null)
                            {
                                deviceJob.resetSeeking_NextHandledIMsgJob();
                                MsgJob msgJob;

                                // Jobs are popped one after another until one yields a usable
                                // status; the rest stay queued when the loop breaks.
                                while ((msgJob = deviceJob.getNextHandledMsgJobOnPop()) != null)
                                {
                                    ArrayList transactionIds = msgJob.transactionIds;
                                    int expectedTransactionIdsCount = lastTransferBlock.getTransactionIdsCount();
                                    this.receivedMsgCount += transactionIds.Count;

                                    if ((transactionIds != null) && (transactionIds.Count > 0))
                                    {
                                        // The response timer stops as soon as any job carrying ids
                                        // arrives, even if its status turns out unusable.
                                        deviceJob.resetResponseTimer();
                                        deviceJob.disableResponseTimer();
                                        String smlFileVersion = context.UH.smlFileVersion;
                                        int lastAcceptedBlocknumber;
                                        // A false result leaves the state unchanged and the loop
                                        // moves on to the next job; with no further job the
                                        // watchdog decides.
                                        if (context.UH.extractLastAcceptedBlocknumber(msgJob.XSmlResDoc, smlFileVersion, out lastAcceptedBlocknumber))
                                        {
                                            // The attach flag makes the next build skip the blocks
                                            // the device already holds, once.
                                            lastTransferBlock.attachToBlock = true;
                                            lastTransferBlock.lastAccptedBlocknumber = lastAcceptedBlocknumber;

                                            // In stepC the device status decides between staying
                                            // in stepC, restarting with stepB3, or starting over
                                            // with stepA. Examples: handled 40 and accepted 40
                                            // keeps stepC and resets the retries; handled 40 and
                                            // accepted 0 clears handled and picks stepB3; handled
                                            // 0 and accepted 0 picks stepA; handled 40 and
                                            // accepted 32 picks stepB3.
                                            switch (context.UH.uploadVariantCascadeStep)
                                            {
                                                case eUploadVariantCascadeSteps.stepC:
                                                    if ((context.UH.requestCount_handled > 0) && (context.UH.requestCount_handled == lastAcceptedBlocknumber))
                                                    {
                                                        context.UH.retry_current = 0;
                                                        context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepC;
                                                    }
                                                    else if ((context.UH.requestCount_handled > 0) && (lastTransferBlock.lastAccptedBlocknumber <= 0))
                                                    {
                                                        // Nothing was accepted although blocks were read, so
                                                        // the progress counter restarts and stepB3 rebuilds
                                                        // from the file start; with accepted at 0 the skip
                                                        // reads nothing.
                                                        context.UH.requestCount_handled = 0;
                                                        context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepB3;
                                                    }
                                                    else if (lastTransferBlock.lastAccptedBlocknumber <= 0)
                                                    {
                                                        context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepA;
                                                    }
                                                    else
                                                    {
                                                        context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepB3;
                                                    }
                                                    break;
                                                default:
                                                    // Outside stepC: a device that holds exactly what
                                                    // was read goes on with stepC; one that holds
                                                    // nothing starts over with stepA; otherwise stepB2
                                                    // skips the accepted blocks and waits for the
                                                    // silence-timer message. Right after the file check
                                                    // handled is 0, so the choice is stepA or stepB2.
                                                    if ((context.UH.requestCount_handled > 0) && (context.UH.requestCount_handled == lastAcceptedBlocknumber))
                                                    {
                                                        context.UH.retry_current = 0;
                                                        context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepC;
                                                    }
                                                    else if (lastTransferBlock.lastAccptedBlocknumber <= 0)
                                                    {
                                                        context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepA;
                                                    }
                                                    else
                                                    {
                                                        context.UH.uploadVariantCascadeStep = eUploadVariantCascadeSteps.stepB2;
                                                    }
                                                    break;
                                            }

                                            // The build runs nested inside this call and the
                                            // watchdog is stopped only after it returns, so the
                                            // status round ends once the next window is in
                                            // progress.
                                            context.CurrentState = new CtrlStateBuildSMLFile(context);
                                            Msg msgX = new Msg(eCommandID.swMsgBuildIXMLFile);
                                            msgX.SourceAddr = context.UH.Address;
                                            context.PostMsg(msgX, eDestination.Intern);
                                            this.context.watchdog.DisableWatchdog();

                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    // Starts a status round: records how far the upload had got, spends one retry
                    // and sends open, status request and close as one document. When the budget is
                    // exhausted or encoding fails it reports an abort, returns to Idle, closes the
                    // file and stops the watchdog.
                    case eCommandID.swMsgTransmissionErrorDetected:
                        {
                            this.context.watchdog.EnableWatchdog(60000);
                            TransferBlock lastTransferBlock = context.UH.transferBlock_info;
                            // Saved so CtrlStateSendReceive can later reset the retry count once
                            // blocks beyond this point are answered.
                            lastTransferBlock.lastHandledBlocknumber_onErrorDetected = lastTransferBlock.lastHandledBlocknumber;
                            if (context.UH.retry_current <= context.UH.retry_max)
                            {
                                context.UH.retry_current++;
                                // The long-lived block is cleared and reused for the status
                                // document; its numbers before this point were already saved
                                // above.
                                lastTransferBlock.clear();

                                String transactionId;
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml("<SmlFile/>");
                                lastTransferBlock.xmlDoc = xmlDoc;

                                XmlElement xmlElement_parent = xmlDoc.CreateElement("SmlMessage");
                                // All three ids go into the sent-id list so the fallback handling
                                // recognises the answers.
                                xmlElement_parent.InnerXml = context.UH.buildHEAD(context.UH.serverID, context.UH.username, context.UH.password, context.UH.ABORTONERROR, context.UH.MSGID, out transactionId);
                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent);
                                context.UH.transferedTransactionId.Add(transactionId);
                                lastTransferBlock.xmlElement_open = xmlElement_parent;
                                lastTransferBlock.transactionId_open = transactionId;

                                XmlElement xmlElement_statusReq = xmlDoc.CreateElement("SmlMessage");
                                xmlElement_statusReq.InnerXml = context.UH.getXsmlPattern_checkUploadStatusRequest(context.UH.serverID, context.UH.username, context.UH.password, out transactionId);
                                xmlDoc.DocumentElement.AppendChild(xmlElement_statusReq);
                                context.UH.transferedTransactionId.Add(transactionId);
                                // Only the status request is recorded as a message block; open and
                                // close are kept as the block's open and close parts.
                                MsgBlock transferBlockMessage = new MsgBlock(transactionId);
                                transferBlockMessage.msgReq = xmlElement_statusReq;
                                lastTransferBlock.addXsmlMsg(transactionId, transferBlockMessage);

                                XmlElement xmlElement_parent_close = xmlDoc.CreateElement("SmlMessage");
                                xmlElement_parent_close.InnerXml = context.UH.buildTAIL(out transactionId);
                                xmlDoc.DocumentElement.AppendChild(xmlElement_parent_close);
                                context.UH.transferedTransactionId.Add(transactionId);
                                lastTransferBlock.xmlElement_close = xmlElement_parent_close;
                                lastTransferBlock.transactionId_close = transactionId;

                                byte[] outputBytes = null;
                                ArrayList transactionIds = null;
                                XmlElement root = lastTransferBlock.xmlDoc.DocumentElement;
                                if (context.UH.sml_encoder.XMLToSML(root, out outputBytes, out transactionIds))
                                {
                                    DeviceJob deviceJob;
                                    if ((deviceJob = context.UH.deviceJob) != null)
                                    {
                                        deviceJob.resetSeeking_NextUnhandledIMsgJob();
                                        MsgJob msgJob;
                                        if ((msgJob = deviceJob.getNextUnhandledMsgJob()) != null)
                                        {
                                            msgJob.XSmlReqDoc = lastTransferBlock.xmlDoc;
                                            msgJob.OpenReqId = lastTransferBlock.transactionId_open;
                                        }

                                        // The job's response timer restarts with each status send,
                                        // alongside the watchdog enabled at the start of this
                                        // case.
                                        deviceJob.resetResponseTimer();
                                        deviceJob.enableResponseTimer();
                                    }

                                    Msg msgX = new Msg(eCommandID.swMsgSendReceive);
                                    msgX.SourceAddr = context.UH.Address;
                                    msgX.dataBlock = outputBytes;
                                    context.PostMsg(msgX, eDestination.Extern);
                                }
                                else
                                {
                                    context.CurrentState = new CtrlStateIdle(context);
                                    Msg msgX = new Msg(eCommandID.hwMsgUploadAbortedFiveResp);
                                    msgX.SourceAddr = context.UH.Address;
                                    context.PostMsg(msgX, eDestination.Extern);
                                    context.UH.Dispose();
                                    context.watchdog.DisableWatchdog();
                                }
                            }
                            else
                            {
                                context.CurrentState = new CtrlStateIdle(context);
                                Msg msgX = new Msg(eCommandID.hwMsgUploadAbortedFiveResp);
                                msgX.SourceAddr = context.UH.Address;
                                context.PostMsg(msgX, eDestination.Extern);
                                context.UH.Dispose();
                                context.watchdog.DisableWatchdog();
                            }
                            break;
                        }
                    default:
                        processed = false;
                        break;
                }
                return processed;
            }
        }

#endregion
    }
}
