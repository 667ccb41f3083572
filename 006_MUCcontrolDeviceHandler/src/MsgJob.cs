/*
 * Represents one SML message exchange held as XML. The request document is turned into bytes
 * through the SML instance that DeviceJob.addMsgJob assigns, and incoming response documents are
 * merged into XSmlResDoc by transaction id. DeviceJob reads the status, the open/close-response
 * flags, the read source and the counts cached in the last* fields to pick jobs, compute progress
 * and derive delivery modes. A per-instance id is drawn lazily from a static pool shared by all
 * MsgJob objects.
 */
using System;
using System.Xml;
using System.Net;
using System.Collections;

using SMLInteropt;
using CommonData;

namespace MUCcontrol_DeviceHandler
{
    public class MsgJob : IMsgJob
    {

        public string Id;
        public string ServerId;
        private int _Id_PartOfSMLTID = -1;
        private static int _Id_PartOfSMLTID_Pool = 0;

        public IPAddress IP;
        public uint Port;

        /// <summary>
        /// Decides how DeviceJob counts this job's responses: WellknownRspCount recounts
        /// XSmlResDoc, while UnknownRspCount uses lastXSMLRspMsgCountAll and changes the progress
        /// divisor.
        /// </summary>
        public CommonResources.eExpectedRspVariant expectedRspVariant = CommonResources.eExpectedRspVariant.WellknownRspCount;
        /// <summary>
        /// A value of 0 or below means no expected count, and DeviceJob then uses the request count
        /// instead of this value plus two.
        /// </summary>
        public int expectedRspCount = -1;

        public object PageReference;

        public XmlDocument XSmlReqDoc;
        public XmlDocument XSmlResDoc;
        public DeviceStatusId current_status;
        public DeviceStatusId previos_status;


        private eReadSource readSource;
        public bool CacheWriteWithoutResp = false;

        public ArrayList transactionIds;

        public string OpenReqId = null;

        private bool containsOpenRsp = false;
        private bool containsCloseRsp = false;

        public SML sml;
        public bool AlreadySent = false;
        public bool AlreadyParsed = false;

        /// <summary>
        /// lastXSMLRspMsgCountAll is used by DeviceJob for unknown-count jobs; the other two are
        /// refreshed by the count methods below and read by DeviceJob.getProgressValue.
        /// </summary>
        public int lastXSMLRspMsgCountAll;
        public int lastXSMLReqMsgCount;
        public int lastXSMLRspMsgCount;

        public TID_List tID_List;
        
        public int Id_PartOfSMLTID
        {
            get
            {

                // Same lazy scheme as DeviceJob.Id_PartOfSMLTID, but with this class's own static
                // pool: ids run 0 to 65534, are retried while their converted string contains ';',
                // and are cached once assigned; assignments are ignored.
                if (_Id_PartOfSMLTID < 0)
                {
                    string ByteOrValue_Hex_UpCase = null;
                    string str_tmp = null;

                    do
                    {

                        _Id_PartOfSMLTID = _Id_PartOfSMLTID_Pool++;
                        if (_Id_PartOfSMLTID_Pool >= 65535)
                        {
                            _Id_PartOfSMLTID_Pool = 0;
                        }


                        ByteOrValue_Hex_UpCase = Converter.SLongToHexString(_Id_PartOfSMLTID);
                        byte[] byteArray = Converter.HexStringToByteArray(ByteOrValue_Hex_UpCase);
                        str_tmp = Converter.ByteArrayToString(byteArray);

                    } while (str_tmp.IndexOf(';') > -1);

                }

                return _Id_PartOfSMLTID;
            }
            set
            {
            }

        }

        public bool ContainsOpenRsp
        {
            get
            {
                return containsOpenRsp;
            }
            set
            {
                // Latching flag: once true it stays true and later assignments of false are
                // ignored. ContainsCloseRsp works the same way, and DeviceJob.getProgressValue
                // counts it to detect completion.
                if (!containsOpenRsp)
                {
                    containsOpenRsp = value;
                }
            }
        }

        public void setAlreadyParsed(bool alreadyParsed)
        {
            AlreadyParsed = alreadyParsed;
        }
        public bool getAlreadyParsed()
        {return AlreadyParsed;}


        public bool ContainsCloseRsp
        {
            get
            {
                return containsCloseRsp;
            }
            set
            {
                if (!containsCloseRsp)
                {
                    containsCloseRsp = value;
                }
            }
        }
        

        public eReadSource ReadSource
        {

            get
            {
                return readSource;
            }

            set
            {

                // UNKNOWN is replaced by CommonResources.CurrentReadSource at assignment time, so
                // later changes to that global do not affect this job.
                if (value == eReadSource.UNKNOWN)
                {
                    readSource = CommonResources.CurrentReadSource;
                }
                else
                {
                    readSource = value;
                }

            }

        }

        public MsgJob(string Id, object PageReference, TID_List tID_List)
        {

            this.Id = Id;

            IP = null;
            Port = 0;

            this.PageReference = PageReference;
            sml = null;

            this.ReadSource = CommonResources.CurrentReadSource;
            this.OpenReqId = null;

            current_status = DeviceStatusId.Idle;
            previos_status = current_status;

            // Both documents start empty with no root element, which lets setXSmlResDoc accept the
            // first response as it is.
            XSmlReqDoc = new XmlDocument();
            XSmlResDoc = new XmlDocument();

            transactionIds = new ArrayList();

            // Stores the result of tID_List.Copy() rather than the caller's reference; null stays
            // null.
            if (tID_List != null)
            {
                this.tID_List = tID_List.Copy();
            }
            else
            {
                this.tID_List = null;
            }

        }

        public String getId()
        {
            return Id;
        }

        public void setStatus(DeviceStatusId next_status)
        {
            previos_status = current_status;
            current_status = next_status;
        }

        public XmlDocument getXSmlReqDoc()
        {
           return XSmlReqDoc;
        }
        public XmlDocument getXSmlResDoc()
        {
            return XSmlResDoc;
        }
  
        public void setXSmlResDoc(XmlDocument doc)
        {

            // The first response document with a root element is taken over by reference. Every
            // later one is merged into it by transaction id through appendXSMLFile, whose result
            // is not checked here.
            if (XSmlResDoc == null || XSmlResDoc.DocumentElement == null)
            {
                XSmlResDoc = doc;
            }
            else
            {
                appendXSMLFile(XSmlResDoc, doc);
            }
        }

        private string getXSmlPatternTreepath(string smlBodyId)
        {

            string retVal = "<" + smlBodyId + " Type=\"record\">"
                           + "<parTreePath Type=\"record\" ItemIsTarget=\"true\"/>"
                           + "</" + smlBodyId + ">";

            return retVal;
        }

        /// <summary>
        /// Search patterns passed to SML.getXmlSmlNode. This one carries a specific transaction id
        /// in its Value attribute; the overload without an argument leaves Value out and is used to
        /// read the transaction id of a new node.
        /// </summary>
        private string getXSmlPatternTransactionId(string transactionId)
        {

            string retVal = "<SmlMsgHeader Type=\"record\">"
                           + "<transactionId Type=\"data\" Value=\"" + transactionId + "\" ItemIsTarget=\"true\" />"
                           + "</SmlMsgHeader>";

            return retVal;
        }

        private string getXsmlPatternTransactionId()
        {

            string retVal = "<SmlMsgHeader Type=\"record\">"
                           + "<transactionId Type=\"data\" ItemIsTarget=\"true\" />"
                           + "</SmlMsgHeader>";

            return retVal;
        }

        private string getXsmlPatternServerId(string smlBodyId)
        {

            string retVal = "<" + smlBodyId + " Type=\"record\">"
                           + "<serverId Type=\"data\" ItemIsTarget=\"true\"/>"
                           + "</" + smlBodyId + ">";

            return retVal;
        }

        /// <summary>
        /// Returns the serverId of the first SmlGetProcParReq found among the request root's
        /// children, or null when none is found.
        /// </summary>
        public string GetServerId()
        {

            string serverId = null;

            XmlElement rootNode = XSmlReqDoc.DocumentElement;
            foreach (XmlNode nd in rootNode.ChildNodes)
            {

                XmlNode foundNode = SML.getXmlSmlNode(nd, getXsmlPatternServerId("SmlGetProcParReq"), true);

                if (foundNode != null)
                {

                    string Tagname = null;
                    string Attribute = null;
                    string Value = null;

                    if (SML.getXmlAttributes(foundNode, out Tagname, out Attribute, out Value))
                    {
                        serverId = Value;
                        break;
                    }
                }
            }

            return serverId;
        }

        /// <summary>
        /// Merges one node by message id: every old child with the same id gets the new node's
        /// inner XML, and if none matches, a deep copy is imported and appended.
        /// </summary>
        private void appendXSMLFile_helper(XmlDocument xmlDoc_old, uint msgId_new, XmlNode xmlChild_new)
        {

            bool hasFoundEqualId = false;

            XmlElement rootNode = xmlDoc_old.DocumentElement;
            foreach (XmlNode nd in rootNode.ChildNodes)
            {

                bool idsAreEqual = false;
                XmlNode smlBody = null;
                uint msgId = 0;

                if (SML.getXSMLMsgBody(nd, out msgId, out smlBody))
                {
                    if (msgId == msgId_new)
                    {
                        idsAreEqual = true;
                    }
                }

                if (idsAreEqual)
                {

                    hasFoundEqualId = true;
                    nd.InnerXml = xmlChild_new.InnerXml;
                }
            }

            if (!hasFoundEqualId)
            {

                // xmlChild_new will be imported
                XmlNode xmlChild_old = xmlDoc_old.ImportNode(xmlChild_new, /*deep*/true);

                // The node is imported first because XmlNode.AppendChild rejects a node owned by a
                // different XmlDocument.
                xmlDoc_old.DocumentElement.AppendChild(xmlChild_old);

            }

        }

        /// <summary>
        /// Example: old children with transaction ids A and B and new children with B and C end up
        /// as A, B, C, with B's content replaced in place and C appended. New children without a
        /// readable transaction id are dropped. Returns false if any exception occurs, keeping the
        /// changes already made.
        /// </summary>
        public bool appendXSMLFile(XmlDocument xmlDoc_old, XmlDocument xmlDoc_new)
        {

            bool resultVal = true;

            try
            {

                XmlElement rootNode_new = xmlDoc_new.DocumentElement;
                XmlElement rootNode_old = xmlDoc_old.DocumentElement;

                if (rootNode_new != null)
                {

                    foreach (XmlNode nd_new in rootNode_new.ChildNodes)
                    {

                        bool hasFoundEqualId = false;
                        bool hasFoundTid = false;

                        string Tagname1 = null;
                        string Attribute1 = null;
                        string Value1 = null;

                        XmlNode foundNode_new = SML.getXmlSmlNode(nd_new, getXsmlPatternTransactionId(), true);

                        if (foundNode_new != null)
                        {

                            if (SML.getXmlAttributes(foundNode_new, out Tagname1, out Attribute1, out Value1))
                            {

                                hasFoundTid = true;

                                foreach (XmlNode nd_old in rootNode_old.ChildNodes)
                                {

                                    string Tagname2 = null;
                                    string Attribute2 = null;
                                    string Value2 = null;
                                    // The old child is searched with a pattern holding the new id,
                                    // and tag, attribute and value are compared again before its
                                    // inner XML is overwritten; the old element itself is kept.
                                    XmlNode foundNode_old = SML.getXmlSmlNode(nd_old, getXSmlPatternTransactionId(Value1), true);

                                    if (foundNode_old != null)
                                    {
                                        if (SML.getXmlAttributes(foundNode_old, out Tagname2, out Attribute2, out Value2))
                                        {
                                            if (Tagname1 == Tagname2 && Attribute1 == Attribute2 && Value1 == Value2)
                                            {
                                                hasFoundEqualId = true;
                                                nd_old.InnerXml = nd_new.InnerXml;
                                                break;
                                            }
                                        }
                                    }

                                }

                            }

                        }

                        if (!hasFoundEqualId)
                        {

                            // nd_new will be imported

                            if (hasFoundTid)
                            {
                                // ImportNode makes a deep copy owned by the old document, leaving
                                // the new document unchanged.
                                XmlNode xmlChild_old = xmlDoc_old.ImportNode(nd_new, /*deep*/true);
                                xmlDoc_old.DocumentElement.AppendChild(xmlChild_old);
                            }

                        }
                    }
                }
            }
            catch
            {
                resultVal = false;
            }

            return resultVal;
        }
        
        
        public Byte[] getSMLReqData(out ArrayList byteStreams)
        {
            return getSMLReqData(null /*transactionId_open*/, null /*transactionId_close*/, out byteStreams);
        }

        /// <summary>
        /// The explicit open and close transaction ids are used only when both are given; otherwise
        /// the plain conversion runs. While sml is unset it returns null and sets byteStreams to
        /// null.
        /// </summary>
        public Byte[] getSMLReqData(Byte[] transactionId_open, Byte[] transactionId_close, out ArrayList byteStreams)
        {

            Byte[] byteArr = null;
            byteStreams = null;

            if (sml != null)
            {

                XmlElement rootNode = XSmlReqDoc.DocumentElement;

                if (transactionId_open != null && transactionId_close != null)
                {
                    sml.XMLToSML(rootNode, out byteArr, out byteStreams, transactionId_open, transactionId_close);
                }
                else
                {
                    sml.XMLToSML(rootNode, out byteArr, out byteStreams);
                }
            }

            return byteArr;
        }

        public Byte[] getSMLRespData(out ArrayList byteStreams)
        {

            Byte[] byteArr = null;
            byteStreams = null;
            if (sml != null)
            {
                XmlElement rootNode = XSmlResDoc.DocumentElement;
                sml.XMLToSML(rootNode, out byteArr, out byteStreams);
            }

            return byteArr;
        }

        /// <summary>
        /// Caches the count so DeviceJob.getProgressValue can read it without reparsing.
        /// </summary>
        public int getXSMLReqMsgCount()
        {
            lastXSMLReqMsgCount = SML.getXSMLMsgCount(XSmlReqDoc);
            return lastXSMLReqMsgCount;
        }

        public int getXSMLRspMsgCount()
        {
            lastXSMLRspMsgCount = SML.getXSMLMsgCount(XSmlResDoc);
            return lastXSMLRspMsgCount;
        }

        public XmlNode getXSmlNode(XmlNode xsmlElement, XmlNode searchPattern)
        {
          return SML.getXmlSmlNode(xsmlElement, searchPattern);
        }
        


    }

}
