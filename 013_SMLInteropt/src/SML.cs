/*
 * Converts SML byte streams to and from an XML form, and builds encoded SML request frames.
 * Outgoing requests are put together as a header Record and a body Record and handed to the shared
 * SMLTenc encoder. The output is wrapped under IfRec/RawData in a raw-data Msg, encoded again and
 * read back with getRawData. Incoming bytes are wrapped the same way, decoded by an SMLTdec, split
 * into per-message records by an SMLP and turned into SmlFile/SmlMessage XML by RecordToXML, where
 * getXmlSmlNode finds values by matching pattern fragments. Partial frames wait in smltFiles
 * between calls, so the decoder, parser and frame list are per-instance state kept across calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using sml;
using cios;
using System.IO;
using System.Threading;
using System.Xml;
using System.Net;

using CommonData;
using System.Collections;
using System.Security.Cryptography;

namespace SMLInteropt
{
    public class SML
    {
        /// <summary>
        /// String tags returned by getSMLType and getSMLTypeHelper to classify a parameter value.
        /// appendProcParValue and checkXsml switch on these exact strings to decide how a value
        /// string is encoded into a procParVal or shown as PlainText, so a new tag has to be added
        /// both here and to those switch statements.
        /// </summary>
        public const string SMLTyp_Unknown                                      = "Unknown"; 
        public const string SMLTyp_CastError                                    = "CastError";
        public const string SMLTyp_NotNecessary                                 = "NotNecessary";
        public const string SMLTyp_Bool                                         = "Bool"; 
        public const string SMLTyp_UInt                                         = "UInt"; 
        public const string SMLTyp_SInt                                         = "SInt"; 
        public const string SMLTyp_UInt64                                       = "UInt64"; 
        public const string SMLTyp_SInt64                                       = "SInt64";
        public const string SMLTyp_OCTSTR                                       = "OCTSTR"; 
        public const string SMLTyp_PROPARVALUE_CHOICE                           = "PROPARVALUE_CHOICE";
        public const string SMLTyp_PROPARVALUE_CHOICE_SML_VALUE                 = "PROPARVALUE_CHOICE_SML_VALUE";
        public const string SMLTyp_PROPARVALUE_CHOICE_SML_PERIODENTRY           = "PROPARVALUE_CHOICE_SML_PERIODENTRY";
        public const string SMLTyp_PROPARVALUE_CHOICE_SML_TUPELENTRY            = "PROPARVALUE_CHOICE_SML_TUPELENTRY";
        public const string SMLTyp_PROPARVALUE_CHOICE_SML_TIME                  = "PROPARVALUE_CHOICE_SML_TIME";
        public const string SMLTyp_TIME_CHOICE                                  = "TIME_CHOICE";
        public const string SMLTyp_TIME_CHOICE_SEC_INDEX                        = "TIME_CHOICE_SEC_INDEX";
        public const string SMLTyp_TIME_CHOICE_TIMESTAMP                        = "TIME_CHOICE_TIMESTAMP";
        public const string SMLMUCSERVERID_STARTID                              = "050";

        /// <summary>
        /// Read only in SmlFileParser, together with CommonData.VersionInfo.DEBUG_MODE, to decide
        /// whether the parsed document is passed to CommonResources.AppendSnifferRespMsgs and
        /// possibly appended to a debug file. The helper instance created in
        /// SmlFileParser_SaveSMLTOpenResp keeps the default value true.
        /// </summary>
        public bool AllowDebugIfNecessary = true;

        /// <summary>
        /// Frames collected by ByteStreamToSmltFiles across calls of parseSmlFile_CollectCfg. An
        /// entry with complete false is a frame still waiting for bytes from a later call. Complete
        /// entries are removed from the list once they have been decoded, and
        /// SmlFileParser_SaveSMLTOpenResp trims the pending ones in place.
        /// </summary>
        private List<ByteStreamOfSmltFile> smltFiles = new List<ByteStreamOfSmltFile>();
        /// <summary>
        /// Shared encoder used by every request builder and by XMLToSML. When an exception escapes
        /// the XMLToSML message loop, the encoder is disposed and this field is replaced with a new
        /// SMLTenc, so later calls start with a fresh encoder.
        /// </summary>
        private sml.SMLTenc smltenc;
        /// <summary>
        /// Decoder and parser pair used only by SmlFileParser. Both live as long as the instance
        /// and are reused for every call, and Reset leaves them untouched.
        /// </summary>
        private sml.SMLTdec smltdec_tp = new SMLTdec(0);
        private sml.SMLP smlp_tp = new SMLP();
        /// <summary>
        /// Decoder and parser pair built with argument 1 and used only by SmlMsgParser. Reset
        /// disposes and rebuilds exactly this pair.
        /// </summary>
        private sml.SMLTdec smltdec_raw = new SMLTdec(1);
        private sml.SMLP smlp_raw = new SMLP();

        /// <summary>
        /// printSMLMessage(byte[]) reads only the length of this builder, to decide whether the
        /// first hex byte of its output also gets a leading dot.
        /// </summary>
        private System.Text.StringBuilder sbReceivedSMLFrame = new StringBuilder();

        /// <summary>
        /// Only the encoder is created here. The decoder and parser fields are already set by their
        /// initializers when this body runs.
        /// </summary>
        public SML()
        {
            this.smltenc = new SMLTenc();
        }

        /// <summary>
        /// Pulls the encoded bytes back out of a raw-data Msg. The Msg record must hold a record
        /// parameter IfRec that in turn holds a data parameter RawData, the layout every builder
        /// here creates before calling Encode. Any exception on that path yields null instead of
        /// throwing, so every caller of a builder can receive null.
        /// </summary>
        public static byte[] getRawData(Msg msg)
        {
            byte[] rawData;
            try
            {
                RecordPar rPar = msg.record.GetFirstParByPath("IfRec");
                Record rec = new Record();
                rPar.GetRecord(rec);

                rPar = rec.GetFirstParByPath("RawData");
                rawData = rPar.GetData();

                // GetData has already run by this point, so the returned array is taken before the
                // parameter and the record are disposed.
                Dispose(rPar);
                Dispose(rec);
            }
            catch
            {
                rawData = null;
            }
            return rawData;
        }

        /// <summary>
        /// Counts the direct children of the document element whose name is SmlMessage. Deeper
        /// SmlMessage elements are not counted, and a null document or a document without a root
        /// gives 0.
        /// </summary>
        public static int getXSMLMsgCount(XmlDocument doc)
        {
            int cnt = 0;
            if (doc != null)
            {
                XmlElement root = doc.DocumentElement;

                if (root != null)
                {
                    // The method pauses for 10 ms before walking the children. The count does not
                    // depend on the pause.
                    System.Threading.Thread.Sleep(10);
                    foreach (XmlNode xmlNode in root.ChildNodes)
                    {
                        if (xmlNode.Name == "SmlMessage" && xmlNode.ChildNodes != null)
                        {
                            cnt++;
                        }
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Writes rawData as text to filePath and reports success. Returns false for a null path or
        /// for any I/O exception raised while opening or writing, so the caller cannot tell a
        /// missing directory from a locked file.
        /// </summary>
        public bool writeToFile(string filePath, string rawData, FileMode fileMode)
        {
            if ( filePath == null)
            {
                return false;
            }
            try
            {
                // FileMode.Create opens and closes a FileStream only to create the file or
                // truncate it to zero length. The text is always written by the appending
                // StreamWriter below, so with any other mode it is added after what the file
                // already holds.
                if (fileMode == FileMode.Create)
                {
                    FileStream fs = new FileStream(filePath, fileMode);
                    fs.Close();
                }

                // StreamWriter with append set to true creates the file if needed and writes UTF-8
                // text without a byte-order mark.
                StreamWriter sw = new StreamWriter(filePath, true);
                sw.Write(rawData);
                sw.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

     
        /// <summary>
        /// Reads a fixed local file in 500-byte blocks and passes each block to SmlMsgParser, which
        /// strips the frame sequences and decodes the rest with the raw decoder pair, whose state
        /// carries from block to block.
        /// </summary>
        public void readSMLFile()
        {
            
            StreamReader sr = new StreamReader(@"C:\Entwicklung\MUC_Firmware\04-00104-002MUC-DC-1300RC6_NoFW_A.sml");
            Stream st = sr.BaseStream;
            XmlDocument xmlDoc = null;

            byte[] rawData = new byte[500];
            int cnt = st.Read(rawData, 0, rawData.Length);
            SmlMsgParser(rawData, rawData.Length, out xmlDoc);


            // Reading continues only while a read returns a full 500 bytes. The first shorter read
            // still has its block parsed inside the loop, and then the loop condition ends it.
            while (cnt == rawData.Length)
            {
                cnt = st.Read(rawData, 0, rawData.Length);
                SmlMsgParser(rawData, rawData.Length, out xmlDoc);
                Thread.Sleep(1);
            }

            // xmlDoc is overwritten by every SmlMsgParser call, so only the document produced for
            // the last block is printed, and nothing is printed when that block yielded no
            // message.
            if (xmlDoc != null)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlDoc, Encoding.Unicode);
                Console.WriteLine(sPrettyXML);
            }
        }



        /// <summary>
        /// Console entry point. It runs Test on a new instance and then waits for a line of input
        /// before the process exits.
        /// </summary>
        static void Main(string[] args)
        {
            SML app = new SML();
            app.Test();
            System.Console.ReadLine();
            
        }

        /// <summary>
        /// Runs only the XSML pattern search. The other check methods in this class are not reached
        /// from here.
        /// </summary>
        public void Test()
        {
            TestXsmlSearchParser();
        }

        /// <summary>
        /// Round-trips a date-and-time string and a second, shorter string through
        /// Converter.DateTimeUintUTC and Converter.UintUTCToTimeString. The long result is narrowed
        /// to uint by way of its decimal string form before it is converted back.
        /// </summary>
        void TimeTest()
        {
            String sTime = "31.05.2010 13:58:45";
            long uiTime = Converter.DateTimeUintUTC(sTime);
            String sTime2 = Converter.UintUTCToTimeString((uint)(System.Convert.ToUInt32(uiTime.ToString())));


            sTime = "45Min";
            uiTime = Converter.DateTimeUintUTC(sTime);
            sTime2 = Converter.UintUTCToTimeString((uint)(System.Convert.ToUInt32(uiTime.ToString())));

            this.TimeTest();
        }

        /// <summary>
        /// Builds a small document under an SmlFile root, with one element nested inside another
        /// and carrying an attribute and a text node, and saves it. Any exception, such as missing
        /// write permission, is swallowed.
        /// </summary>
        void WriteXML()
        {
            try
            {
                // The file name varies only by the day of the month, so a run on the same day of a
                // later month overwrites the earlier file.
                String xmlPath = "c:\\XML" + DateTime.Now.Day + ".xml";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-16\"?><SmlFile/>");
                XmlNode xmlRootNode = xmlDoc.DocumentElement; ;

                // Create Nodes, Elements, Attributes, and Values 
                XmlElement xmlElement = xmlDoc.CreateElement("childNode");
                XmlElement xmlElement2 = xmlDoc.CreateElement("SecondChildNode");
                XmlText xmlText = xmlDoc.CreateTextNode("hello");
                // Assigning Value changes the same text node object, so the text that is saved is
                // the last value assigned, after the node has been appended.
                xmlText.Value = "hello, world";

                xmlRootNode.AppendChild(xmlElement);
                // Create sub elements
                xmlElement.AppendChild(xmlElement2);
                // Add an attribute
                xmlElement2.SetAttribute("Name", "Value");
                // Add value to attribute
                xmlElement2.AppendChild(xmlText);
                // replace value 
                xmlText.Value = "replacing hello world";
                // Save writes the document in the UTF-16 encoding named in its declaration.
                xmlDoc.Save(xmlPath);

            }
            catch
            {
            }
        }
        /// <summary>
        /// Loads a data document and a search pattern document and runs two getXmlSmlNode overloads
        /// on them. The matched subtrees are pretty-printed into locals only.
        /// </summary>
        public void TestXsmlSearchParser()
        {
            //Xml Pattern
            XmlDocument xsmldocXMl = new XmlDocument();

            // Relative paths are resolved against the working directory of the process, five
            // levels up.
            xsmldocXMl.Load(@"..\..\..\..\..\XML2SML_Test3.xml");

            XmlElement xmlTargetNodeXML = xsmldocXMl.DocumentElement;
            if (xsmldocXMl != null)
            {
                XmlDocument xsmldocPattern = new XmlDocument();

                //Search Pattern
                xsmldocPattern.Load(@"..\..\..\..\..\XSML_Search_Pattern.xml");
                XmlElement xmlSearchPattern = xsmldocPattern.DocumentElement;
                XmlElement xmlToSearch = xsmldocXMl.DocumentElement;
                // Node overload: an exact match starting at the root element, with no fallback
                // into subtrees. String overload with true: the pattern text is parsed again and,
                // when the root does not match, every subtree is tried depth-first.
                XmlNode xmlSmlNode = SML.getXmlSmlNode(xmlToSearch, xmlSearchPattern);
                XmlNode xmlSmlNode2 = SML.getXmlSmlNode(xmlToSearch, xmlSearchPattern.OuterXml, true);

                if (xmlSmlNode != null)
                {
                    String sPrettyXML = SML.PrettyPrintXML(xmlSmlNode.OuterXml, Encoding.Unicode);
                }

                if (xmlSmlNode2 != null)
                {
                    String sPrettyXML = SML.PrettyPrintXML(xmlSmlNode2.OuterXml, Encoding.Unicode);
                }
            }
        }
 
        /// <summary>
        /// Encodes an XML file with XMLToSML and parses the result back with SmlFileParser. It then
        /// replays the same bytes as five fixed-size slices and finally one byte at a time,
        /// printing whatever the parser produces for each piece.
        /// </summary>
        public void TestXml2Sml()
        { 
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(@"..\..\..\..\..\XML2SML_Test3.xml");

            XmlElement xmlRootNode = xmldoc.DocumentElement;

            byte[] smlData;
            SML sml = new SML();

            ArrayList sMLOpenRequestsOfXMLDoc;
            // XMLToSML returns the concatenated frames in smlData and each frame separately in the
            // ArrayList, and reports whether at least one message body was converted.
            sml.XMLToSML(xmlRootNode, out smlData, out sMLOpenRequestsOfXMLDoc); 
            XmlDocument xmlDoc = null;

            List<XmlDocument> xmlDocs = null;
            this.SmlFileParser(smlData, smlData.Length, out xmlDocs);

            if (xmlDocs != null)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlDocs[0], Encoding.Unicode);
                Console.WriteLine(sPrettyXML);
            }

            // Copy of smlData followed by ten zero bytes.
            byte[] byteStream2 = new byte[smlData.Length + 10];
            int cx = 0;
            for (cx = 0; cx < byteStream2.Length; cx++)
            {
                if (cx < smlData.Length)
                {
                    byteStream2[cx] = smlData[cx];
                }
                else
                {
                    byteStream2[cx] = 0x00;
                }
            }

            // The slices are consecutive: each BlockCopy starts where the previous slice ended, at
            // offsets 0, 3, 91, 188 and 292. Each target buffer is at least as long as its count,
            // for example 10 bytes for a count of 3 and 115 bytes for a count of 104.
            int countOpenReq = 3;
            byte[] byteStream_OpenReq = new byte[10];
            int countOpenRes = 88;
            byte[] byteStream_OpenRes = new byte[100];
            int countSmlAttRes = 97;
            byte[] byteStream_SmlAttRes = new byte[105];
            int countGetProcParRes = 104;
            byte[] byteStream_GetProcParRes = new byte[115];
            int countCloseReq = 4;
            byte[] byteStream_CloseReq = new byte[52];

            

            System.Buffer.BlockCopy(byteStream2, 0, byteStream_OpenReq, 0, countOpenReq);
            System.Buffer.BlockCopy(byteStream2, 0 + countOpenReq, byteStream_OpenRes, 0, countOpenRes);
            System.Buffer.BlockCopy(byteStream2, 0 + countOpenReq + countOpenRes, byteStream_SmlAttRes, 0, countSmlAttRes);
            System.Buffer.BlockCopy(byteStream2, 0 + countOpenReq + countOpenRes + countSmlAttRes, byteStream_GetProcParRes, 0, countGetProcParRes);
            System.Buffer.BlockCopy(byteStream2, 0 + countOpenReq + countOpenRes + countSmlAttRes + countGetProcParRes, byteStream_CloseReq, 0, countCloseReq);
         
            // count is passed separately from the buffer, so SmlFileParser copies only the first
            // count bytes of a buffer that is longer than count.
            this.SmlFileParser(byteStream_OpenReq, countOpenReq, out xmlDocs);

            if (xmlDocs != null)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlDocs[0], Encoding.Unicode);
                Console.WriteLine(sPrettyXML);
            }

            this.SmlFileParser(byteStream_OpenRes, countOpenRes, out xmlDocs);

            if (xmlDocs != null)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlDocs[0], Encoding.Unicode);
                Console.WriteLine(sPrettyXML);
            }

            this.SmlFileParser(byteStream_SmlAttRes, countSmlAttRes, out xmlDocs);

            if (xmlDocs != null)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlDocs[0], Encoding.Unicode);
                Console.WriteLine(sPrettyXML);
            }

            this.SmlFileParser(byteStream_GetProcParRes, countGetProcParRes, out xmlDocs);

            if (xmlDocs != null)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlDocs[0], Encoding.Unicode);
                Console.WriteLine(sPrettyXML);
            }

            this.SmlFileParser(byteStream_CloseReq, countCloseReq, out xmlDocs);

            if (xmlDocs != null)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlDocs[0], Encoding.Unicode);
                Console.WriteLine(sPrettyXML);
            }

            byte[] byteStream;
            // Each pass sets only byteStream[0] and passes count 1, so SmlFileParser copies that
            // single byte into a new one-byte array before decoding it.
            for (int i = 0; i < smlData.Length; i++)
            {
                byteStream = new byte[5];
                byteStream[0] = smlData[i];
                this.SmlFileParser(byteStream, 1, out xmlDocs);

                if (xmlDocs != null)
                {
                    String sPrettyXML = SML.PrettyPrintXML(xmlDocs[0], Encoding.Unicode);
                    Console.WriteLine(sPrettyXML);
                }
                
            }

            
                // xmlDocs holds what the last one-byte call left. The SetProcParReq pattern below
                // marks its inner value element with ItemIsTarget="true", so a successful search
                // returns that value element.
                if (xmlDocs != null)
                {
                    String xmlPath = "c:\\XML" + DateTime.Now.Day + ".xml";
                    xmlDocs[0].Save(xmlPath);

                    xmldoc.LoadXml(@"<SmlSetProcParReq Type=""record""><serverId Type=""data"" Value=""0x05002569624C"" /><password Type=""data"" ItemIsTarget=""false""/><username Type=""data"" Value=""0x6F70657261746F72"" /><parTreePath Type=""record"" ItemIsTarget=""false""><path_Entry Type=""uint64"" Value=""0x81818160FFFF"" ItemIsTarget=""false""/><path_Entry Type=""uint64"" Value=""0x8181816005FF"" ItemIsTarget=""false""/><path_Entry Type=""uint64"" Value=""0x818181600501"" ItemIsTarget=""false""/></parTreePath><parTree Type=""record"" ItemIsTarget=""false""><parName Type=""uint64"" Value=""0x818181600501"" ItemIsTarget=""false""/><child_List Type=""record"" ItemIsTarget=""false""><parTree Type=""record"" ItemIsTarget=""false""><parName Type=""uint64"" Value=""0x818181640101"" ItemIsTarget=""false""/><procParVal Type=""record"" ItemIsTarget=""false""><type Type=""uint"" Value=""1"" ItemIsTarget=""false""/><value Type=""data"" Value=""0x0500604CC72600"" ItemIsTarget=""false""/></procParVal></parTree><parTree Type=""record"" ItemIsTarget=""false""><parName Type=""uint64"" Value=""0x810000090B01"" ItemIsTarget=""false""/><procParVal Type=""record"" ItemIsTarget=""false""><type Type=""uint"" Value=""1"" ItemIsTarget=""false""/><value Type=""uint"" Value=""8"" ItemIsTarget=""true""/></procParVal></parTree></child_List></parTree></SmlSetProcParReq>");
                    XmlElement xmlElement = xmldoc.DocumentElement;
                    XmlElement xmlTargetElementXML = xmlDocs[0].DocumentElement;

                    XmlNode xmlSmlElement = getXmlSmlNode(xmlTargetElementXML, xmlElement);
                }
            
        }

        /// <summary>
        /// Builds Open, SetProcPar and Close requests twice, once by hand through SMLTenc and once
        /// through the getSml* builders, and compares each pair byte by byte. It then concatenates
        /// the hand-built frames, writes them as dotted hex and parses them back with
        /// SmlFileParser.
        /// </summary>
        public void TestSml()
        {
            Encoding myEncoding = Encoding.Default;

            ArrayList listMsg1 = new ArrayList();
            ArrayList listMsg2 = new ArrayList();

            SMLTenc smlEnc = new SMLTenc();

            // SmlData receives the encoder output. targetSmlMsg holds the header fields and
            // targetMsg holds the body fields, the same split that every builder in this class
            // uses.
            Record SmlData = new Record();
            Record targetSmlMsg = new Record();


            targetSmlMsg.AppendUIntPar("SmltFlags", 0);
            targetSmlMsg.AppendDataPar("transactionId", myEncoding.GetBytes(("1215548875")));
            targetSmlMsg.AppendUIntPar("groupNo", 0);
            targetSmlMsg.AppendUIntPar("abortOnError", 0);
            targetSmlMsg.AppendUIntPar("smlMsgIdentifier", (uint)(SmlMessageIdentifiers.SML_OPENREQUEST));
            Converter.MACAddress(null);
            Record targetMsg = new Record();
            targetMsg.AppendUIntPar("SmltFlags", 0);
            targetMsg.AppendDataPar("clientId", Converter.MACAddress(null));
            targetMsg.AppendDataPar("reqFileId", Converter.MACAddress(null));
            targetMsg.AppendDataPar("serverId", new byte[] { 0x05, 0x00, 0x60, 0x4C, 0xC7, 0x26, 0x00 }, 7);
            targetMsg.AppendDataPar("username", myEncoding.GetBytes(("operator")));
            targetMsg.AppendDataPar("password", myEncoding.GetBytes(("operator")));

            // The encoder takes the body record first, then the header record, then the output
            // record.
            smlEnc.Encode_Open_Request(targetMsg, targetSmlMsg, SmlData);

            Console.Write("Open SmlMsgHeader: \n" + targetSmlMsg.ToString2(0, 0)); ;
            Console.Write("SmlMsg: \n" + targetMsg.ToString2(0, 0));
            Console.Write("RecData: \n" + SmlData.ToString2(0, 0));


            // Each hand-built frame is repackaged the way the builders do it. SmlMsgRawData and
            // SmltFlags are read from SmlData and placed under IfRec/RawData and SmltFlags of a
            // raw-data request Msg, and Encode runs on that Msg before getRawData reads the final
            // bytes.
            Msg msgSMLOpenRequest = null;
            msgSMLOpenRequest = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
            RecordPar rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
            RecordPar rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
            Record rec = new Record();
            rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
            msgSMLOpenRequest.record.AppendRecordPar("IfRec", rec);
            msgSMLOpenRequest.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
            smlEnc.Encode(msgSMLOpenRequest);

            byte[] openRequest;
            byte[] openRequest2;

            openRequest = getRawData(msgSMLOpenRequest);
            listMsg1.Add(openRequest);

            long transactionId = 1215548875;


            // Builder counterpart of the hand-built Open request. The server id is passed as
            // dotted hex text, which the builder converts, and the transaction id is passed as a
            // number that the builder writes as ASCII digits.
            openRequest2 = getSmlOpenRequest(Converter.MACAddress(null), "05.00.60.4C.C7.26.00", "jshFile123", "operator", "operator", transactionId, 0, null);
            listMsg2.Add(openRequest2);

            Boolean success = true;
            // A single differing byte clears success and stops the scan. The scan runs over the
            // length of openRequest.
            for (int i = 0; i < openRequest.Length; i++)
            {
                if (openRequest[i] != openRequest2[i])
                {
                    success = false;
                    break;
                }
            }

            Console.Write((success ? "OpenRequest identical" : "OpenRequest not identical") + "\n\n");
   
            Record targetSmlMsg2 = new Record();
            targetSmlMsg2.AppendUIntPar("SmltFlags", 0);
            targetSmlMsg2.AppendDataPar("transactionId", myEncoding.GetBytes(("1215548876")));
            targetSmlMsg2.AppendUIntPar("groupNo", 0);
            targetSmlMsg2.AppendUIntPar("abortOnError", 0);
            targetSmlMsg2.AppendUIntPar("smlMsgIdentifier", (uint)(SmlMessageIdentifiers.SML_SETPARREQ));

            Record targetMsg2 = new Record();
            targetMsg2.AppendUIntPar("SmltFlags", 0);
            targetMsg2.AppendDataPar("serverId", new byte[] { 0x05, 0x00, 0x60, 0x4C, 0xC7, 0x26, 0x00 }, 7);
            targetMsg2.AppendDataPar("username", myEncoding.GetBytes(("operator")));
            targetMsg2.AppendDataPar("password", myEncoding.GetBytes(("operator")));
            targetMsg2.AppendSIntPar("SndCompId", 0);
            targetMsg2.AppendSIntPar("SndSubId", 0);

            // All path entries are appended under the same name, path_Entry, so their order in the
            // record is the order of the path.
            Record recPathEntry = new Record();
            recPathEntry.AppendUInt64Par("path_Entry", (0x8181816005FF));
            recPathEntry.AppendUInt64Par("path_Entry", (0x8181816002FE));
            recPathEntry.AppendUInt64Par("path_Entry", (0x818181640102));
            targetMsg2.AppendRecordPar("parTreePath", recPathEntry);

            // The parTree gets a parName, a procParVal made of type 1 and a uint64 value, and an
            // empty child_List.
            Record recSetProcPar = new Record();
            recSetProcPar.AppendUInt64Par("parName", (0x818181640102));
            Record recParValue = new Record();
            recParValue.AppendUIntPar("type", 1 /* for SML_VALUE*/);
            recParValue.AppendUInt64Par("value", (0xC0C8420D));
            Record child_List = new Record();
            recSetProcPar.AppendRecordPar("procParVal", recParValue);
            recSetProcPar.AppendRecordPar("child_List", child_List);
            targetMsg2.AppendRecordPar("parTree", recSetProcPar);

            // SmlTree wraps the parTree record, and the nested checks read down through procParVal
            // to the SML value. The IsValid call of each wrapper gates the next step, and the
            // results are kept in locals only.
            SmlTree parTree_1 = new SmlTree(recSetProcPar);
            Record recParTree_1 = new Record();
            parTree_1.ToRecord(recParTree_1);

            if (parTree_1.IsValid())
            {
                SmlProcParValue smlProcParValue = new SmlProcParValue();
                if (parTree_1.GetValue(smlProcParValue))
                {
                    if (smlProcParValue.IsValid())
                    {
                        SmlValue smlValue = new SmlValue();
                        if (smlProcParValue.GetParValue(smlValue))
                        {
                            uint type = 0;

                            smlProcParValue.GetType(ref type);
                            if (smlValue.IsValid())
                            {
                                type = 0;
                                smlValue.GetType(ref type);
                                UInt64 value = 0;
                                smlValue.GetUInt64(ref value);
                            }
                        }
                    }
                }
            }

            // Create is called on SmlData before the record is reused as encoder output for the
            // next message.
            SmlData.Create();
            smlEnc.Encode_SetProcPar_Request(targetMsg2, targetSmlMsg2, SmlData);

            msgSMLOpenRequest = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
            rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
            rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
            rec = new Record();
            rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
            msgSMLOpenRequest.record.AppendRecordPar("IfRec", rec);
            msgSMLOpenRequest.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
            smlEnc.Encode(msgSMLOpenRequest);


            // The hand-built SetProcPar frame becomes the second element of listMsg1.
            openRequest = getRawData(msgSMLOpenRequest);
            listMsg1.Add(openRequest);

            transactionId++;

            // The builder path gets a Parameter with only a server id and three path entries.
            // getSmlSetProcParRequest returns null when any step of building throws.
            ArrayList aListPathEntry = new ArrayList();
            aListPathEntry.Add("81490D0700FF");
            aListPathEntry.Add("81490D070002");
            aListPathEntry.Add("814917070002");

            Parameter aValueItem = new Parameter();
            aValueItem.serverID = "0500604CC72600";
            aValueItem.SML_PathEntry = aListPathEntry;

            // After the increment transactionId is 1215548876, the same digits that the hand-built
            // SetProcPar header carries as text.
            openRequest2 = getSmlSetProcParRequest("0500604CC72600", "operator", "operator", transactionId, 0, aValueItem);
            listMsg2.Add(openRequest2);

            success = true;
            for (int i = 0; i < openRequest.Length; i++)
            {
                if (openRequest[i] != openRequest2[i])
                {
                    success = false;
                    break;
                }
            }

            Console.Write((success ? "GetProcParRequest identical" : "GetProcParRequest not identical") + "\n\n");

            // Close request: header fields plus a body holding only serverId, username and
            // password.
            Record targetSmlMsg4 = new Record();
            targetSmlMsg4.AppendUIntPar("SmltFlags", 0);
            targetSmlMsg4.AppendDataPar("transactionId", myEncoding.GetBytes(("1215548877")));
            targetSmlMsg4.AppendUIntPar("groupNo", 0);
            targetSmlMsg4.AppendUIntPar("abortOnError", 0);
            targetSmlMsg4.AppendUIntPar("smlMsgIdentifier", (uint)(SmlMessageIdentifiers.SML_CLOSEREQUEST));

            Record targetMsg4 = new Record();
            targetMsg4.AppendUIntPar("SmltFlags", 0);
            targetMsg4.AppendDataPar("serverId", new byte[] { 0x05, 0x00, 0x60, 0x4C, 0xC7, 0x26, 0x00 }, 7);
            targetMsg4.AppendDataPar("username", myEncoding.GetBytes(("operator")));
            targetMsg4.AppendDataPar("password", myEncoding.GetBytes(("operator")));

            SmlData.Create();
            smlEnc.Encode_Close_Request(targetMsg4, targetSmlMsg4, SmlData);

            Console.Write("Close SmlMsgHeader: \n" + targetSmlMsg4.ToString2(0, 0)); ;
            Console.Write("SmlMsg: \n" + targetMsg4.ToString2(0, 0));
            Console.Write("RecData: \n" + SmlData.ToString2(0, 0));

            msgSMLOpenRequest = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
            rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
            rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
            rec = new Record();
            rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
            msgSMLOpenRequest.record.AppendRecordPar("IfRec", rec);
            msgSMLOpenRequest.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
            smlEnc.Encode(msgSMLOpenRequest);


            openRequest = getRawData(msgSMLOpenRequest);
            listMsg1.Add(openRequest);

            targetSmlMsg4.ToString2(0, 0);
            targetMsg4.ToString2(0, 0);
            SmlData.ToString2(0, 0);


            transactionId++;

            // transactionId has now been incremented twice, to 1215548877, matching the id text of
            // the hand-built Close header.
            openRequest2 = getSmlGetCloseRequest("05.00.60.4C.C7.26.00", "operator", "operator", transactionId, 0, null);
            listMsg2.Add(openRequest2);

            success = true;
            for (int i = 0; i < openRequest.Length; i++)
            {
                if (openRequest[i] != openRequest2[i])
                {
                    success = false;
                    break;
                }
            }

            Console.Write((success ? "CloseRequest identical" : "CloseRequest not identical") + "\n\n");

            StringBuilder sb = new StringBuilder();
            // ConcateByteArrays joins the three hand-built frames in the order they were added.
            byte[] data = Converter.ConcateByteArrays(listMsg1);
            for (int i = 0; i < data.Length; i++)
            {
                // Each byte becomes two uppercase hex digits and the bytes are joined with dots,
                // so the bytes 0x1B and 0x01 give "1B.01".
                string s = data[i].ToString("X").PadLeft(2, '0');
                sb.Append((i > 0) ? "." + s : s);
            }

            Console.Write("\n\n");

            Data dataStream = new Data("1B.1B.1B.1B.01.01.01.01.76.07.00.1C.00.00.01.59.62.00.62.00.72.63.01.01.76.01.01.07.00.1C.00.65.00.73.81.02.31.30.32.30.30.39.30.30.30.32.30.30.35.35.39.38.01.01.63.EA.78.00.76.07.00.1C.00.00.01.5A.62.00.62.00.72.63.07.01.77.01.81.02.31.30.32.30.30.39.30.30.30.32.30.30.35.35.39.38.01.72.62.01.65.00.65.5A.76.74.77.07.81.81.C7.82.03.FF.01.01.01.01.04.45.4D.48.01.77.07.01.00.01.08.01.FF.62.00.01.62.1E.52.FF.56.00.00.00.D1.22.01.77.07.00.00.60.01.FF.FF.01.01.01.01.0B.30.30.30.32.30.30.35.35.39.38.01.77.07.01.00.01.07.01.FF.01.01.62.1B.52.FF.55.00.00.00.00.01.01.01.63.EA.50.00.76.07.00.1C.00.00.01.5B.62.00.62.00.72.63.02.01.71.01.63.55.BE.00.00.1B.1B.1B.1B.1A.01.11.FA");
            Data dataStream2 = new Data(sb.ToString());

            Data dataStreamResponse = new Data("1B.1B.1B.1B.01.01.01.01.76.81.04.36.33.33.39.31.39.30.34.32.32.36.38.33.37.37.31.32.35.62.00.62.00.72.63.01.01.76.01.07.00.21.91.7A.A5.C0.81.04.36.33.33.39.31.39.30.34.32.32.37.35.30.39.35.38.37.35.08.05.00.60.4C.C7.26.00.01.01.63.13.4F.00.76.81.04.36.33.33.39.31.39.30.34.32.32.36.38.33.37.37.31.32.36.62.00.62.00.72.63.05.01.73.08.05.00.60.4C.C7.26.00.71.07.81.81.10.06.FF.FF.73.07.81.81.10.06.FF.FF.01.71.73.07.81.81.10.06.01.FF.01.76.73.07.81.81.10.06.01.01.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.1E.C9.36.E2.F5.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.83.9E.01.73.07.81.81.10.06.01.02.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.1E.C9.55.48.08.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.7A.92.01.73.07.81.81.10.06.01.03.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.21.91.7A.A5.C0.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.9E.9D.01.73.07.81.81.10.06.01.04.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.23.AE.76.49.34.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.80.8B.01.73.07.81.81.10.06.01.05.01.73.73.07.81.81.C7.82.04.FF.72.62.01.08.05.00.60.4C.C7.25.97.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.9E.97.01.73.07.81.81.10.06.01.06.01.73.73.07.81.81.C7.82.04.FF.72.62.01.08.05.00.60.4C.C7.26.77.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.9E.93.01.63.E1.10.00.76.81.04.36.33.33.39.31.39.30.34.32.32.36.38.33.37.37.31.32.37.62.00.62.00.72.63.02.01.71.01.63.B2.10.00.00.00.00.1B.1B.1B.1B.1A.03.80.78");

            Dictionary<string, SMLParValue> smlParValues = new Dictionary<string, SMLParValue>();


            List<XmlDocument> xmilDocList;
            // The three hand-built frames are parsed as one stream, and the first document is
            // saved to a file named by the day of the month when a non-null list comes back.
            SmlFileParser(data, data.Length, out xmilDocList);
            if (xmilDocList != null)
            {
                String xmlPath = "c:\\XML" + DateTime.Now.Day + ".xml";
                xmilDocList[0].Save(xmlPath);
            }
        }
        /// <summary>
        /// Creates two independent UUIDs and a third one from the buffer of the first, then prints
        /// which pairs the == operator of Uuid reports as equal.
        /// </summary>
        private void TestUuid()
        {
            Uuid id1 = new Uuid();
            id1.Create();
            Console.WriteLine("id1=" + id1.ToString());

            Uuid id2 = new Uuid();
            id2.Create();

            Uuid id3 = new Uuid();
            // id3 is created from the bytes of id1, so the two hold the same buffer content.
            id3.Create(id1.GetBuffer());

            Console.WriteLine("id3=" + id3.ToString());

            if (id1 == id2)
            {
                Console.WriteLine("id1 == id2");
            }
            if (id1 == id3)
            {
                Console.WriteLine("id1 == id3");
            }
        }

        /// <summary>
        /// Builds Obis values from a 0x-prefixed string and from plain digit strings, prints one of
        /// them and two hash codes, uses the values as Dictionary keys, and appends two of them to
        /// a Record under the same name.
        /// </summary>
        private void TestObis()
        {

            Obis obis1 = new Obis("0x8181C7861801");
            Obis obis2 = new Obis("12345679");

            Obis obis5 = new Obis("5689");

            Console.WriteLine("obis1 = " + obis1.ToString());

            Console.WriteLine("hs = " + obis1.GetHashCode());
            Console.WriteLine("hs = " + obis2.GetHashCode());

            // As Dictionary keys, Obis values are found through their GetHashCode and Equals.
            Dictionary<Obis, int> dict = new Dictionary<Obis, int>();
            dict[obis2] = 9;
            dict[obis1] = 6;
            dict[obis5] = 4;

            Console.WriteLine("no = " + dict[obis1].ToString());
            Console.WriteLine("no = " + dict[obis2].ToString());
            Console.WriteLine("no = " + dict[obis5].ToString());

            // The second AppendObisPar reuses the name obis1, so the record holds two parameters
            // with the same name.
            Record R = new Record();
            R.AppendObisPar("obis1", obis1);
            R.AppendObisPar("obis1", obis2);

            Console.WriteLine("rr = " + R.ToString2());
        }
        /// <summary>
        /// Builds a nested Record with text, time, record, data and Uuid parameters, including two
        /// text parameters that share a name, prints it, and then walks the parameters of that
        /// name.
        /// </summary>
        private void TestRecord()
        {
            Time t1 = new Time();

            t1.Now();
            t1.ToString();

            Record l2 = new Record();
            l2.AppendTextPar("l2-d3e", "ghh");
            l2.AppendTextPar("l2-3e", "gsshh");

            Record l1 = new Record();
            l1.AppendTextPar("l1-sdf", "fd");
            l1.AppendTextPar("l1-sdf", "fd2");
            // The same Time object is appended twice under different names.
            l1.AppendTimePar("l1-time", t1);
            l1.AppendRecordPar("l1-rec2", l2);
            l1.AppendTimePar("l1-cvyv", t1);
            l1.AppendTextPar("l1-bnbnm", "789");

            byte[] tmpByte = new byte[100];
            // Fills the 100 bytes with the values 0 to 99.
            for (int i = 0; i < tmpByte.GetLength(0); i++)
            {
                tmpByte[i] = (byte)i;
            }
            l1.AppendDataPar("data", tmpByte);
            RecordPar rPar = l1.GetFirstPar("data");
            rPar.ToString();
            // data2 is given as dotted text rather than a byte array, so the string overload of
            // AppendDataPar does the conversion.
            l1.AppendDataPar("data2", "10.11.12.13");
            RecordPar rPar2 = l1.GetFirstPar("data2");
            rPar2.ToString();

            Uuid id1 = new Uuid();
            id1.Create();
            Console.WriteLine("id =" + id1.ToString());

            // GetBuffer followed by Create(byte[]) carries a Uuid through its raw bytes.
            byte[] tmpUuid = id1.GetBuffer();
            Uuid id2 = new Uuid();
            id2.Create(tmpUuid);
            Console.WriteLine("id2=" + id2.ToString());
          
            l1.AppendUuidPar("id", id1);

            Console.WriteLine("rec=\n" + l1.ToString2() + "\n\n");

            RecordPar resultPar = l1.GetFirstPar("l1-sdf");
            // The loop ends only when SeekNextPar leaves resultPar invalid after the last
            // parameter named l1-sdf.
            while (resultPar.IsValid())
            {
                l1.SeekNextPar(resultPar, "l1-sdf");
            }
        }


        /// <summary>
        /// Round-trips a Msg through ToRecord and FromRecord and through GetBuffer and Create. It
        /// also converts a numeric message type to its text and back, and compares a Msg with a
        /// type value using the == operator that Msg provides.
        /// </summary>
        private void TestMsg()
        {
            // create message
            Msg msg1 = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_INDICATION);
            msg1.tid.Create();
            msg1.record.AppendTextPar("test", "moin");
            
            Console.WriteLine("msg1 = " + msg1.ToString());

            // export to record
            Record rec = new Record();
            // ToRecord on msg1 followed by FromRecord on msg2 rebuilds the content of msg1 in
            // msg2.
            msg1.ToRecord(rec);
            Console.WriteLine("mrec = " + rec.ToString());

            // import  from record
            Msg msg2 = new Msg();
            msg2.FromRecord(rec);
            Console.WriteLine("msg2 = " + msg2.ToString());

            // test message types conversion
            MsgTypes.Types t1 = (MsgTypes.Types)20481; //MSG_EM_USER_INFO_IND
            // GetMsgText and GetMsgType convert between a message type and its text name.
            string s1 = MsgTypes.GetMsgText(t1);
            MsgTypes.Types t2 = MsgTypes.GetMsgType(s1);
            Console.WriteLine("to {0} hex:0x{1:X6}", s1, (int)t1);

            //equal operator:
            Msg tmp_msg = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_INDICATION);
            if (msg1 == MsgTypes.Types.MSG_IF_RAWDATA_INDICATION)
            {
                Console.WriteLine("equal...");
            }

            // create from buffer
            byte[] buf = msg1.GetBuffer();
            // Create is given 1 and the buffer from GetBuffer, so msg2 is rebuilt from bytes.
            msg2.Create(1, buf);

            Console.WriteLine("msg1=" + msg1.ToString());
            Console.WriteLine("msg2=" + msg1.ToString());

        }

        /// <summary>
        /// Walks an XSML tree recursively. Under each parTree it removes the type children of
        /// procParVal and gives each value element a PlainText attribute based on the SML type that
        /// getSMLType derives from pathEntry and the parName of that parTree. An exception raised
        /// while handling one procParVal child is swallowed, so the remaining children are still
        /// processed.
        /// </summary>
        public void checkXsml(XmlNode xmlMessageNode, ArrayList pathEntry)
        {
            try
            {
                if (xmlMessageNode.Name == "parTree")
                {
                    if (xmlMessageNode.HasChildNodes)
                    {
                        // Holds the Value of the parName of the current parTree. It stays null
                        // until a parName child has been seen, so a procParVal that comes before
                        // its parName is not looked up and falls to the default branch of the
                        // switch below.
                        String pathEntrie = null;
                        foreach (XmlNode xmlSmlchildNode in xmlMessageNode.ChildNodes)
                        {
                            String sName;
                            String sType;
                            String sValue;

                            if (xmlSmlchildNode.Name == "parName")
                            {
                                if (getXmlAttributes(xmlSmlchildNode, out sName, out sType, out sValue))
                                {
                                    // Only the Value attribute of parName is kept. Its Type is not
                                    // checked.
                                    pathEntrie = sValue;
                                }
                            }
                            else if (xmlSmlchildNode.Name == "procParVal")
                            {
                                if (xmlSmlchildNode.HasChildNodes)
                                {
                                    // An index loop is used because removing a type child from the
                                    // live ChildNodes list shifts the later siblings down one
                                    // place. The cNo-- step below revisits the index that now
                                    // holds the next sibling.
                                    for (int cNo = 0; cNo < xmlSmlchildNode.ChildNodes.Count; cNo++)
                                    {

                                        try
                                        {
                                            if (cNo >= 0)
                                            {
                                                XmlNode xmlMessageNodeProcParVal_childNode = xmlSmlchildNode.ChildNodes[cNo];
                                                if (xmlMessageNodeProcParVal_childNode.Name == "type")
                                                {
                                                    xmlMessageNodeProcParVal_childNode.ParentNode.RemoveChild(xmlMessageNodeProcParVal_childNode);
                                                    cNo--;
                                                }
                                                else if (xmlMessageNodeProcParVal_childNode.Name == "value")
                                                {
                                                    if (getXmlAttributes(xmlMessageNodeProcParVal_childNode, out sName, out sType, out sValue))
                                                    {
                                                        XmlElement valueXML = (XmlElement)xmlMessageNodeProcParVal_childNode;
                                                        // search type to ObisNo...
                                                        String smlType = "";
                                                        Boolean isIp = false;

                                                        // If pathEntry is empty, getSMLType returns null and
                                                        // the switch below takes the default branch, which
                                                        // handles the value by its element Type just as the
                                                        // Unknown case does.
                                                        if (pathEntrie != null)
                                                        {
                                                            String value = sValue;
                                                            // value is a separate copy passed by ref, so
                                                            // getSMLType can rewrite it for IP parameters
                                                            // without changing sValue. sValue is replaced,
                                                            // through Converter.IpStringToUint of the rewritten
                                                            // text, only when isIp is set and the attribute held
                                                            // 0x hex.
                                                            smlType = getSMLType(pathEntry, Converter.HexStringToULong(pathEntrie), ref value, out isIp);
                                                            if (isIp && sValue.Contains("0x"))
                                                                sValue = Converter.IpStringToUint(value).ToString();
                                                        }
                                                        // NotNecessary, bool, signed, time and entry types
                                                        // get no PlainText. Octet strings get their hex
                                                        // decoded as octet text, and values flagged as IP
                                                        // addresses get dotted address text.
                                                        switch (smlType)
                                                        {
                                                            case SML.SMLTyp_NotNecessary:
                                                            case SML.SMLTyp_Bool:
                                                            case SML.SMLTyp_SInt:
                                                            case SML.SMLTyp_SInt64:
                                                            case SML.SMLTyp_TIME_CHOICE_SEC_INDEX:
                                                            case SML.SMLTyp_PROPARVALUE_CHOICE_SML_TIME:
                                                            case SML.SMLTyp_TIME_CHOICE_TIMESTAMP:
                                                            case SML.SMLTyp_PROPARVALUE_CHOICE_SML_PERIODENTRY:
                                                            case SML.SMLTyp_PROPARVALUE_CHOICE_SML_TUPELENTRY:
                                                                break;

                                                            case SML.SMLTyp_OCTSTR:

                                                                if (isIp == true)
                                                                {
                                                                    // The attribute text is parsed as a decimal uint and
                                                                    // turned into an address from its bytes in
                                                                    // BitConverter order; on a little-endian machine
                                                                    // 16777343 gives 127.0.0.1. Hex text (0x7F000001) is
                                                                    // first turned into that form; other text that is not
                                                                    // decimal throws, and the value keeps no PlainText.
                                                                    uint newValue = uint.Parse(sValue);

                                                                    IPAddress IpValue = new IPAddress(BitConverter.GetBytes(newValue));

                                                                    sValue = IpValue.ToString();

                                                                    valueXML.SetAttribute("PlainText", sValue);
                                                                }
                                                                else
                                                                {
                                                                    // An octet string that is not an IP address is shown
                                                                    // as Converter.HexStr2OctetStr of its hex Value.
                                                                    valueXML.SetAttribute("PlainText", Converter.HexStr2OctetStr(sValue));
                                                                }                                     
                                                                break;

                                                            case SML.SMLTyp_UInt:

                                                                // The same IP conversion as in the OCTSTR case. A
                                                                // uint or uint64 value that is not flagged as an IP
                                                                // address keeps its Value and gets no PlainText.
                                                                if (isIp == true)
                                                                {
                                                                    uint newValue = uint.Parse(sValue);

                                                                    IPAddress IpValue = new IPAddress(BitConverter.GetBytes(newValue));

                                                                    sValue = IpValue.ToString();

                                                                    valueXML.SetAttribute("PlainText", sValue);
                                                                }
                                                                break;

                                                            case SML.SMLTyp_UInt64:

                                                                if (isIp == true)
                                                                {
                                                                    uint newValue = uint.Parse(sValue);

                                                                    IPAddress IpValue = new IPAddress(BitConverter.GetBytes(newValue));

                                                                    sValue = IpValue.ToString();

                                                                    valueXML.SetAttribute("PlainText", sValue);
                                                                }
                                                                break;
                                        
                                                            case SML.SMLTyp_Unknown:

                                                                // Unknown types get PlainText only when the
                                                                // element's own Type attribute is data. Numeric
                                                                // elements are left unchanged.
                                                                if (sType == "data")
                                                                {
                                                                    valueXML.SetAttribute("PlainText", Converter.HexStr2OctetStr(sValue));
                                                                }
                                                                break;

                                                            default:
                                                                if (sType == "data")
                                                                {
                                                                    valueXML.SetAttribute("PlainText", Converter.HexStr2OctetStr(sValue));
                                                                } break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            else if (xmlSmlchildNode.Name == "child_List")
                            {
                                // Each child of child_List is passed back to checkXsml with the
                                // same pathEntry, so nested parTree elements are typed against the
                                // outer path, not an extended one.
                                if (xmlSmlchildNode.HasChildNodes)
                                {
                                    foreach (XmlNode xmlSmlChildNode_childNode in xmlSmlchildNode.ChildNodes)
                                    {
                                        checkXsml(xmlSmlChildNode_childNode, pathEntry);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Nodes other than parTree, such as SmlMessage or SmlGetProcParRes, are only
                    // descended into, so that parTree elements at any depth are reached.
                    if (xmlMessageNode.HasChildNodes)
                    {
                        foreach (XmlNode xmlSmlchildNode in xmlMessageNode.ChildNodes)
                        {
                            checkXsml(xmlSmlchildNode, pathEntry);
                        }
                    }
                }
            }
            catch
            {
                // Any exception outside a single procParVal child stops the walk. The changes
                // already made to the document remain.
                return;
            }
        }

        /// <summary>
        /// Fixed single-entry parTreePath. The call goes through the ArrayList branch of
        /// getSmlGetProcParRequest, so the username is always sent.
        /// </summary>
        public byte[] getSmlGetProcParRequest_AllListedDevices(string serverId, string username, string password, long transactionId, uint GroupNo)
        {
            ArrayList pathEntry = new ArrayList();
            pathEntry.Add("81811006FFFF");
            return getSmlGetProcParRequest(serverId, username, password, transactionId, GroupNo, pathEntry);
        }

        /// <summary>
        /// Same shape as the method above, with a different single path entry.
        /// </summary>
        public byte[] getSmlGetProcParRequest_AllActivatedDevices(string serverId, string username, string password, long transactionId, uint GroupNo)
        {
            ArrayList pathEntry = new ArrayList();
            pathEntry.Add("81811106FFFF");
            return getSmlGetProcParRequest(serverId, username, password, transactionId, GroupNo, pathEntry);
        }

        /// <summary>
        /// Two path entries, sent in this order as the parTreePath.
        /// </summary>
        public byte[] getSmlGetProcParRequest_FirmwareList(string serverId, string username, string password, long transactionId, uint GroupNo)
        {
            ArrayList pathEntry = new ArrayList();
            pathEntry.Add("8181C78201FF");  // Firmware Model
            pathEntry.Add("8181C78206FF");
            return getSmlGetProcParRequest(serverId, username, password, transactionId, GroupNo, pathEntry);
        }

        /// <summary>
        /// Builds an encoded GetProcPar request. input is either an ArrayList of hex path-entry
        /// strings or a Parameter, whose path entries are copied and extended with parameterName.
        /// Any other input, including null, returns null. The header carries the transaction id as
        /// ASCII decimal digits, so 1215548875 becomes the ten bytes of "1215548875". The result
        /// comes from getRawData and can be null.
        /// </summary>
        public byte[] getSmlGetProcParRequest(string serverId, string username, string password, long transactionId, uint GroupNo,  Object input)
        {
            ArrayList pathEntry = null;
            Parameter parameter = null;
            // An ArrayList input is iterated as it stands. The path entries of a Parameter are
            // copied into a new list, so appending parameterName does not change
            // Parameter.SML_PathEntry.
            if (input is ArrayList)
            {
                pathEntry = (ArrayList)input;
            }
            else if (input is Parameter)
            {
                parameter = (Parameter)input; 
                pathEntry = new ArrayList();
                foreach (String _pathEntry in parameter.SML_PathEntry)
                {
                    pathEntry.Add(_pathEntry);
                }
                // The duplicate check is plain string equality, so "ABC" and "0xABC" count as
                // different entries and both would be sent.
                if (parameter.parameterName != null && parameter.parameterName.Length > 0)
                {
                    bool addParameterName = true;
                    foreach (String _pathEntry in pathEntry)
                    {
                        if (_pathEntry == parameter.parameterName)
                        {
                            addParameterName = false;
                        }
                    }
                    if (addParameterName)
                    {
                        pathEntry.Add(parameter.parameterName);
                    }
                }


            }
            // This test only rejects input that is neither an ArrayList nor a Parameter.
            if (pathEntry == null && parameter == null)
            {
                return null;
            }

            ASCIIEncoding ascii = new ASCIIEncoding();
            SMLTenc smlEnc = this.smltenc;
            Record SmlData = new Record();

            Record targetSmlMsg = new Record();
            targetSmlMsg.AppendUIntPar("SmltFlags", 0);
            // The transaction id is written as the ASCII bytes of its decimal text, not as a
            // binary number.
            targetSmlMsg.AppendDataPar("transactionId", ascii.GetBytes((transactionId.ToString())));
            targetSmlMsg.AppendUIntPar("groupNo", GroupNo);
            targetSmlMsg.AppendUIntPar("abortOnError", 0);
            targetSmlMsg.AppendUIntPar("smlMsgIdentifier", (uint)SmlMessageIdentifiers.SML_GETPROCPARREQUEST);

            Record targetMsg = new Record();
            Record parTreePath = new Record();
            targetMsg.AppendUIntPar("SmltFlags", 0);
            targetMsg.AppendDataPar("serverId", Converter.HexStringToHexStringDotNotation(serverId));
            // Credential rule: a SYM2_GPRS parameter sends only the password. Every other
            // parameter type, and a call without a Parameter, sends the username and then the
            // password.
            if (parameter != null)
            {
                switch (parameter.ParType)
                {
                    case Parameter.ParameterType.SYM2_GPRS:
                        {
                            targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                            break;
                        }
                    default:
                        targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                        targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                        break;
                }
            }
            else
            {
                targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
            }
            // Each path entry string becomes one uint64 path_Entry parameter, in list order,
            // through Converter.HexStringToULong.
            foreach (String pathEnt in pathEntry)
            {
                parTreePath.AppendUInt64Par("path_Entry", Converter.HexStringToULong(pathEnt));
            }
            targetMsg.AppendRecordPar("parTreePath", parTreePath);

            // SmlData is re-created before the encoder writes SmlMsgRawData and SmltFlags into it.
            SmlData.Create();
            smlEnc.Encode_GetProcPar_Request(targetMsg, targetSmlMsg, SmlData);

            // Encoder output is repackaged as IfRec/RawData plus SmltFlags in a raw-data request
            // Msg and passed to Encode a second time. getRawData then reads IfRec/RawData from
            // that Msg after Encode has processed it.
            Msg msgSMLOpenRequest = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
            RecordPar rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
            RecordPar rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
            Record rec = new Record();
            rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
            msgSMLOpenRequest.record.AppendRecordPar("IfRec", rec);
            msgSMLOpenRequest.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
            smlEnc.Encode(msgSMLOpenRequest);

            return getRawData(msgSMLOpenRequest);
        }

        /// <summary>
        /// Fills parTree with parName, an optional procParVal and, when SML_Including_Parameters is
        /// non-null, a child_List. Children that have children of their own become nested parTree
        /// records built recursively, while leaf children go through childListAppendParTree. Any
        /// exception returns false and leaves parTree partly filled.
        /// </summary>
        private bool appendParTree(Record parTree, Parameter parameter)
        {
            bool success = true;
            try
            {

                ArrayList yListPathEntry;
                // parameterName is converted before anything is appended, so if that conversion
                // throws, parTree stays empty.
                ulong inparName = Converter.HexStringToULong(parameter.parameterName);
                yListPathEntry = parameter.SML_PathEntry;

                parTree.AppendUInt64Par("parName", inparName);

                Record recValue = new Record();

                // procParVal is added only for a non-empty value_str that appendProcParValue
                // accepts. For an SMLTyp_NotNecessary type the call succeeds without adding
                // fields, so an empty procParVal record is appended.
                if (parameter.value_str != null && parameter.value_str.Length > 0 && appendProcParValue(ref recValue, yListPathEntry, inparName, parameter.value_str ))
                {
                    parTree.AppendRecordPar("procParVal", recValue);
                }

                Record child_List;
                child_List = new Record();

                // child_List is appended whenever the list exists, so a parameter with an empty
                // SML_Including_Parameters list still gets an empty child_List.
                if (parameter.SML_Including_Parameters != null)
                {
                    foreach (Parameter _childParameter in parameter.SML_Including_Parameters)
                    {
                        // Only a child whose own SML_Including_Parameters list is non-empty is
                        // built as a full subtree. A child with a null or empty list is a leaf,
                        // which childListAppendParTree skips when its value cannot be encoded.
                        if (_childParameter.SML_Including_Parameters != null && _childParameter.SML_Including_Parameters.Count > 0)
                        {
                            Record parTree_ChildList = new Record();
                            appendParTree(parTree_ChildList, _childParameter);
                            child_List.AppendRecordPar("parTree", parTree_ChildList);
                        }
                        else
                        {
                            // Leaves are typed with their own SML_PathEntry, not the parent's.
                            childListAppendParTree(child_List, _childParameter.SML_PathEntry, Converter.HexStringToULong(_childParameter.parameterName), _childParameter.value_str);
                        }
                    }

                    parTree.AppendRecordPar("child_List", child_List);
                }

            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Builds an encoded SetProcPar request for parameter. parTreePath is built from
        /// SML_PathEntry and parTree from appendParTree, and the frame is encoded and read back
        /// like the other builders. Any exception, including one from a null parameter or a null
        /// path list, makes the method return null.
        /// </summary>
        public byte[] getSmlSetProcParRequest(string serverId, string username, string password, long transactionId, uint groupNo, Parameter parameter)
        {
            ArrayList pathEntry;
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] outData;
            try
            {
                SMLTenc smlEnc = this.smltenc;
                Record SmlData = new Record();

                Record targetSmlMsg = new Record();
                targetSmlMsg.AppendUIntPar("SmltFlags", 0);
                targetSmlMsg.AppendDataPar("transactionId", ascii.GetBytes((transactionId.ToString())));
                targetSmlMsg.AppendUIntPar("groupNo", groupNo);
                targetSmlMsg.AppendUIntPar("abortOnError", 0);
                targetSmlMsg.AppendUIntPar("smlMsgIdentifier", (uint)SmlMessageIdentifiers.SML_SETPARREQ);

                Record targetMsg = new Record();
                Record parTreePath = new Record();
                targetMsg.AppendUIntPar("SmltFlags", 0);

                // A non-empty serverID_Actor replaces the serverId argument. The actor username
                // and password are used only when both are non-empty, otherwise the method
                // arguments are used, and in this branch the username is sent whatever ParType is.
                if (parameter.serverID_Actor != null && parameter.serverID_Actor.Length > 0)
                {
                    targetMsg.AppendDataPar("serverId", Converter.HexStringToHexStringDotNotation(parameter.serverID_Actor));
                    if (parameter.username_Actor != null && parameter.username_Actor.Length > 0 && parameter.password_Actor != null && parameter.password_Actor.Length > 0)
                    {
                        targetMsg.AppendDataPar("username", Converter.StringToByteArray(parameter.username_Actor));
                        targetMsg.AppendDataPar("password", Converter.StringToByteArray(parameter.password_Actor)); 
                    }
                    else
                    {
                        targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                        targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                    }
                }
                else
                {
                    // Without an actor, the credential rule from getSmlGetProcParRequest applies:
                    // SYM2_GPRS sends only the password.
                    targetMsg.AppendDataPar("serverId", Converter.HexStringToHexStringDotNotation(serverId));

                    switch (parameter.ParType)
                    {
                        case Parameter.ParameterType.SYM2_GPRS:
                            {
                                targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                                break;
                            }
                        default:
                            targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                            targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                            break;
                    }
                }


                String xValue;
                ulong xParName;

                // The path entries are converted in list order, so the first entry in
                // SML_PathEntry becomes the first path_Entry.
                pathEntry = parameter.SML_PathEntry;
                xValue = parameter.value_str;

                xParName = Converter.HexStringToULong(parameter.parameterName);
                foreach (String pathEntryItem in pathEntry)
                {
                    ulong pathEntryUL = Converter.HexStringToULong(pathEntryItem);
                    parTreePath.AppendUInt64Par("path_Entry", pathEntryUL);
                }

                targetMsg.AppendRecordPar("parTreePath", parTreePath);

                // appendParTree writes parName, procParVal and child_List into this record, which
                // becomes the parTree field of the body.
                Record recParTree = new Record();
                appendParTree(recParTree, parameter);
                targetMsg.AppendRecordPar("parTree", recParTree);

                SmlData.Create();
                smlEnc.Encode_SetProcPar_Request(targetMsg, targetSmlMsg, SmlData);

                Msg msgSMLOpenRequest = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
                RecordPar rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
                RecordPar rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
                Record rec = new Record();
                rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
                msgSMLOpenRequest.record.AppendRecordPar("IfRec", rec);
                msgSMLOpenRequest.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
                smlEnc.Encode(msgSMLOpenRequest);

                outData = getRawData(msgSMLOpenRequest);
            }
            catch
            {
                outData = null;
            }
            return outData;
        }

        /// <summary>
        /// Decodes a dotted-hex string with a new SMLTdec and a new SMLP and returns the ToString2
        /// dump of each message found, in the order the dictionary enumerates them. Because the
        /// decoder and parser are created here, no state from earlier calls takes part. A valid
        /// header with an identifier outside the listed cases adds nothing.
        /// </summary>
        public String printSMLMessage(String HexDotStream)
        {
            StringBuilder sb = new StringBuilder();

            Data dataStream = new Data(HexDotStream);
            Record rec = new Record();
            Record data = new Record();
            // The bytes are wrapped in an IfRec/RawData raw-data indication Msg, the shape the
            // decoder is given throughout this class.
            data.AppendDataPar("RawData", dataStream.GetData());
            Msg msgRes = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_IND);
            msgRes.record.AppendRecordPar("IfRec", data);

            Record smlRecData = new Record();
            Record smlMsgIdListRoot = new Record();
            SMLTdec tr069decthread = new SMLTdec(0);

            tr069decthread.Decode(msgRes, smlRecData, smlMsgIdListRoot);

            Dictionary<int, Record> smlMessageMap = new Dictionary<int, Record>();
            int amountSMLMsgIdListRoots = 0;
            SMLP smlParser = new SMLP();
            // SmlParser fills smlMessageMap with one Record per message and sets the list count
            // through its ref argument.
            smlParser.SmlParser(smlMsgIdListRoot, smlMessageMap, ref amountSMLMsgIdListRoots);

            foreach (KeyValuePair<int, Record> kvp in smlMessageMap)
            {
                Record sRecParsed = kvp.Value;

                SmlMsgHeader sMsgHeader = new SmlMsgHeader(sRecParsed);

                if (sMsgHeader.IsValid())
                {
                    UInt32 messageIdentifier = 0x00;
                    sMsgHeader.GetSmlMsgIdentifier(ref messageIdentifier);
                        
                    switch (messageIdentifier)
                    {
                        case (uint)(SmlMessageIdentifiers.SML_OPENREQUEST):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));
                            break;

                        case (uint)(SmlMessageIdentifiers.SML_OPENRESPONSE):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));
                            break;

                        case (uint)(SmlMessageIdentifiers.SML_CLOSEREQUEST):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));
                            break;

                        case (uint)(SmlMessageIdentifiers.SML_CLOSERESPONSE):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));
                            break;
                        case (uint)(SmlMessageIdentifiers.SML_GETPROCPARRESPONSE):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));
                            break;
                        case (uint)(SmlMessageIdentifiers.SML_SETPARREQ):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));
                            break;
                        case (uint)(SmlMessageIdentifiers.SML_ATTENTIONRESPONSE):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));
                            break;  
                    }
                }
                else
                {
                    // A message with an invalid header is still dumped, so records the header
                    // wrapper cannot read appear in the output.
                    sb.Append("\n" + sRecParsed.ToString2(0, 0));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Byte-array variant: the bytes are first turned into dotted hex and parsed back through
        /// Data, then decoded with new objects as in the string overload. Open and close responses
        /// print only a short marker, and messages with an invalid header are skipped rather than
        /// dumped.
        /// </summary>
        public String printSMLMessage(byte[] byteStream)
        {
            StringBuilder sbbin = new StringBuilder();
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < byteStream.Length; i++)
            {
                string tmp = byteStream[i].ToString("X").PadLeft(2, '0');
                // The dot goes before every byte except the first. The first byte also gets one
                // when sbReceivedSMLFrame is non-empty, so the string then begins with a dot.
                sbbin.Append(((i > 0) || (sbReceivedSMLFrame.Length>0)) ? "." + tmp : tmp);
            }

           string hexBin = sbbin.ToString();

            Data dataStream = new Data(hexBin);
            Record rec = new Record();
            Record data = new Record();
            data.AppendDataPar("RawData", dataStream.GetData());
            Msg msgRes = new Msg((MsgTypes.Types.MSG_IF_RAWDATA_IND));
            msgRes.record.AppendRecordPar("IfRec", data);

            Record smlRecData = new Record();
            Record smlMsgIdListRoot = new Record();
            SMLTdec tr069decthread = new SMLTdec(0);

            tr069decthread.Decode(msgRes, smlRecData, smlMsgIdListRoot);

            Dictionary<int, Record> smlMessageMap = new Dictionary<int, Record>();
            int amountSMLMsgIdListRoots = 0;
            SMLP smlParser = new SMLP();
            smlParser.SmlParser(smlMsgIdListRoot, smlMessageMap, ref amountSMLMsgIdListRoots);

            foreach (KeyValuePair<int, Record> kvp in smlMessageMap)
            {
                Record sRecParsed = kvp.Value;

                SmlMsgHeader sMsgHeader = new SmlMsgHeader(sRecParsed);

                if (sMsgHeader.IsValid())
                {
                    UInt32 messageIdentifier = 0x00;
                    sMsgHeader.GetSmlMsgIdentifier(ref messageIdentifier);

                    switch (messageIdentifier)
                    {
                        case (uint)(SmlMessageIdentifiers.SML_OPENREQUEST):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0));  
                            break;
                        case (uint)(SmlMessageIdentifiers.SML_OPENRESPONSE):
                            // Open and close responses are reduced to fixed markers instead of
                            // record dumps.
                            sb.Append("\nSML_OPEN_RESP...\n"); ;
                            break;
                        case (uint)(SmlMessageIdentifiers.SML_CLOSEREQUEST):
                            sb.Append("\n" + sRecParsed.ToString2(0, 0)); ;
                            break;
                        
                        case (uint)(SmlMessageIdentifiers.SML_CLOSERESPONSE):
                            sb.Append("\nSML_CLOSE_RESP...\n"); ;
                            break;

                        case (uint)(SmlMessageIdentifiers.SML_GETPROCPARREQUEST):
                            sb.Append("\n" + sRecParsed.ToString2());
                            break;

                        case (uint)(SmlMessageIdentifiers.SML_GETPROCPARRESPONSE):
                            sb.Append("\n" + sRecParsed.ToString2());
                            break;

                        case (uint)(SmlMessageIdentifiers.SML_SETPARREQ):
                            sb.Append("\n" + sRecParsed.ToString2());
                            break;

                        case (uint)SmlMessageIdentifiers.SML_ATTENTIONRESPONSE:
                            sb.Append("\n" + sRecParsed.ToString2());
                            break;

                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds a received chunk to the frame collector and decodes each frame that is now
        /// complete. GetProcPar responses yield device descriptions, merged into smlParValues by
        /// server id, and a firmware list. Attention responses yield their numbers and server id,
        /// and SetProcPar requests are walked by collectOnSetProcParReq. Returns false only when no
        /// frame was completed or collecting threw. smlMessageType ends as the identifier of the
        /// last handled message of those three kinds.
        /// </summary>
        public bool parseSmlFile_CollectCfg(  byte[] byteStream,  int count, Dictionary<string, SMLParValue> smlParValues, out List<String> firmwareList,ResponseValueOf currentResponseValueIS, out SML_MESSAGE_BODY_TYPE smlMessageType, out String serverIDOfSMLFile, out Boolean attentionSuccess, out UInt64 attentionResponseNo, out List<UInt64> attentionResponseNos, out XmlNode xSmlNode)
        {
            StringBuilder sbbin = new StringBuilder();
            bool success = false;
            // Every out value gets its initial state first, so the early return below leaves them
            // all defined.
            serverIDOfSMLFile = null;

            attentionSuccess = false;
            attentionResponseNo = 0;
            attentionResponseNos = new List<UInt64>();
            firmwareList = null;
            xSmlNode= null;
            ArrayList rfidReports = CommonResources.TempList0;
            ArrayList abReports = CommonResources.TempList1;
            smlMessageType = SML_MESSAGE_BODY_TYPE.SML_UNKNOWN_IDENTIFIER;


            try
            {
                ByteStreamOfSmltFile smltFile = new ByteStreamOfSmltFile();
                smltFile.byteStream = byteStream;
                smltFile.count = count;
                // ByteStreamToSmltFiles adds the bytes to the pending frame in smltFiles or starts
                // new frames, and returns true only when at least one frame was completed in this
                // call.
                bool result = ByteStreamToSmltFiles(byteStream, 0, count, ref smltFiles);
                if (result)
                {
                    success = true;
                }
            }
            catch
            {
                success = false;
            }

            // When no frame was completed, the method returns false with the out values in their
            // initial state, and incomplete bytes remain in smltFiles for the next call.
            if (success == false)
            {
                return false;
            }

 

            try
            {

                // The loop iterates a copy because complete frames are removed from smltFiles
                // inside it. Incomplete frames stay in the list for later calls.
                foreach (ByteStreamOfSmltFile smltFile in new List<ByteStreamOfSmltFile>(smltFiles))
                {
                    if (smltFile.complete == true)
                    {
                        smltFiles.Remove(smltFile);
                        byte[] bytes = smltFile.byteStream;

                        Record data = new Record();
                        data.AppendDataPar("RawData", bytes);
                        Msg msgRes = new Msg((MsgTypes.Types.MSG_IF_RAWDATA_IND));
                        msgRes.record.AppendRecordPar("IfRec", data);

                        Record smlRecData = new Record();
                        Record smlMsgIdListRoot = new Record();
                        // Each complete frame is decoded by a new SMLTdec and SMLP rather than the
                        // instance fields, so frames do not share decoder state.
                        SMLTdec tr069decthread = new SMLTdec(0);

                        tr069decthread.Decode(msgRes, smlRecData, smlMsgIdListRoot);

                        Dictionary<int, Record> smlMessageMap = new Dictionary<int, Record>();
                        int amountSMLMsgIdListRoots = 0;
                        SMLP smlParser = new SMLP();
                        smlParser.SmlParser(smlMsgIdListRoot, smlMessageMap, ref amountSMLMsgIdListRoots);

                        // Search patterns for getXmlSmlNode. Each pattern mirrors the element path
                        // to a value, with Type and Value attributes that must match exactly and
                        // ItemIsTarget="true" on the element to return.
                        String searchPattern_firmware1_section = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C7820701\"/><child_List Type=\"record\" ItemIsTarget=\"true\"/></parTree>";
                        String searchPattern_firmware2_section = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C7820702\"/><child_List Type=\"record\" ItemIsTarget=\"true\"/></parTree>";
                        String searchPattern_firmware3_section = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C7820703\"/><child_List Type=\"record\" ItemIsTarget=\"true\"/></parTree>";
                        String searchPattern_firmware4_section = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C7820704\"/><child_List Type=\"record\" ItemIsTarget=\"true\"/></parTree>";
                        String searchPattern_serverID_section = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C78204FF\"/><procParVal Type=\"record\"><value Type=\"data\" ItemIsTarget=\"true\"/></procParVal></parTree>";
                        String searchPattern_parentServerID_section = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C78214FF\"/><procParVal Type=\"record\"><value Type=\"data\" ItemIsTarget=\"true\"/></procParVal></parTree>";
                        // The time pattern requires an SmlTime of type 2 inside procParVal and
                        // returns its value element.
                        String searchPattern_time_section = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x10000090B00\"/><procParVal Type=\"record\"><type Type=\"uint\"/><value Type=\"record\"><SmlTime Type=\"record\"><type Type=\"uint\" Value=\"2\"/><value Type=\"uint\" ItemIsTarget=\"true\"/></SmlTime></value></procParVal></parTree>";

                        int pNo = -1;
                        foreach (KeyValuePair<int, Record> kvp in smlMessageMap)
                        {
                            pNo++;
                            Record sRecParsed = kvp.Value;

                            SmlMsgHeader sMsgHeader = new SmlMsgHeader(sRecParsed);

                            // Messages whose header is not valid are skipped without any output.
                            if (sMsgHeader.IsValid())
                            {
                                UInt32 messageIdentifier = 0x00;
                                sMsgHeader.GetSmlMsgIdentifier(ref messageIdentifier);

                                switch (messageIdentifier)
                                {

                                    // Open and close responses are recognised but yield nothing
                                    // and leave smlMessageType unchanged.
                                    case (uint)(SmlMessageIdentifiers.SML_OPENRESPONSE):
                                        break;

                                    case (uint)(SmlMessageIdentifiers.SML_CLOSERESPONSE):
                                        break;

                                    case (uint)(SmlMessageIdentifiers.SML_GETPROCPARRESPONSE):

                                        // The message is turned into a one-message SmlFile
                                        // document, so the pattern searches below run on XML
                                        // rather than on the Record.
                                        XmlDocument doc1 = new XmlDocument();
                                        doc1.LoadXml("<SmlFile/>");
                                        XmlNode root = doc1.DocumentElement;

                                        // create targetObject
                                        XmlElement childMessageNode = doc1.CreateElement("SmlMessage");

                                        // attached to targetObject
                                        root.AppendChild(childMessageNode);

                                        RecordToXML(kvp.Value, childMessageNode, doc1);


                                        string sXML = PrettyPrintXML(doc1, Encoding.Unicode);

                                        // The two path entries are searched in turn. Index 0 marks
                                        // devices as visible and sets statusVisible, and index 1
                                        // marks them active and sets statusActive.
                                        String[] aPathEntry = {"0x81811006FFFF", "0x81811106FFFF"};

                                        for (int pathEntry = 0; pathEntry < aPathEntry.Length; pathEntry++)
                                        {
                                            // The container pattern requires the same entry both
                                            // in parTreePath and as the parName of the parTree,
                                            // and returns the child_List of that parTree.
                                            String searchPattern_Pattern = "<SmlGetProcParRes Type=\"record\"><serverId Type=\"data\"/><parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"" + aPathEntry[pathEntry] + "\"/></parTreePath><parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + aPathEntry[pathEntry] + "\"/><child_List Type=\"record\" ItemIsTarget=\"true\"/></parTree></SmlGetProcParRes>";

                                            // From the returned child_List the loops descend
                                            // parTree, then child_List, then parTree, each level
                                            // filtered by element name. Each innermost parTree is
                                            // one device.
                                            XmlNode activeActiveListContainerNode = getXmlSmlNode(childMessageNode, searchPattern_Pattern, true);
                                            if (activeActiveListContainerNode != null)
                                            {
                                                foreach (XmlNode childContainerNode in activeActiveListContainerNode.ChildNodes)
                                                {
                                                    String name;
                                                    String type;
                                                    String value;
                                                    if (getXmlAttributes(childContainerNode, out name, out type, out value))
                                                    {
                                                        if (name == "parTree" && childContainerNode.HasChildNodes)
                                                        {
                                                            foreach (XmlNode childList_parTree in childContainerNode.ChildNodes)
                                                            {
                                                                if (getXmlAttributes(childList_parTree, out name, out type, out value))
                                                                {
                                                                    if (name == "child_List" && childList_parTree.HasChildNodes)
                                                                    {
                                                                        foreach (XmlNode parTree in childList_parTree.ChildNodes)
                                                                        {
                                                                            if (getXmlAttributes(parTree, out name, out type, out value))
                                                                            {
                                                                                if (name == "parTree" && parTree.HasChildNodes)
                                                                                {
                                                                                    // Each search below is a contains search that starts
                                                                                    // at this device's parTree and reaches into all of
                                                                                    // its descendants.
                                                                                    DeviceDescription deviceDescription = new DeviceDescription();
                                                                                  
                                                                                    // serverID
                                                                                    XmlNode serverIDSectionNode = getXmlSmlNode(parTree, searchPattern_serverID_section,  true);
                                                                                    if (serverIDSectionNode != null)
                                                                                    {
                                                                                        String _name;
                                                                                        String _type;
                                                                                        String _value;
                                                                                        if (getXmlAttributes(serverIDSectionNode, out _name, out _type, out _value))
                                                                                        {
                                                                                            // The 0x prefix that RecordToXML puts on data values
                                                                                            // is removed, so the server id is bare hex and
                                                                                            // serves as the dictionary key.
                                                                                            deviceDescription.serverID = _value.Replace("0x", "");

                                                                                        }
                                                                                    }

                                                                                    // parent serverID
                                                                                    XmlNode parentServerIDSectionNode = getXmlSmlNode(parTree, searchPattern_parentServerID_section, true);
                                                                                    if (parentServerIDSectionNode != null)
                                                                                    {
                                                                                        String _name;
                                                                                        String _type;
                                                                                        String _value;
                                                                                        if (getXmlAttributes(parentServerIDSectionNode, out _name, out _type, out _value))
                                                                                        {
                                                                                            // The parent server id is read from its own section
                                                                                            // and stored without the 0x prefix.
                                                                                            deviceDescription.parentServerID = _value.Replace("0x", "");

                                                                                        }
                                                                                    }
                                                                                    
                                                                                    // status time
                                                                                    XmlNode timeSectionNode = getXmlSmlNode(parTree, searchPattern_time_section, true);

                                                                                    if (timeSectionNode != null)
                                                                                    {
                                                                                        String _name;
                                                                                        String _type;
                                                                                        String _value;
                                                                                        // The target value text is parsed with
                                                                                        // Convert.ToUInt32 and formatted by
                                                                                        // Converter.UintUTCToTimeString. Text that is not a
                                                                                        // decimal number throws to the outer catch, which
                                                                                        // ends all remaining harvesting.
                                                                                        if (getXmlAttributes(timeSectionNode, out _name, out _type, out _value))
                                                                                        {
                                                                                            if (pathEntry == 0)
                                                                                            {
                                                                                                deviceDescription.statusVisible = Converter.UintUTCToTimeString(System.Convert.ToUInt32(_value));
                                                                                            }
                                                                                            else if (pathEntry == 1)
                                                                                            {
                                                                                                deviceDescription.statusActive = Converter.UintUTCToTimeString(System.Convert.ToUInt32(_value));
                                                                                            }
                                                                                        }
                                                                                    }

                                                                                    // status
                                                                                    if (pathEntry == 0)
                                                                                    {
                                                                                        // The flag follows the path entry that listed the
                                                                                        // device, not anything inside the device record.
                                                                                        deviceDescription.visible = true;
                                                                                    }
                                                                                    else if (pathEntry == 1)
                                                                                    {
                                                                                        deviceDescription.active = true;
                                                                                    }
                                                                                    
                                                                                    // If serverID is null at this point, TryGetValue
                                                                                    // throws ArgumentNullException, and the outer catch
                                                                                    // stops processing of the remaining devices and
                                                                                    // frames.
                                                                                    SMLParValue existingSMLParValue;
                                                                                    if (smlParValues.TryGetValue(deviceDescription.serverID, out existingSMLParValue))
                                                                                    {
                                                                                        DeviceDescription existingdeviceDescription = (DeviceDescription)existingSMLParValue;
                                                                                        
                                                                                        // Merge rule: an existing entry keeps its non-null
                                                                                        // parent id and status times and only gains the
                                                                                        // flags set in this pass. A device listed under both
                                                                                        // path entries therefore ends with visible and
                                                                                        // active both true. The cast requires that the value
                                                                                        // stored under this key is a DeviceDescription.
                                                                                        if (existingdeviceDescription.parentServerID == null)
                                                                                        {
                                                                                            existingdeviceDescription.parentServerID = deviceDescription.parentServerID;
                                                                                        }
                                                                                        if (existingdeviceDescription.statusActive == null)
                                                                                        {
                                                                                            existingdeviceDescription.statusActive = deviceDescription.statusActive;
                                                                                        }
                                                                                        if (existingdeviceDescription.statusVisible == null)
                                                                                        {
                                                                                            existingdeviceDescription.statusVisible = deviceDescription.statusVisible;
                                                                                        }

                                                                                        if (deviceDescription.visible)
                                                                                        {
                                                                                            existingdeviceDescription.visible = deviceDescription.visible;
                                                                                        }
                                                                                        if (deviceDescription.active)
                                                                                        {
                                                                                            existingdeviceDescription.active = deviceDescription.active;
                                                                                        }

                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // First sighting: the description is stored as
                                                                                        // built, with only the flag and time of the current
                                                                                        // path entry set.
                                                                                        smlParValues.Add(deviceDescription.serverID, deviceDescription);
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
                                            }
                                            else
                                            {
                                                // When the list pattern does not match, the whole
                                                // message node is returned through xSmlNode. A later
                                                // match in the same or another frame does not clear
                                                // it.
                                                xSmlNode = childMessageNode;
                                            }

                                        }

                                        // The firmware list is built once per call, from the first
                                        // GetProcPar response. Each of the four sections adds a
                                        // string only when getFirmwareList finds something, so
                                        // after such a response the list may be empty but is never
                                        // null.
                                        if (firmwareList == null)
                                        {
                                            firmwareList = new List<string>();
                                            String fwList;
                                            fwList = getFirmwareList(childMessageNode, searchPattern_firmware1_section);
                                            if (fwList != null)
                                            {
                                                firmwareList.Add(fwList);
                                            }

                                            fwList = getFirmwareList(childMessageNode, searchPattern_firmware2_section);
                                            if (fwList != null)
                                            {
                                                firmwareList.Add(fwList);
                                            }

                                            fwList = getFirmwareList(childMessageNode, searchPattern_firmware3_section);
                                            if (fwList != null)
                                            {
                                                firmwareList.Add(fwList);
                                            }

                                            fwList = getFirmwareList(childMessageNode, searchPattern_firmware4_section );
                                            if (fwList != null)
                                            {
                                                firmwareList.Add(fwList);
                                            }
                                        }
                                        smlMessageType = (SML_MESSAGE_BODY_TYPE)messageIdentifier;
                                        break;

                                    case (uint)(SmlMessageIdentifiers.SML_ATTENTIONRESPONSE):
                                        {
                                            // Attention response: the number, the server id and
                                            // the message are read through the SmlAttentionRes
                                            // wrapper, and nothing is read when the wrapper
                                            // reports the record as invalid.
                                            byte[] serTmp = new byte[0];
                                            SmlAttentionRes attRes = new SmlAttentionRes(sRecParsed);
                                            byte[] attMsg = new byte[0];
                                            if (attRes.IsValid())
                                            {
                                                
                                                // attentionSuccess turns true when any number read
                                                // equals one of the two fixed values, and stays true
                                                // for the rest of the call.
                                                if (attRes.GetAttNo(ref attentionResponseNo))
                                                {
                                                    if (attentionResponseNo == 0x8181C7C7FD00 || attentionResponseNo == 0x8181C7C7FD01)
                                                    {
                                                        attentionSuccess = true;
                                                    }
                                                    // Every number read is added to the list, while
                                                    // attentionResponseNo keeps only the last one.
                                                    attentionResponseNos.Add(attentionResponseNo);
                                                }
                                                attRes.GetServerId(ref serTmp);
                                                    
                                                if (attRes.GetServerId(ref serTmp))
                                                {
                                                    // The server id bytes are converted to a hex string
                                                    // for serverIDOfSMLFile, and a later attention
                                                    // response overwrites it.
                                                    serverIDOfSMLFile = Converter.UnsignedByteArrayToHexString(serTmp);
                                                }

                                                attRes.GetAttMsg(ref attMsg);
                                            }
                                            smlMessageType = (SML_MESSAGE_BODY_TYPE)messageIdentifier;
                                        }
                                        break;

                                    // SetProcPar requests are only walked; the result of
                                    // collectOnSetProcParReq is not passed on.
                                    case (uint)(SmlMessageIdentifiers.SML_SETPARREQ):
                                        collectOnSetProcParReq(sRecParsed);
                                        smlMessageType = (SML_MESSAGE_BODY_TYPE)messageIdentifier;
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
            
            // success already holds the result of collecting, so an exception during harvesting
            // still returns true.
            return success;
        }


        /// <summary>
        /// Depth-first walk over an SmlTree. Each node whose name equals the filter chosen from
        /// procParValueIS is turned into a Record and added to parTrees, with the SmlTree added to
        /// parTreeRecords at the same index. Every child tree in the child list is visited. Always
        /// returns false.
        /// </summary>
        public bool getNextParTrees(SmlTree smlTree, ArrayList parTrees, ArrayList parTreeRecords, ResponseValueOf procParValueIS)
        {
            bool ret = false;
            SmlChildList smlChildList = new SmlChildList();
            ulong name = 0;
            ulong filteredName = 0;

            ResponseValueOf _procParValueIS = procParValueIS;

            // Only LIST_OF_ALL_VISIBLE_DEVS sets a filter. For any other value filteredName stays
            // 0, so only nodes whose name is 0 are collected.
            switch (_procParValueIS)
            {
                case ResponseValueOf.LIST_OF_ALL_VISIBLE_DEVS:
                    filteredName = 0x8181C78204FF;
                    break;
            }

            // If GetName fails, the node's own check is skipped, but its children are still
            // visited below.
            if (smlTree.GetName(ref name) && name == filteredName)
            {
                SmlProcParValue smlPar = new SmlProcParValue();
                if (smlTree.IsValid())
                {
                    Record recParTree = new Record();
                    smlTree.ToRecord(recParTree);
                    parTrees.Add(recParTree);
                    parTreeRecords.Add(smlTree);

                    // Type, number and string of the value are read into locals only.
                    if (smlTree.GetValue(smlPar) && smlPar.IsValid())
                    {
                        SmlValue SmlVal = new SmlValue();
                        smlPar.GetParValue(SmlVal);
                        if (SmlVal.IsValid())
                        {
                            uint val1 = 0x00;
                            SmlVal.GetType(ref val1);

                            UInt64 value = 0;
                            SmlVal.GetUInt64(ref value);
                            byte[] byteArray = new byte[0];
                            SmlVal.GetString(ref byteArray);
                        }
                        Dispose(SmlVal);
                    }
                    Dispose(recParTree);
                }
                Dispose(smlPar);
            }


            // Recursion covers every index that GetTreeCount reports. A GetTreeEntry failure skips
            // that child only.
            if (smlTree.GetChildList(smlChildList))
            {

                int count = 0;
                if (smlChildList.GetTreeCount(ref count) && count > 0)
                {

                    for (int i = 0; i < count; i++)
                    {
                        SmlTree getProcParResCh = new SmlTree();
                        if (smlChildList.GetTreeEntry(getProcParResCh, i))
                        {
                            getNextParTrees(getProcParResCh, parTrees, parTreeRecords, procParValueIS);
                        }
                    }
                }
            }
            Dispose(smlChildList);

            return ret;
        }


        
        /// <summary>
        /// Finds in a SetProcPar request every parTree matching the LIST_OF_ALL_VISIBLE_DEVS filter
        /// and reads its value twice, then passes the values through getSmlValueOnType into locals.
        /// Nothing is read unless the request, its tree path and its tree are all valid. Always
        /// returns false.
        /// </summary>
        public bool collectOnSetProcParReq(Record sRecParsed)
        {
            bool ret = false;
            ArrayList parTrees = new ArrayList();
            ArrayList parTreeRecords = new ArrayList();

            SmlSetProcParReq sml_setprocparreq = new SmlSetProcParReq(sRecParsed);
            if (sml_setprocparreq.IsValid())
            {
                SmlTreePath treePath = new SmlTreePath();
                if (sml_setprocparreq.GetTreePath(ref treePath) && treePath.IsValid())
                { 
                    SmlTree tree = new SmlTree();
                    if (sml_setprocparreq.GetTree(ref tree))
                    {
                        // getNextParTrees fills both lists together, so the list positions
                        // correspond.
                        getNextParTrees(tree, parTrees, parTreeRecords, ResponseValueOf.LIST_OF_ALL_VISIBLE_DEVS);

                        // o pairs each SmlTree with the Record stored at the same position in
                        // parTrees, and the procParVal wrapper is built from that Record.
                        int o = 0;
                        foreach (SmlTree sTree in parTreeRecords)
                        {
                            if (sTree.IsValid())
                            {
                                SmlProcParValue sProcPar = new SmlProcParValue((Record)parTrees[o++]);
                                if (sTree.GetValue(sProcPar) && sProcPar.IsValid())
                                {
                                    SmlValue sValue = new SmlValue();
                                    if (sProcPar.GetParValue(sValue))
                                    {
                                        uint type = 0x00;
                                        if (sProcPar.GetType(ref type) && sValue.IsValid())
                                        {
                                            type = 0x00;
                                            if (sValue.GetType(ref type) && sValue.IsValid())
                                            {
                                                String strValue;
                                                type = 0x00;
                                                getSmlValueOnType(sValue, out strValue);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The second pass rebuilds an SmlTree from each stored Record instead of
                        // reusing the SmlTree objects.
                        foreach (Record sRecord in parTrees)
                        {	
                            SmlTree sTree = new SmlTree(sRecord);
                            Record rec = new Record();
                            sTree.ToRecord(rec);
                            if (sTree.IsValid())
                            {
                                SmlProcParValue sProcPar = new SmlProcParValue();
                                if (sTree.GetValue(sProcPar) && sProcPar.IsValid())
                                {
                                    SmlValue sValue = new SmlValue();
                                    if (sProcPar.GetParValue(sValue))
                                    {
                                        uint type = 0x00;
                                        sProcPar.GetType(ref type);

                                        if (sValue.IsValid())
                                        {
                                            type = 0x00;
                                            if (sValue.GetType(ref type) && sValue.IsValid())
                                            {
                                                String strValue;
                                                getSmlValueOnType(sValue, out strValue);
                                            }
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Finds the section matched by searchPattern_section and joins the name, version and
        /// active flag found inside it as name;version;active=flag. Parts that are missing are left
        /// out without placeholders, so a section with only a version V gives ";V". Returns null
        /// when the section is missing or none of the three values is found.
        /// </summary>
        private String getFirmwareList(XmlNode xsmlNode, String searchPattern_section)
        {
            StringBuilder sb = new StringBuilder();
            String searchPattern_firmwareName = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C78208FF\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" ItemIsTarget=\"true\"/></procParVal></parTree>";
            String searchPattern_firmwareVersion = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020000\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" ItemIsTarget=\"true\"/></procParVal></parTree>";
            String searchPattern_firmwareActive = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C7820EFF\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"bool\" ItemIsTarget=\"true\"/></procParVal></parTree>";

            // The section is searched anywhere below xsmlNode, and the three values are then
            // searched anywhere inside that section.
            XmlNode sectionNode = getXmlSmlNode(xsmlNode, searchPattern_section, true);
            if (sectionNode != null)
            {
                XmlNode valueNode = getXmlSmlNode(sectionNode, searchPattern_firmwareName, true);
                String name;
                String type;
                String value;
                // Name and version are data values, so their 0x hex is decoded with
                // Converter.HexStr2OctetStr. The flag is appended as RecordToXML wrote it, True or
                // False.
                if (valueNode != null && getXmlAttributes(valueNode, out name, out type, out value))
                {
                    sb.Append(Converter.HexStr2OctetStr(value));
                }

                valueNode = getXmlSmlNode(sectionNode, searchPattern_firmwareVersion, true);
                if (valueNode != null && getXmlAttributes(valueNode, out name, out type, out value))
                {
                    sb.Append(";" + Converter.HexStr2OctetStr(value));
                }

                valueNode = getXmlSmlNode(sectionNode, searchPattern_firmwareActive, true);
                if (valueNode != null && getXmlAttributes(valueNode, out name, out type, out value))
                {
                    sb.Append(";active=" + value);
                }
            }

            // An empty builder means nothing was found, which the caller tests as null.
            if (sb.Length <= 0)
            {
                return null;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Disposes and rebuilds only the raw decoder and parser used by SmlMsgParser. The pair
        /// used by SmlFileParser and the smltFiles list are kept.
        /// </summary>
        public void Reset()
        {
            Dispose(this.smltdec_raw);
            Dispose(smlp_raw);

            this.smltdec_raw = new SMLTdec(1);
            this.smlp_raw = new SMLP();
        }

        /// <summary>
        /// Wrapper that discards the message map and passes appendSMLSeq as false.
        /// </summary>
        public bool SmlMsgParser(byte[] byteStream, int count, out XmlDocument xmlDoc)
        {
            Dictionary<int, Record> smlMessageMap;
            bool success = SmlMsgParser(byteStream, count, out xmlDoc, out smlMessageMap, false);
            return success;
        }

        /// <summary>
        /// A count of 0 or less returns false with a null list, without calling the decoder.
        /// </summary>
        public bool SmlFileParser(byte[] byteStream, int count, out List<XmlDocument> xmlDocList)
        {
            if (count > 0)
            {
                Dictionary<int, Record> smlMessageMap;
                return SmlFileParser(byteStream, count, out xmlDocList, out smlMessageMap);
            }
            xmlDocList = null;
            return false;
        }

        /// <summary>
        /// Same guard as the overload above. Here the XML list is discarded and only the message
        /// map is handed back.
        /// </summary>
        public bool SmlFileParser(byte[] byteStream, int count, out Dictionary<int, Record> smlMsgMap)
        {
            if (count > 0)
            {
                List<XmlDocument> xmlDocList;
                return SmlFileParser(byteStream, count, out xmlDocList, out smlMsgMap);
            }
            smlMsgMap = null;
            return false;
        }

        /// <summary>
        /// Reduces each pending frame that began with a begin sequence to its Open response. On the
        /// first pass, while countOfOpen is still -1, the frame is parsed by a separate SML
        /// instance. The SmlMsgRawData of its first Open response is decoded from hex and prefixed
        /// with the begin sequence, and the result replaces the frame bytes. On later passes the
        /// frame is cut back to the stored length. Exceptions are swallowed.
        /// </summary>
        public void SmlFileParser_SaveSMLTOpenResp()
        {
            try
            {
                foreach (ByteStreamOfSmltFile entry in new List<ByteStreamOfSmltFile>(this.smltFiles))
                {
                    // Only incomplete frames that began with a begin sequence are changed. Pending
                    // data that never had a begin sequence is left as it is.
                    if (!entry.complete && entry.containsBeginSeq)
                    {
                        if (entry.countOfOpen < 0)
                        {
                            // The separate instance parses with its own decoder, parser and frame
                            // list, so this instance's fields are not involved.
                            SML smlx = new SML();
                            XmlNode fileAttMsg = null;
                            List<XmlDocument> xmlDocList;
                            smlx.SmlFileParser(entry.byteStream, entry.count, out xmlDocList);
                            if (xmlDocList != null)
                            {
                                foreach (XmlDocument xmlDoc in xmlDocList)
                                {
                                    XmlElement xmlRootNode = xmlDoc.DocumentElement;

                                    if (xmlRootNode == null)
                                    {
                                        break;
                                    }

                                    foreach (XmlNode xmlNode in xmlRootNode.ChildNodes)
                                    {
                                        UInt32 msgID;
                                        XmlNode msgBody;
                                        // getXSMLMsgBody gives the first recognised body of each
                                        // SmlMessage, and the first message whose body is an Open
                                        // response wins.
                                        if (SML.getXSMLMsgBody(xmlNode, out msgID, out msgBody) && msgID != 0 && msgID == (UInt32)(SmlMessageIdentifiers.SML_OPENRESPONSE))
                                        {
                                            fileAttMsg = xmlNode;
                                            break;
                                        }
                                    }
                                    // This break limits the search to the first document, whether
                                    // or not a match was found there.
                                    break;
                                }
                            }

                            if (fileAttMsg != null)
                            {
                                String searchPattern_Pattern = "<SmlMsgRawData Type=\"data\" ItemIsTarget=\"true\"/>";
                                XmlNode rawDataSectionNode = SML.getXmlSmlNode(fileAttMsg, searchPattern_Pattern, true);

                                if (rawDataSectionNode != null)
                                {
                                    String name;
                                    String type;
                                    String value;
                                    // The raw data is used only when name, type and value are all
                                    // present.
                                    if (SML.getXmlAttributes(rawDataSectionNode, out name, out type, out value) && name != null && type != null && value != null)
                                    {
                                        byte[] rawSMLMsg = Converter.HexStringToByteArray(value);

                                        // The new length is the raw message length plus the begin
                                        // sequence length. With a 4-byte begin sequence and 60 raw
                                        // bytes the buffer is 64 bytes, and countOfOpen records
                                        // 64.
                                        byte[] openSMLMsg = new byte[rawSMLMsg.Length + SmlTypes.SML_MSG_BEGIN_SEQ_BYTE.Length];

                                        System.Buffer.BlockCopy(SmlTypes.SML_MSG_BEGIN_SEQ_BYTE, 0, openSMLMsg, 0, SmlTypes.SML_MSG_BEGIN_SEQ_BYTE.Length);
                                        System.Buffer.BlockCopy(rawSMLMsg, 0, openSMLMsg, SmlTypes.SML_MSG_BEGIN_SEQ_BYTE.Length, rawSMLMsg.Length);
                                        entry.byteStream = openSMLMsg;
                                        entry.count = openSMLMsg.Length;
                                        entry.countOfOpen = openSMLMsg.Length;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The frame may have grown since the first pass. It is cut back to
                            // countOfOpen bytes, which drops everything after the Open response.
                            byte[] outPut = new byte[entry.countOfOpen];
                            System.Buffer.BlockCopy(entry.byteStream, 0, outPut, 0, outPut.Length);
                            entry.byteStream = outPut;
                            entry.count = outPut.Length;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decodes count bytes with the instance decoder and parser and turns each message into an
        /// SmlMessage element. An Open response after the first message starts a new SmlFile
        /// document, so a stream holding several Open-to-Close sessions gives one document per
        /// session. When Decode returns 2, the trailing bytes are parsed recursively as a further
        /// stream. Returns false when nothing was parsed or on any exception.
        /// </summary>
        public bool SmlFileParser(byte[] byteStream, int count, out List<XmlDocument> xmlDocs, out Dictionary<int, Record> smlMsgMap)
        {
            // Both outputs are reset first, so a failure never hands back values from an earlier
            // call.
            xmlDocs = null;
            smlMsgMap = null;
            try
            {
                if (xmlDocs == null)
                {
                    xmlDocs = new List<XmlDocument>();
                }
                byte[] rawData;
                // Only the first count bytes are decoded. A buffer of exactly count bytes is used
                // without copying.
                if (byteStream.Length > count)
                {
                    rawData = new byte[count];
                    System.Buffer.BlockCopy(byteStream, 0, rawData, 0, count);
                }
                else
                {
                    rawData = byteStream;
                }
                Record iFRecord = new Record();
                iFRecord.AppendDataPar("RawData", rawData);

                Msg iFMsg = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_IND);
                iFMsg.record.AppendRecordPar("IfRec", iFRecord);

                Record sRec2Parse = new Record();
                Record smlMsgOut = new Record();
                // The return value of Decode is kept, because a value of 2 triggers the parse of
                // the trailing bytes below.
                int ret = smltdec_tp.Decode(iFMsg, sRec2Parse, smlMsgOut);

                // This count is used only when Decode returns 2, as the length of the tail to
                // parse again.
                uint SmltFlags2Parse = smltdec_tp.GetRestCnt();

                smlMsgMap = new Dictionary<int, Record>();
                int outAmmuntList = 0;
                smlp_tp.SmlParser(smlMsgOut, smlMsgMap, ref outAmmuntList);

                // A stream with no parsed message returns false, and xmlDocs is then an empty list
                // rather than null.
                if (outAmmuntList > 0)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDocs.Add(xmlDoc);

                    // create XML-Document
                    xmlDoc.LoadXml("<SmlFile/>");
                    // firstEntry keeps an Open response at the very start from creating an empty
                    // extra document. The check runs only for messages whose header is valid.
                    bool firstEntry = true;
                    foreach (KeyValuePair<int, Record> kvp in smlMsgMap)
                    {
                        SmlMsgHeader smlMsgHeader = new SmlMsgHeader(kvp.Value);
                        if (smlMsgHeader.IsValid())
                        {
                            UInt32 messageIdentifier = 0x00;
                            smlMsgHeader.GetSmlMsgIdentifier(ref messageIdentifier);
                            switch (messageIdentifier)
                            {
                                case (uint)SmlMessageIdentifiers.SML_OPENRESPONSE:
                                    {
                                        if (!firstEntry)
                                        {
                                            // create xml SMLFile
                                            xmlDoc = new XmlDocument();
                                            xmlDocs.Add(xmlDoc);

                                            // create XML-Document
                                            xmlDoc.LoadXml("<SmlFile/>");
                                        }
                                    }
                                    break;
                            }
                        }

                        // Every message, including an Open response that began a new document, is
                        // added to the current document.
                        XmlNode root = xmlDoc.DocumentElement;

                        // create targetObject
                        XmlElement childMessageNode = xmlDoc.CreateElement("SmlMessage");

                        // attached to targetObject
                        root.AppendChild(childMessageNode);

                        RecordToXML(kvp.Value, childMessageNode, xmlDoc);
                        firstEntry = false;
                        // The records in smlMsgMap are disposed here after conversion, before the
                        // map is returned to the caller.
                        Dispose(kvp.Value);
                        Dispose(smlMsgHeader);
                    }
                    // Debug output sees only xmlDoc, the last document created, and any failure
                    // there is ignored, so it cannot change the result.
                    try
                    {
                        if (CommonData.VersionInfo.DEBUG_MODE && AllowDebugIfNecessary)
                        {
                            CommonResources.AppendSnifferRespMsgs(xmlDoc); 
                            if (CommonData.VersionInfo.DEBUG_MODE_SAVETOFILE)
                            {
                                string temptCfg = SML.PrettyPrintXML(xmlDoc, Encoding.Unicode);
                                System.IO.StreamWriter file = new System.IO.StreamWriter(@"C:\SmlFileParser_rsp.xml", true);
                                file.Write(temptCfg + "\r\n");
                                file.Close();
                            }
                        }
                    }
                    catch
                    {
                    }
                    Dispose(iFRecord);
                    Dispose(iFMsg);
                    Dispose(sRec2Parse);
                    Dispose(smlMsgOut);

                    // Example: with count 300 and a rest count of 40, bytes 260 to 299 of
                    // byteStream are parsed as a separate stream, and their documents are appended
                    // after those of this part.
                    if (ret == 2)
                    {
                        rawData = new byte[SmltFlags2Parse];
                        // The tail is taken from byteStream using count, which gives the same
                        // bytes as rawData because rawData is the first count bytes of byteStream.
                        System.Buffer.BlockCopy(byteStream, (count - (int)SmltFlags2Parse), rawData, 0, (int)SmltFlags2Parse);

                        List<XmlDocument> xmlDocsSubSMLFile;
                        Dictionary<int, Record> smlMsgMapSubSMLFile;
                        // Documents of the tail are added only when that parse succeeds. The
                        // message map of the tail is discarded.
                        if (SmlFileParser(rawData, (int)SmltFlags2Parse, out xmlDocsSubSMLFile, out smlMsgMapSubSMLFile) && xmlDocsSubSMLFile != null)
                        {
                            foreach (XmlDocument xmlDocsSubSMLFileItem in xmlDocsSubSMLFile)
                            {
                                xmlDocs.Add(xmlDocsSubSMLFileItem);
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encodes an SmlFile XML element into SML bytes, one frame per SmlMessage child. Header
        /// fields come from SmlMsgHeader, the body element name selects the message identifier and
        /// encoder call, and the body children become Record parameters through
        /// XMLToSMLAppendEntry. Each frame is added to byteStreams, and on success smlData is their
        /// concatenation. A missing transaction id is taken from transactionId_open or
        /// transactionId_close for Open and Close requests, otherwise 12 random bytes are used.
        /// </summary>
        public bool XMLToSML(XmlElement xmlElement, out byte[] smlData, out ArrayList byteStreams, byte[] transactionId_open, byte[] transactionId_close)
        {
            System.Text.Encoding myEncoding = Encoding.Default;

            bool success = false;

            SMLTenc _smltenc = smltenc;

            Record SmlData = new Record();

            smlData = null;
            byteStreams = new ArrayList();

            if (CommonData.VersionInfo.DEBUG_MODE)
            {
                String sPrettyXML = SML.PrettyPrintXML(xmlElement, Encoding.Unicode);
            }
            try
            {
                // Only an element named SmlFile is converted. Anything else returns false with an
                // empty byteStreams and a null smlData.
                if (xmlElement != null && xmlElement.Name == "SmlFile" && xmlElement.ChildNodes != null)
                {

                    foreach (XmlNode xmlSmlMsg in xmlElement.ChildNodes)
                    {
                        if (xmlSmlMsg.Name == "SmlMessage" && xmlSmlMsg.ChildNodes != null)
                        {
                            // Each SmlMessage gets new header and body records, and its
                            // transaction id, groupNo and abortOnError start as null, 0 and 0.
                            Record targetSmlMsg = new Record();
                            byte[] transactionId = null;

                            uint groupNo = 0;
                            uint abortOnError = 0;

                            Record targetMsg = new Record();
                            // Header before body: the values read from SmlMsgHeader are used only
                            // by a body element processed after it. A body that comes first is
                            // encoded with the defaults and a generated transaction id.
                            foreach (XmlNode xmlMessageNode in xmlSmlMsg.ChildNodes)
                            {
                                if (xmlMessageNode.Name == "SmlMsgHeader")
                                {
                                    XmlNode xmlMessageNodeSmlMsgHeader = xmlMessageNode;
                                    if (xmlMessageNodeSmlMsgHeader.ChildNodes != null)
                                    {

                                        // SmltFlags is added to the header record only here. The
                                        // body branch adds the other header fields but no
                                        // SmltFlags.
                                        targetSmlMsg.AppendUIntPar("SmltFlags", 0);

                                        foreach (XmlNode xmlSmlMessageNode in xmlMessageNodeSmlMsgHeader.ChildNodes)
                                        {
                                            if (xmlSmlMessageNode.Name == "transactionId")
                                            {
                                                if (xmlSmlMessageNode.Attributes != null)
                                                {
                                                    foreach (XmlNode xmlAttribute in xmlSmlMessageNode.Attributes)
                                                    {
                                                        String name = xmlAttribute.Name;
                                                        if (name == "Type")
                                                        {
                                                        }
                                                        else if (name == "Value")
                                                        {
                                                            // The Value text is converted with
                                                            // Converter.StringToByteArray, the same conversion
                                                            // XMLToSMLAppendEntry uses for data parameters.
                                                            transactionId = Converter.StringToByteArray(xmlAttribute.Value);
                                                            break;

                                                        }

                                                    }
                                                }
                                            }
                                            else if (xmlSmlMessageNode.Name == "groupNo")
                                            {
                                                if (xmlSmlMessageNode.Attributes != null)
                                                {
                                                    foreach (XmlNode xmlAttribute in xmlSmlMessageNode.Attributes)
                                                    {
                                                        String name = xmlAttribute.Name;
                                                        if (name == "Type")
                                                        {
                                                        }
                                                        else if (name == "Value")
                                                        {
                                                            // Convert.ToUInt32 takes decimal text only, so a 0x
                                                            // value throws here and ends the whole conversion
                                                            // through the outer catch.
                                                            groupNo = Convert.ToUInt32(xmlAttribute.Value);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (xmlSmlMessageNode.Name == "abortOnError")
                                            {
                                                if (xmlSmlMessageNode.Attributes != null)
                                                {
                                                    foreach (XmlNode xmlAttribute in xmlSmlMessageNode.Attributes)
                                                    {
                                                        String name = xmlAttribute.Name;

                                                        if (name == "Type")
                                                        {
                                                        }
                                                        else if (name == "Value")
                                                        {
                                                            // Same decimal-only parsing as for groupNo.
                                                            abortOnError = Convert.ToUInt32(xmlAttribute.Value);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    XmlNode xmlMessageNodeSmlMsgHeader = xmlMessageNode;
                                    if (xmlMessageNodeSmlMsgHeader.ChildNodes != null)
                                    {
                                        // Element names not in this list, including text and
                                        // comment nodes, leave the identifier at 0 and are
                                        // skipped.
                                        uint smlMessageIdentifier = 0x00;
                                        if (xmlMessageNodeSmlMsgHeader.Name == "SmlOpenReq")
                                        {
                                            // try to overwrite transaction ID 
                                            if (transactionId == null && transactionId_open != null)
                                            {
                                                // An id taken from the XML header wins over
                                                // transactionId_open, which is used only when the
                                                // header had none.
                                                transactionId = transactionId_open;
                                            }

                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_OPENREQUEST);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlOpenRes")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_OPENRESPONSE);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlCloseReq")
                                        {
                                            // The same rule applies to Close requests with
                                            // transactionId_close.
                                            if (transactionId == null && transactionId_close != null)
                                            {
                                                transactionId = transactionId_close;
                                            }

                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_CLOSEREQUEST);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlCloseRes")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_CLOSERESPONSE);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlSetProcParReq")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_SETPARREQ);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlGetProcParReq")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_GETPROCPARREQUEST);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlGetProcParRes")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_GETPROCPARRESPONSE);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlGetProfileReq")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_GETPROFILEPACKREQUEST);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlGetProfListRes")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_GETPROFILELISTRESPONSE);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlGetListReq")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_GETLISTREQUEST);
                                        }
                                        else if (xmlMessageNodeSmlMsgHeader.Name == "SmlGetListRes")
                                        {
                                            smlMessageIdentifier = (uint)(SmlMessageIdentifiers.SML_GETLISTRESPONSE);
                                        }

                                        // From here the identifier is known, so the header record
                                        // gets its fields and the body record gets SmltFlags
                                        // before the body children are added.
                                        if (smlMessageIdentifier != 0x00)
                                        {
                                            if (transactionId == null)
                                            {
                                                // generate transactionId
                                                transactionId = generateTransactionId(12);
                                            }
                                            // targetSmlMsg and targetMsg are shared by all body
                                            // elements of one SmlMessage, so a second body element
                                            // appends a second set of header fields to the same
                                            // records.
                                            targetSmlMsg.AppendDataPar("transactionId", transactionId);
                                            targetSmlMsg.AppendUIntPar("groupNo", groupNo);
                                            targetSmlMsg.AppendUIntPar("abortOnError", abortOnError);
                                            targetSmlMsg.AppendUIntPar("smlMsgIdentifier", smlMessageIdentifier);
                                            targetMsg.AppendUIntPar("SmltFlags", 0);

                                            // XMLToSMLAppendEntry adds one parameter per
                                            // attributed child of the body element, recursing into
                                            // record-typed children.
                                            if (XMLToSMLAppendEntry(xmlMessageNodeSmlMsgHeader, targetMsg))
                                            {
                                                success = true;
                                            }

                                            // success belongs to the whole call, not to one
                                            // message. Once one body has converted, later bodies
                                            // are encoded even when their own XMLToSMLAppendEntry
                                            // returned false.
                                            if (success == true)
                                            {
                                                // The shared output record is re-created before each
                                                // encode, so each frame starts from an empty
                                                // SmlData.
                                                SmlData.Create();
                                                int aa = -1;

                                                if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_OPENREQUEST)
                                                {
                                                    aa = _smltenc.Encode_Open_Request(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_OPENRESPONSE)
                                                {
                                                    aa = _smltenc.Encode_Open_Response(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_CLOSEREQUEST)
                                                {
                                                    aa = _smltenc.Encode_Close_Request(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_CLOSERESPONSE)
                                                {
                                                    aa = _smltenc.Encode_Close_Response(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_SETPARREQ)
                                                {
                                                    aa = _smltenc.Encode_SetProcPar_Request(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_GETPROCPARREQUEST)
                                                {
                                                    aa = _smltenc.Encode_GetProcPar_Request(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_GETPROCPARRESPONSE)
                                                {
                                                    aa = _smltenc.Encode_GetProcPar_Response(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_GETPROFILEPACKREQUEST)
                                                {
                                                    aa = _smltenc.Encode_GetProfile_Request(targetMsg, targetSmlMsg, SmlData, (int)SmlMessageIdentifiers.SML_GETPROFILEPACKREQUEST);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_GETPROFILELISTRESPONSE)
                                                {
                                                    aa = _smltenc.Encode_GetProfileList_Response(targetMsg, targetSmlMsg, SmlData);
                                                }

                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_GETLISTREQUEST)
                                                {
                                                    targetMsg.ToString2();
                                                    aa = _smltenc.Encode_GetList_Request(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                else if (smlMessageIdentifier == (uint)SmlMessageIdentifiers.SML_GETLISTRESPONSE)
                                                {
                                                    aa = _smltenc.Encode_GetList_Response(targetMsg, targetSmlMsg, SmlData);
                                                }
                                                // Only an encoder result of 0 produces a frame. Any
                                                // other result adds nothing to byteStreams and
                                                // leaves success unchanged.
                                                if (aa == 0)
                                                {
                                                    Msg msgSMLOpenResponse = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
                                                    RecordPar rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
                                                    RecordPar rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
                                                    Record rec = new Record();
                                                    rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
                                                    msgSMLOpenResponse.record.AppendRecordPar("IfRec", rec);
                                                    msgSMLOpenResponse.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
                                                    _smltenc.Encode(msgSMLOpenResponse);

                                                    // The frame is read from the Msg after Encode,
                                                    // exactly as the builders do. A null from getRawData
                                                    // is added as it is.
                                                    byteStreams.Add(getRawData(msgSMLOpenResponse));
                                                    Dispose(msgSMLOpenResponse);
                                                    Dispose(rPar);
                                                    Dispose(rPar_smltFlags);
                                                    Dispose(rec);
                                                    
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            Dispose(targetSmlMsg);
                            Dispose(targetMsg);
                        }
                    }
                }
            }
            catch
            {
                // After an exception the shared encoder is disposed and replaced and smlData is
                // set to null. Frames already in byteStreams stay there, and if success was
                // already true, smlData is rebuilt from them below.
                Dispose(_smltenc);
                smltenc = new SMLTenc();
                smlData = null;
            }
            
            Dispose(SmlData);
           
            // On success smlData holds all frames joined in message order.
            if (success)
            {
                smlData = Converter.ConcateByteArrays(byteStreams);
            }
            return success;
        }

        /// <summary>
        /// Without supplied ids, Open and Close requests whose XML header lacks a transactionId get
        /// 12 random bytes, like every other message.
        /// </summary>
        public bool XMLToSML(XmlElement xmlElement, out byte[] smlData, out ArrayList byteStreams)
        {
            bool sucess = this.XMLToSML(xmlElement, out smlData, out byteStreams, null, null);
            return sucess;
        }

        /// <summary>
        /// Turns each attributed child element of smlBody into one Record parameter named after the
        /// element. Type="record" recurses into a sub-record, and other Type values are mapped by
        /// strToSMLType and converted by strToSMLValue. Any exception stops the loop and returns
        /// false, and the parameters already appended stay in smlMsg.
        /// </summary>
        private static bool XMLToSMLAppendEntry(XmlNode smlBody, Record smlMsg)
        {
            _ = System.Text.Encoding.Default;
            bool success = true;
            try
            {
                foreach (XmlNode smlEntry in smlBody.ChildNodes)
                {
                    // Children without attributes are ignored, as are attributes other than Type
                    // and Value.
                    if (smlEntry.Attributes != null && smlEntry.Attributes.Count > 0)
                    {
                        String type = null;
                        String value = null;

                        foreach (XmlNode xmlAttribute in smlEntry.Attributes)
                        {
                            switch (xmlAttribute.Name)
                            {
                                case "Type":
                                    type = xmlAttribute.Value;
                                    break;
                                case "Value":
                                    value = xmlAttribute.Value;
                                    break;
                            }
                        }
                        // The sub-record is filled recursively before it is appended. An exception
                        // inside the recursion is caught there, so the remaining siblings here are
                        // still processed.
                        if (type == "record")
                        {
                            Record subItem = new Record();
                            
                            XMLToSMLAppendEntry(smlEntry, subItem);
                            smlMsg.AppendRecordPar(smlEntry.Name, subItem);
                            Dispose(subItem);
                        }
                        else
                        {
                            // An unrecognised Type maps to IF_RECORDPAR_TYPE_UNKNOWN, for which
                            // strToSMLValue appends nothing. A missing Value on a numeric type
                            // throws when its text is examined.
                            RecordParTypes recordType = strToSMLType(type);
                            SML.strToSMLValue(value, recordType, smlEntry.Name, smlMsg);
                        }
                    }
                }
            }
            catch
            {
                smlMsg = null;
                success = false;
            }
            return success;
        }

        #region helper

        /// <summary>
        /// Fills count bytes from RNGCryptoServiceProvider and, unless the range is the full 0 to
        /// 255, scales each byte into [min, max]. Example: min 0x30 and max 0x39 give div 25.6. A
        /// raw byte of 200 gives 7.8, plus 48 is 55.8, truncated to 0x37. A raw byte of 255 gives
        /// 9.96, plus 48 is 57.96, truncated to 0x39, so max is still reached.
        /// </summary>
        public static byte[] GetRandomNumbers(int count, byte min, byte max)
        {
            RNGCryptoServiceProvider rnd = new RNGCryptoServiceProvider();
            byte[] bytes = new byte[count];

            rnd.GetBytes(bytes);

            // div is the number of raw byte values that map to one output value, 256 divided by
            // the size of the range.
            double div = (256f / (float)(max - min + 1));

            // For the full range the bytes are returned as generated, without the division.
            if (min > 0 || max < 255)
            {
                for (int i = 0; i < count; i++)
                {
                    bytes[i] = (byte)((bytes[i] / div) + min);
                }
            }
            return bytes;
        }

        /// <summary>
        /// The full range 0x00 to 0xFF means the bytes are returned unscaled.
        /// </summary>
        public static byte[] generateTransactionId(int count)
        {
            return SML.GetRandomNumbers(count, 0x00, 0xFF);
        }

        /// <summary>
        /// Same as the five-argument overload, with the ItemIsTarget result discarded.
        /// </summary>
        public static bool getXmlAttributes(XmlNode xmlElement, out String name, out String type, out String value)
        {
            bool dummy;
            return SML.getXmlAttributes(xmlElement, out name, out type, out value, out dummy);
        }

        /// <summary>
        /// Reads an element's name and its Type, Value and ItemIsTarget attributes. Absent
        /// attributes leave type and value null and itemIsTarget false, and only the exact text
        /// "true" sets itemIsTarget. Returns false, with name null, for a null node or a node
        /// without an attribute collection, such as a text node. An element with no attributes
        /// still returns true with its name.
        /// </summary>
        public static bool getXmlAttributes(XmlNode xmlElement, out String name, out String type, out String value, out bool itemIsTarget)
        {
            name = null;
            type = null;
            value = null;
            itemIsTarget = false;

            if (xmlElement != null && xmlElement.Attributes != null)
            {
                name = xmlElement.Name;
                foreach (XmlNode xmlAttribute in xmlElement.Attributes)
                {
                    if (xmlAttribute.Name == "Type")
                    {
                        type = xmlAttribute.Value;
                    }
                    else if (xmlAttribute.Name == "Value")
                    {
                        value = xmlAttribute.Value;
                    }
                    else if (xmlAttribute.Name == "ItemIsTarget" && xmlAttribute.Value == "true")
                    {
                        // Any other text, such as "True" or "1", leaves itemIsTarget false.
                        itemIsTarget = true;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Given an SmlMessage element, returns the first child other than SmlMsgHeader whose name
        /// is one of eight known body names, together with its message identifier. Any other node,
        /// or a message without such a child, gives false with msgId 0 and a null body. Some body
        /// names that XMLToSML accepts, such as SmlGetListReq, are not among the eight.
        /// </summary>
        public static bool getXSMLMsgBody(XmlNode xmlElement, out UInt32 msgId, out XmlNode locatedXmlElement)
        {
            bool success = false;
            msgId = 0x00;
            locatedXmlElement = null;

            try
            {
                String xmlElementName;
                String type;
                String value;

                // getXmlAttributes returns false for a node without attributes, so text nodes are
                // rejected before the name is compared.
                if (xmlElement != null && SML.getXmlAttributes(xmlElement, out xmlElementName, out type, out value) && xmlElementName != null && xmlElementName == "SmlMessage" && xmlElement.ChildNodes != null)
                {
                    foreach (XmlNode serchSMLMsg in xmlElement.ChildNodes)
                    {
                        // The header is skipped wherever it stands among the children.
                        if (serchSMLMsg.Name == "SmlMsgHeader")
                        {
                        }
                        else
                        {
                            XmlNode searchMessageNode = serchSMLMsg;

                            if (searchMessageNode.ChildNodes != null)
                            {
                                if (searchMessageNode.Name == "SmlAttentionRes")
                                {
                                    msgId = (UInt32)SmlMessageIdentifiers.SML_ATTENTIONRESPONSE;
                                }
                                else if (searchMessageNode.Name == "SmlOpenReq")
                                {
                                    msgId = (uint)SmlMessageIdentifiers.SML_OPENREQUEST;
                                }
                                else if (searchMessageNode.Name == "SmlOpenRes")
                                {
                                    msgId = (uint)SmlMessageIdentifiers.SML_OPENRESPONSE;
                                }
                                else if (searchMessageNode.Name == "SmlCloseReq")
                                {
                                    msgId = (uint)SmlMessageIdentifiers.SML_CLOSEREQUEST;
                                }
                                else if (searchMessageNode.Name == "SmlCloseRes")
                                {
                                    msgId = (uint)SmlMessageIdentifiers.SML_CLOSERESPONSE;
                                }
                                else if (searchMessageNode.Name == "SmlSetProcParReq")
                                {
                                    msgId = (uint)SmlMessageIdentifiers.SML_SETPARREQ;
                                }
                                else if (searchMessageNode.Name == "SmlGetProcParReq")
                                {
                                    msgId = (uint)SmlMessageIdentifiers.SML_GETPROCPARREQUEST;
                                }
                                else if (searchMessageNode.Name == "SmlGetProcParRes")
                                {
                                    msgId = (uint)SmlMessageIdentifiers.SML_GETPROCPARRESPONSE;
                                }

                                // An unrecognised child leaves msgId at 0, and the scan moves on
                                // to the next child.
                                if (msgId != 0)
                                {
                                    success = true;

                                    locatedXmlElement = searchMessageNode;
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
            return success;
        }

        /// <summary>
        /// Runs the matcher with a new allreadyMatched list and returns the matched node only when
        /// an element flagged ItemIsTarget was reached. A pattern without any target, or a failed
        /// match, gives null.
        /// </summary>
        public static XmlNode getXmlSmlNode(XmlNode xmlToSearch, XmlNode xmlSearchPattern)
        {
            bool targetFound = false;
            bool chainBroken = false;
            ArrayList allreadyMatched;

            allreadyMatched = new ArrayList();

            XmlNode xmlFoundElement = getXmlSmlNode(xmlToSearch, xmlSearchPattern, out targetFound, out chainBroken, allreadyMatched);
            if (targetFound)
            {
                return xmlFoundElement;
            }
            return null;
        }

        /// <summary>
        /// Contains search: when the pattern does not match at xmlToSearch itself, each child
        /// subtree is tried depth-first in document order, and the first hit is returned.
        /// </summary>
        public static XmlNode getXmlSmlNode(XmlNode xmlToSearch, XmlNode xmlSearchPattern, Boolean searchMethodContains)
        {
            XmlNode xmlFoundElement = getXmlSmlNode(xmlToSearch, xmlSearchPattern);

            if (searchMethodContains && xmlFoundElement == null)
            {
                foreach (XmlNode child in xmlToSearch.ChildNodes)
                {
                    xmlFoundElement = getXmlSmlNode(child, xmlSearchPattern, searchMethodContains);

                    if (xmlFoundElement != null)
                    {
                        break;
                    }
                }
            }

            return xmlFoundElement;
        }

        /// <summary>
        /// Parses the pattern text into its own document and then searches as the node overloads
        /// do. Malformed pattern text, or any exception during the search, returns null.
        /// </summary>
        public static XmlNode getXmlSmlNode(XmlNode xmlToSearch, String searchPattern, Boolean searchMethodContains)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With XmlResolver set to null, LoadXml does not resolve external references in the
            // pattern text.
            xmldoc.XmlResolver = null;
            XmlNode xmlTargetElement = null;
            try
            {
                xmldoc.LoadXml(searchPattern);
                XmlElement xmlSearchPattern = xmldoc.DocumentElement;

                xmlTargetElement = SML.getXmlSmlNode(xmlToSearch, xmlSearchPattern);


                // The contains fallback calls the node overload on each child, and each of those
                // calls starts with its own new allreadyMatched list.
                if (searchMethodContains && xmlTargetElement == null)
                {
                    foreach (XmlNode child in xmlToSearch.ChildNodes)
                    {
                        xmlTargetElement = SML.getXmlSmlNode(child, xmlSearchPattern, searchMethodContains);
                        if (xmlTargetElement != null)
                        {
                            break;
                        }

                    }
                }
            }
            catch
            {

            }

            return xmlTargetElement;
        }

        /// <summary>
        /// Allows to search a subtile within an XML tree by match an XML-Element-Pattern
        /// </summary>
        /// <param name="xmlElement"></param>
        /// <param name="xmlSearchPattern"></param>
        /// <param name="targetFound"></param>
        /// <param name="chainBroken"></param>
        /// <param name="allreadyMatched"></param>
        /// <returns> XmlNode that matches the target of the pattern </returns>
        private static XmlNode getXmlSmlNode(XmlNode xmlElement, XmlNode xmlSearchPattern, out bool targetFound, out bool chainBroken, ArrayList allreadyMatched)
        {
            // Matching rules: names must be equal, and a Type or Value given in the pattern must
            // equal the element's. A pattern flagged ItemIsTarget returns the element with
            // targetFound set. A pattern with children is matched child by child against the
            // element's children, and a pattern leaf without a target simply returns the element.
            // allreadyMatched records element and pattern nodes already used, so no element is
            // matched twice in one attempt.
            targetFound = false;
            chainBroken = false;
            if (xmlElement != null && xmlSearchPattern != null)
            {
                // A pattern node without attributes, such as a text node or an element like <x/>,
                // matches nothing, unless it is named SmlMessage.
                if (xmlSearchPattern.Name == "SmlMessage" || (xmlSearchPattern.Attributes != null && xmlSearchPattern.Attributes.Count > 0))
                {
                    String xmlElementName = null;
                    String xmlElementType = null;
                    String xmlElementValue = null;
                    String searchPatternElementName = null;
                    String searchPatternElementType = null;
                    String searchPatternElementValue = null;
                    Boolean targetFoundSearchPattern = false;

                    // Reaching an SmlMessage clears allreadyMatched, so nodes used in one message
                    // can match again in the next.
                    if (xmlElement.Name == "SmlMessage")
                    {
                        allreadyMatched.Clear();
                    }

                    searchPatternElementName = xmlSearchPattern.Name;

                    Boolean itemIsTarget;
                    SML.getXmlAttributes(xmlElement, out xmlElementName, out xmlElementType, out xmlElementValue, out itemIsTarget);
                    // The pattern's own ItemIsTarget goes into targetFoundSearchPattern. The
                    // element's ItemIsTarget is read but does not affect the match.
                    SML.getXmlAttributes(xmlSearchPattern, out searchPatternElementName, out searchPatternElementType, out searchPatternElementValue, out targetFoundSearchPattern);

                    if (xmlElementName != null && searchPatternElementName != null && xmlElementName == searchPatternElementName)
                    {
                        if (searchPatternElementType != null)
                        {
                            // Type Mismatch
                            if (xmlElementType == null || xmlElementType != searchPatternElementType)
                            {
                                // A mismatch sets chainBroken only when this pattern node has not
                                // matched before, and the caller then abandons the whole parent
                                // match instead of trying later siblings. Within one attempt, the
                                // first element with the pattern's name therefore decides. If its
                                // Type or Value differs, the match fails even if a later sibling
                                // would fit.
                                if (!allreadyMatched.Contains(xmlSearchPattern))
                                {
                                    chainBroken = true;
                                }
                                return null;
                            }
                        }
                        if (searchPatternElementValue != null)
                        {
                            // value Mismatch
                            if (xmlElementValue == null || xmlElementValue != searchPatternElementValue)
                            {
                                if (!allreadyMatched.Contains(xmlSearchPattern))
                                {
                                    chainBroken = true;
                                }
                                return null;
                            }
                        }

                        // target reached
                        if (targetFoundSearchPattern)
                        {
                            // An element already in allreadyMatched is not returned again as a
                            // target. The method then goes on as for a pattern without a target.
                            if (!allreadyMatched.Contains(xmlElement))
                            {
                                targetFound = true;
                                return xmlElement;
                            }
                        }

                        // Before descending, element and pattern are recorded as a pair, but only
                        // if neither of them was recorded before.
                        if (xmlSearchPattern.HasChildNodes)
                        {
                            if (!allreadyMatched.Contains(xmlElement))
                            {
                                if (!allreadyMatched.Contains(xmlSearchPattern))
                                {
                                    allreadyMatched.Add(xmlElement);
                                    allreadyMatched.Add(xmlSearchPattern);
                                }
                            }
                            // An element with no children cannot satisfy a pattern that has
                            // children, which is why the else branch returns null.
                            if (xmlElement.HasChildNodes)
                            {
                                // Each pattern child is tried against every element child not yet
                                // matched. The first result with targetFound set ends the search,
                                // and a broken chain aborts it. Other non-null results only mark
                                // the element child as matched, so a later pattern child cannot
                                // reuse it.
                                foreach (XmlNode searchChildern in xmlSearchPattern.ChildNodes)
                                {
                                    searchPatternElementName = null;
                                    searchPatternElementType = null;
                                    searchPatternElementValue = null;
                                    SML.getXmlAttributes(searchChildern, out searchPatternElementName, out searchPatternElementType, out searchPatternElementValue, out targetFoundSearchPattern);

                                    foreach (XmlNode subChildren in xmlElement.ChildNodes)
                                    {
                                        XmlNode reultXmlElement = null;
                                        if (!allreadyMatched.Contains(subChildren))
                                        {
                                           // The recursive call overwrites targetFound and
                                           // chainBroken for this level, so only the last
                                           // attempt's flags are seen after the loops.
                                           reultXmlElement = SML.getXmlSmlNode(subChildren, searchChildern, out targetFound, out chainBroken, allreadyMatched);
                                            if (chainBroken)
                                            {
                                                chainBroken = true;
                                                return null;
                                            }
                                            else
                                            {
                                                xmlElementName = null;
                                                xmlElementType = null;
                                                xmlElementValue = null;
                                                SML.getXmlAttributes(subChildren, out xmlElementName, out xmlElementType, out xmlElementValue, out itemIsTarget);
                                            }

                                            if (reultXmlElement != null)
                                            {

                                                if (!allreadyMatched.Contains(subChildren))
                                                {
                                                    allreadyMatched.Add(subChildren);
                                                }
                                                if (targetFound)
                                                {
                                                    targetFound = true;
                                                    return reultXmlElement;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // Reached when the pattern has children but the element has none.
                                return null;
                            }
                        }
                        else
                        {
                            // Leaf pattern without a target: the element counts as matched and is
                            // returned with targetFound false, so the caller marks it and moves on
                            // to the next pattern child.
                            if (!allreadyMatched.Contains(xmlElement) && !allreadyMatched.Contains(xmlSearchPattern))
                            {

                                allreadyMatched.Add(xmlElement);
                                allreadyMatched.Add(xmlSearchPattern);

                            }
                            return xmlElement;
                        }
                    }
                    else
                    {
                        // On a name mismatch, SmlMessage and SmlFile containers are searched child
                        // by child with the same pattern. subChainBroken is ignored, so a failing
                        // message does not stop the search of the next one. Any other mismatching
                        // element returns null without setting chainBroken.
                        if (xmlElementName != null && (xmlElementName == "SmlMessage" || xmlElementName == "SmlFile"))
                        {
                            if (xmlElement.ChildNodes != null)
                            {
                                XmlNode reultXmlElement = null;

                                foreach (XmlNode subChildren in xmlElement.ChildNodes)
                                {
                                    bool subChainBroken;
                                    reultXmlElement = SML.getXmlSmlNode(subChildren, xmlSearchPattern, out targetFound, out subChainBroken, allreadyMatched);
                                    if (reultXmlElement != null)
                                    {
                                        if (targetFound)
                                        {
                                            
                                            return reultXmlElement;
                                        }
                                    }
                                }
                            }
                        }
                            // A container search without a target, and any other name mismatch,
                            // end here with null.
                            return null;
                     }
                }
            }
            return null;
        }
        #endregion helper




        #region file handling

        /// <summary>
        /// Drops every entry still marked incomplete. It iterates a copy because entries are
        /// removed from the list during the walk.
        /// </summary>
        private void removeUnfinishedSmltFiles(List<ByteStreamOfSmltFile> smltFiles)
        {
            foreach (ByteStreamOfSmltFile file in new List<ByteStreamOfSmltFile>(smltFiles))
            {
                if (file.complete == false)
                {
                    smltFiles.Remove(file);
                }
            }
        }

        /// <summary>
        /// Splits the received bytes into transport files
        /// </summary>
        /// <param name="bytes"> received bytes</param>
        /// <param name="offset"> offset of the input byte-array</param>
        /// <param name="count"> end of the byte-array</param>
        /// <param name="smltFiles"> collected files </param>
        /// <returns> true if a complete file was found</returns>
        private bool ByteStreamToSmltFiles(byte[] bytes, int offset, int count, ref List<ByteStreamOfSmltFile> smltFiles)
        {
            // fill up temporary-file....
            
            int countOfBytesInputSmlFile = count - offset;
            // success reports whether this call completed at least one frame. Adding or extending
            // an incomplete frame does not set it.
            bool success = false;

            int start = offset;
           
            int countOfOpen = -1;
            int countOfClose =-1;

            ByteStreamOfSmltFile smltFileEntry = null;

            // prevBytes starts as the new bytes alone. If a pending entry exists, it becomes that
            // entry's bytes followed by the new count bytes, and the entry's countOfOpen and
            // countOfClose are carried over. Example: a pending 40-byte frame and 25 new bytes
            // give a 65-byte buffer, which is scanned from the start.
            byte[] prevBytes=bytes;

            // Only the first incomplete entry is joined with the new bytes.
            foreach (ByteStreamOfSmltFile entry in smltFiles)
            {
                if (entry.complete == false)
                {
                    prevBytes = new byte[entry.count + count];
                    System.Buffer.BlockCopy(entry.byteStream, 0, prevBytes, 0, entry.count);
                    System.Buffer.BlockCopy(bytes, 0, prevBytes, entry.count, count);
                    countOfBytesInputSmlFile = entry.count + count;
                    countOfOpen = entry.countOfOpen;
                    countOfClose = entry.countOfClose;
                    break;
                }
            }

            // Each pass searches for the next begin and end sequence from start. Begin before end
            // gives a frame that is complete only if all its bytes are present. Begin without end
            // starts a new pending frame, end without begin drops the pending frames, and neither
            // adds the bytes to pending data. When an end comes before the next begin, the pass
            // adds nothing and start moves on.
            while (start < countOfBytesInputSmlFile)
            {
                int seqFoundIndex = -1;

                // search '1B1B1B1B'
                int beginSMLMsgIndex = Converter.IndexOf(prevBytes, SmlTypes.SML_MSG_BEGIN_SEQ_BYTE, start);
                // search end sequence
                int endSMLMsgIndex = Converter.IndexOf(prevBytes, SmlTypes.SML_MSG_END_SEQ_BYTE, start);

                // index behind the end sequence and its trailer
                int thistime = (endSMLMsgIndex + SmlTypes.SML_MSG_END_SEQ_BYTE.Length + 3);

                // thistime is the index just past the end sequence and three trailer bytes. With
                // the end sequence at index 100 and a 5-byte end sequence, it is 108.
                if (beginSMLMsgIndex > -1)
                {
                    // A new entry is made for every begin sequence found, but it is added to
                    // smltFiles only in the two branches below.
                    smltFileEntry = new ByteStreamOfSmltFile();

                    smltFileEntry.containsBeginSeq = true;
                    if (endSMLMsgIndex > -1)
                    {
                        // Only when begin comes before end is a frame cut out here. A begin after
                        // the end adds nothing in this pass.
                        if (beginSMLMsgIndex < endSMLMsgIndex)
                        {
                            // remove unfinished files...
                            removeUnfinishedSmltFiles(smltFiles);

                            // Pending entries were removed just before this, so the bytes merged
                            // into prevBytes now live only in the new entry. Frame length example:
                            // begin at 10 and thistime 108 with offset 0 give a 98-byte frame.
                            int countOfSmlFile = thistime + offset - beginSMLMsgIndex;

                            // When the input holds fewer bytes than the computed length, the entry
                            // is not marked complete and its length is set to the input length.
                            if (countOfBytesInputSmlFile < countOfSmlFile)
                            {
                                countOfSmlFile = countOfBytesInputSmlFile;
                            }
                            else
                            {

                                // Only here does a frame become complete and make the method
                                // return true.
                                smltFileEntry.complete = true;
                                success = true;
                            }
                            // SML-MSG should be added..                            
                            byte[] tmp = new byte[countOfSmlFile];
                            System.Buffer.BlockCopy(prevBytes, beginSMLMsgIndex, tmp, 0, countOfSmlFile);
                            smltFileEntry.byteStream = tmp;
                            smltFileEntry.count = tmp.Length;

                            smltFiles.Add(smltFileEntry);

                        }
                    }
                    else
                    {
                        // remove unfinished files...
                        removeUnfinishedSmltFiles(smltFiles);
                        // Begin without end: everything from the begin index to the end of the
                        // buffer becomes the new pending frame, with countOfOpen and countOfClose
                        // carried from the previous pending entry, or -1.
                        int countOfSmlFile = countOfBytesInputSmlFile - beginSMLMsgIndex;
                        byte[] tmp = new byte[countOfSmlFile];
                        System.Buffer.BlockCopy(prevBytes, beginSMLMsgIndex, tmp, 0, countOfSmlFile);
                        smltFileEntry.byteStream = tmp;
                        smltFileEntry.count = countOfSmlFile;
                        smltFileEntry.countOfOpen = countOfOpen;
                        smltFileEntry.countOfClose = countOfClose;
                        smltFiles.Add(smltFileEntry);
                    }
                }
                else if (endSMLMsgIndex > -1)
                {
                    // remove unfinished files...
                    removeUnfinishedSmltFiles(smltFiles);
                }
                else
                {
                    // add Missing Sequences at the beginning...
                    bool bytesWasCopied = false;

                    // Neither sequence was found, so the first pending entry takes over the whole
                    // merged buffer.
                    foreach (ByteStreamOfSmltFile entry in smltFiles)
                    {
                        if (entry.complete == false)
                        {
                            entry.byteStream = prevBytes;
                            entry.count = countOfBytesInputSmlFile;
                            bytesWasCopied = true;
                            break;
                        }
                    }

                    // With no pending entry, a new entry without containsBeginSeq is created from
                    // the input. The bytes are copied only when the buffer is longer than the
                    // counted bytes.
                    if (bytesWasCopied == false)
                    {
                        smltFileEntry = new ByteStreamOfSmltFile();
                        if (countOfBytesInputSmlFile < prevBytes.Length)
                        {
                            byte[] tmp = new byte[countOfBytesInputSmlFile];
                            System.Buffer.BlockCopy(prevBytes, 0, tmp, 0, countOfBytesInputSmlFile);
                            smltFileEntry.byteStream = tmp;
                        }
                        else
                        {
                            smltFileEntry.byteStream = prevBytes;
                        }

                        smltFileEntry.count = countOfBytesInputSmlFile;
                        smltFiles.Add(smltFileEntry);
                    }

                    // Setting seqFoundIndex to the input length ends the loop after this pass.
                    seqFoundIndex = countOfBytesInputSmlFile;
                }

                // seach next BEGIN-Index
                if (seqFoundIndex == -1)
                {
                    // Without an end sequence the rest of the input has been handled. Otherwise
                    // scanning resumes at the later of the begin index and thistime. For begin 10
                    // and thistime 108, start becomes 108.
                    if (endSMLMsgIndex == -1)
                    {
                        start = countOfBytesInputSmlFile;
                    }
                    else
                    {
                        start = Math.Max(beginSMLMsgIndex, thistime);
                    }
                }
                else
                {
                    start = seqFoundIndex;
                }
            }

            return success;
        }

       

        /// <summary>
        /// One frame being collected. byteStream holds count valid bytes, starting at a begin
        /// sequence when containsBeginSeq is set, and complete marks a frame whose end trailer was
        /// present. countOfOpen, -1 until set, is the length that SmlFileParser_SaveSMLTOpenResp
        /// cuts a pending frame back to, and ByteStreamToSmltFiles carries it and countOfClose from
        /// one pending entry to the next.
        /// </summary>
        protected class ByteStreamOfSmltFile
        {
            public byte[] byteStream;
            public int count;
            public bool containsBeginSeq;
            public bool complete;
            public int countOfOpen = -1;
            public int countOfClose = -1;
            /// <summary>
            /// Shallow copy: the new entry shares the same byteStream array.
            /// </summary>
            public ByteStreamOfSmltFile(ByteStreamOfSmltFile bsosf)
            {
                this.byteStream = bsosf.byteStream;
                this.count = bsosf.count;
                this.containsBeginSeq = bsosf.containsBeginSeq;
                this.complete = bsosf.complete;
                this.countOfOpen = bsosf.countOfOpen;
                this.countOfClose = bsosf.countOfClose;
            }

            public ByteStreamOfSmltFile()
            {
            }
        }

#endregion

        #region helper

        /// <summary>
        /// Disposal that ignores null, so callers can pass parameters or records that may not have
        /// been created.
        /// </summary>
        public static void Dispose(IDisposable obj)
        {
            if (obj != null)
            {
                obj.Dispose();
            }
        }

        /// <summary>
        /// Accepts a path entry stored either as UInt64 or as a hex string and returns its numeric
        /// value. Any other type, such as a boxed int, returns false with 0. A null argument throws
        /// NullReferenceException at GetType.
        /// </summary>
        private Boolean getULongObisNo(Object Obisnumber, out UInt64 ObisnoValue)
        {
            ObisnoValue = 0;
            switch (Obisnumber.GetType().ToString())
            {
                case "System.UInt64":
                    ObisnoValue = (UInt64)Obisnumber;
                    break;
                case "System.String":
                    ObisnoValue = Converter.HexStringToULong((String)Obisnumber);
                    break;
                default:
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Adds a parTree with parName and procParVal to child_List only when appendProcParValue
        /// succeeds. A null or empty value succeeds with nothing appended, so that child gets an
        /// empty procParVal record.
        /// </summary>
        Boolean childListAppendParTree(Record child_List, ArrayList pathEntry, ulong parName, String value)
        {
            bool success = false;

            Record procParValueList = new Record();
            
            // The value is typed from pathEntry and parName, exactly as for the parent parameter.
            if (appendProcParValue(ref procParValueList, pathEntry, parName, value))
            {
                Record parTree = new Record();
                parTree.AppendUInt64Par("parName", parName);
                parTree.AppendRecordPar("procParVal", procParValueList);
                child_List.AppendRecordPar("parTree", parTree);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Encodes a value string into procParVal according to the tag getSMLType derives from the
        /// path and parName. Plain values use type 1 and time values type 4, followed by the value
        /// parameter. Null or empty text and SMLTyp_NotNecessary return true without appending.
        /// Parse failures, unknown and entry types, bool text other than true or false, and a null
        /// tag from an empty path return false.
        /// </summary>
        bool appendProcParValue(ref Record procParVal, ArrayList pathEntry, ulong parName, String value)
        {
            bool success = false;
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

            try
            {
                String newValue = value;
                // Empty input counts as success, so callers treat a parameter without a value as
                // valid.
                if (newValue == null || newValue.Length == 0)
                {
                    success = true;
                }
                else
                {
                    String type;

                    // newValue is passed by ref, so for IP parameters the text encoded below is
                    // the form rewritten by getSMLTypeHelper.
                    if ((type = getSMLType(pathEntry, parName, ref newValue)) != null)
                    {
                        switch (type)
                        {
                            // Octet strings are sent as the bytes that Converter.StringToByteArray
                            // makes from the text.
                            case SML.SMLTyp_OCTSTR:
                                procParVal.AppendUIntPar("type", 1);
                                procParVal.AppendDataPar("value", Converter.StringToByteArray(newValue));
                                success = true;
                                break;

                            // NotNecessary leaves procParVal unchanged and still reports success.
                            case SML.SMLTyp_NotNecessary:
                                success = true;
                                break;

                            case SML.SMLTyp_Bool:
                                {
                                    try
                                    {
                                        procParVal.AppendUIntPar("type", 1);
                                        bool value2 = false;
                                        // The comparison ignores case, so "TRUE", "True" and
                                        // "true" all give true. Any other text leaves type 1
                                        // appended without a value and returns false.
                                        if (newValue.ToLower().Equals(bool.TrueString.ToLower()))
                                        {
                                            value2 = true;
                                            procParVal.AppendBoolPar("value", value2);
                                            success = true;
                                        }
                                        else if (newValue.ToLower().Equals(bool.FalseString.ToLower()))
                                        {
                                            value2 = false;
                                            procParVal.AppendBoolPar("value", value2);
                                            success = true;

                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                break;

                            // In the numeric cases type is appended before the text is parsed, so
                            // a parse failure leaves a lone type field and returns false.
                            case SML.SMLTyp_SInt:
                                try
                                {
                                    procParVal.AppendUIntPar("type", 1);
                                    procParVal.AppendSIntPar("value", System.Convert.ToInt32(newValue));
                                    success = true;
                                }
                                catch
                                {
                                }
                                break;

                            case SML.SMLTyp_SInt64:
                                try
                                {
                                    procParVal.AppendUIntPar("type", 1);
                                    procParVal.AppendSInt64Par("value", System.Convert.ToInt64(newValue));
                                    success = true;
                                }
                                catch
                                {
                                }
                                break;

                            case SML.SMLTyp_UInt:
                                try
                                {
                                    procParVal.AppendUIntPar("type", 1);
                                    procParVal.AppendUIntPar("value", System.Convert.ToUInt32(newValue));
                                    success = true;
                                }
                                catch
                                {
                                }
                                break;

                            case SML.SMLTyp_UInt64: 
                                try
                                {
                                    procParVal.AppendUIntPar("type", 1);
                                    procParVal.AppendUInt64Par("value", System.Convert.ToUInt64(newValue));
                                    success = true;
                                }
                                catch
                                {
                                }
                                break;

                            // The three time cases wrap an SmlTime in a sub-record named SmlTime.
                            // SEC_INDEX sets time type 1 from a number, TIMESTAMP sets time type 2
                            // from a number, and the SML_TIME choice sets time type 2 from date
                            // text.
                            case SML.SMLTyp_TIME_CHOICE_SEC_INDEX:
                                {
                                    SmlTime sTimeCh = new SmlTime();
                                    sTimeCh.SetTime(1, System.Convert.ToUInt32(newValue));
                                    Record recsTime2 = new Record();
                                    sTimeCh.ToRecord(recsTime2, "SmlTime");

                                    procParVal.AppendUIntPar("type", 4);
                                    procParVal.AppendRecordPar("value", recsTime2);
                                    success = true;
                                }
                                break;

                            // Date text is converted by Converter.DateTimeUintUTC and narrowed
                            // from long to uint before it is stored.
                            case SML.SMLTyp_PROPARVALUE_CHOICE_SML_TIME:
                                {
                                    long timestmp = Converter.DateTimeUintUTC(newValue);
                                    SmlTime sTimeCh = new SmlTime();
                                    sTimeCh.SetTime(2, (uint)timestmp);
                                    Record recsTime = new Record();
                                    sTimeCh.ToRecord(recsTime, "SmlTime");
                                    procParVal.AppendUIntPar("type", 4);
                                    procParVal.AppendRecordPar("value", recsTime);
                                    success = true;
                                }
                                break;

                            case SML.SMLTyp_TIME_CHOICE_TIMESTAMP:
                                {
                                    SmlTime sTimeCh = new SmlTime();
                                    sTimeCh.SetTime(2, System.Convert.ToUInt32(newValue));
                                    Record recsTime2 = new Record();
                                    sTimeCh.ToRecord(recsTime2, "SmlTime");
                                    procParVal.AppendUIntPar("type", 4);
                                    procParVal.AppendRecordPar("value", recsTime2);
                                    success = true;
                                }
                                break;

                            // Period entries, tuple entries and unknown types are not encoded, so
                            // success stays false.
                            case SML.SMLTyp_PROPARVALUE_CHOICE_SML_PERIODENTRY:
                            case SML.SMLTyp_PROPARVALUE_CHOICE_SML_TUPELENTRY:
                            case SML.SMLTyp_Unknown:
                                break;
                        }
                    }
                }
            }
            catch
            {
            }

            return success;
        }
    #endregion

        #region SMLMessageHelpers
        /// <summary>
        /// Builds an encoded Open request. clientId goes through HexStringToHexStringDotNotation,
        /// reqFileId is sent as ASCII bytes, and the serverId and credential rules are those of
        /// getSmlSetProcParRequest. parameter may be null, in which case the plain arguments are
        /// used with both username and password.
        /// </summary>
        public byte[] getSmlOpenRequest(String clientId, String serverId, String reqFileId, String username, String password, long transactionId, uint groupNo, Parameter parameter)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            SMLTenc smlEnc = this.smltenc;
            Record SmlData = new Record();

            Record targetSmlMsg = new Record();
            targetSmlMsg.AppendUIntPar("SmltFlags", 0);
            // Same header layout as the other builders: the transaction id as ASCII decimal digits
            // and abortOnError 0.
            targetSmlMsg.AppendDataPar("transactionId", ascii.GetBytes((transactionId.ToString())));
            targetSmlMsg.AppendUIntPar("groupNo", groupNo);
            targetSmlMsg.AppendUIntPar("abortOnError", 0);
            targetSmlMsg.AppendUIntPar("smlMsgIdentifier", (uint)(SmlMessageIdentifiers.SML_OPENREQUEST));

            Record targetMsg = new Record();
            targetMsg.AppendUIntPar("SmltFlags", 0);

            targetMsg.AppendDataPar("clientId", Converter.HexStringToHexStringDotNotation(clientId));
            targetMsg.AppendDataPar("reqFileId", ascii.GetBytes(reqFileId));

            
            // A non-empty actor server id replaces serverId. The actor credentials are used only
            // when both are non-empty, and the username is sent whatever ParType is.
            if (parameter != null && parameter.serverID_Actor != null && parameter.serverID_Actor.Length > 0)
            {
                targetMsg.AppendDataPar("serverId", Converter.HexStringToHexStringDotNotation(parameter.serverID_Actor));
                if (parameter.username_Actor != null && parameter.username_Actor.Length > 0 && parameter.password_Actor != null && parameter.password_Actor.Length > 0)
                {
                    targetMsg.AppendDataPar("username", Converter.StringToByteArray(parameter.username_Actor));
                    targetMsg.AppendDataPar("password", Converter.StringToByteArray(parameter.password_Actor));
                }
                else
                {
                	targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                    targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                }
            }
            else
            {
                targetMsg.AppendDataPar("serverId", Converter.HexStringToHexStringDotNotation(serverId));

                
                if (parameter != null)
                {
                    switch(parameter.ParType)
                    {
                        case Parameter.ParameterType.SYM2_GPRS:
                        {
                            targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                            break;
                        }
                        default:
                            targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                            targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                            break;
                    }
                }
                else
                {
                    targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                    targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                }
            }
 
            // The encoder writes into the new SmlData directly, without a Create call first.
            smlEnc.Encode_Open_Request(targetMsg, targetSmlMsg, SmlData);

            Msg msgSMLOpenRequest = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
            RecordPar rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
            RecordPar rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
            Record rec = new Record();
            rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
            msgSMLOpenRequest.record.AppendRecordPar("IfRec", rec);
            msgSMLOpenRequest.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
            smlEnc.Encode(msgSMLOpenRequest);

            return getRawData(msgSMLOpenRequest);
        }



        /// <summary>
        /// Builds an encoded Close request. The header, server id and credential handling match
        /// getSmlOpenRequest, without clientId or reqFileId.
        /// </summary>
        public byte[] getSmlGetCloseRequest(String serverId, String username, String password, long transactionId, uint groupNo, Parameter parameter)
        {
            ASCIIEncoding ascii = new ASCIIEncoding();
            SMLTenc smlEnc = this.smltenc;
            Record SmlData = new Record();

            Record targetSmlMsg = new Record();
            targetSmlMsg.AppendUIntPar("SmltFlags", 0);
            targetSmlMsg.AppendDataPar("transactionId", ascii.GetBytes((transactionId.ToString())));
            targetSmlMsg.AppendUIntPar("groupNo", groupNo);
            targetSmlMsg.AppendUIntPar("abortOnError", 0);
            targetSmlMsg.AppendUIntPar("smlMsgIdentifier", (uint)(SmlMessageIdentifiers.SML_CLOSEREQUEST));

            Record targetMsg = new Record();
            targetMsg.AppendUIntPar("SmltFlags", 0);
            if (parameter != null && parameter.serverID_Actor != null && parameter.serverID_Actor.Length > 0)
            {
                targetMsg.AppendDataPar("serverId", Converter.HexStringToHexStringDotNotation(parameter.serverID_Actor));
                if (parameter.username_Actor != null && parameter.username_Actor.Length > 0 && parameter.password_Actor != null && parameter.password_Actor.Length > 0)
                {
                    targetMsg.AppendDataPar("username", Converter.StringToByteArray(parameter.username_Actor));
                    targetMsg.AppendDataPar("password", Converter.StringToByteArray(parameter.password_Actor));
                }
                else
                {
                	targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                    targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                }
            }
            else
            {
                targetMsg.AppendDataPar("serverId", Converter.HexStringToHexStringDotNotation(serverId));
                if (parameter != null)
                {
                    switch(parameter.ParType)
                    {
                        case Parameter.ParameterType.SYM2_GPRS:
                        {
                            targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                            break;
                        }

                        default:
                            targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                            targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                        break;
                    }
                }
                else
                {
                    targetMsg.AppendDataPar("username", Converter.StringToByteArray(username));
                    targetMsg.AppendDataPar("password", Converter.StringToByteArray(password));
                }
            
            }
            // SmlData is re-created before the encoder writes into it, as the GetProcPar and
            // SetProcPar builders also do.
            SmlData.Create();
            smlEnc.Encode_Close_Request(targetMsg, targetSmlMsg, SmlData);
            
            Msg msgSMLCloseRequest = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_REQ);
            RecordPar rPar = SmlData.GetFirstParByPath("SmlMsgRawData");
            RecordPar rPar_smltFlags = SmlData.GetFirstParByPath("SmltFlags");
            Record rec = new Record();
            rec.AppendDataPar("RawData", rPar.GetData(), rPar.GetSize());
            msgSMLCloseRequest.record.AppendRecordPar("IfRec", rec);
            msgSMLCloseRequest.record.AppendUIntPar("SmltFlags", rPar_smltFlags.GetUInt());
            smlEnc.Encode(msgSMLCloseRequest);

            return getRawData(msgSMLCloseRequest);
        }

        #endregion

       #region parsingStream

        /// <summary>
        /// Appends one XML element per parameter of record under root, named after the parameter.
        /// Record parameters become Type="record" elements filled recursively, and all others get
        /// Type and Value attributes. Any exception stops the walk silently and keeps the elements
        /// added so far.
        /// </summary>
        public void RecordToXML(Record @record, XmlNode root, XmlDocument xmlDoc)
        {
            try
            {
                // rp works as a cursor: SeekNextPar moves it along record until IsValid turns
                // false.
                RecordPar rp = @record.GetFirstPar();
                while (rp.IsValid())
                {
                    Record tre4Rec = new Record();
                    // A successful GetRecord is what marks a parameter as a nested record. Other
                    // parameters are written by type below.
                    if (rp.GetRecord(tre4Rec))
                    {
                        XmlElement recordXML = xmlDoc.CreateElement(rp.GetName());
                        recordXML.SetAttribute("Type", "record");
                        root.AppendChild(recordXML);
                        RecordToXML(tre4Rec, recordXML, xmlDoc);
                    }
                    else
                    {
                        // ValueItem only records name and type here, so the switch can pick a
                        // branch.
                        ValueItem rPData = new ValueItem();
                        rPData.name = rp.GetName();
                        rPData.type = rp.GetType();
                        XmlElement rPXml = xmlDoc.CreateElement(rp.GetName());
                        switch (rPData.type)
                        {
                            // A UUID is labelled uint but carries its string form as Value.
                            case RecordParTypes.IF_RECORDPAR_TYPE_UUID:
                                Uuid uuid = new Uuid();
                                rp.GetUuid(uuid);
                                rPXml.SetAttribute("Type", "uint");
                                rPXml.SetAttribute("Value", uuid.ToString());

                                break;


                            // 64-bit values, data and OBIS numbers are written as 0x-prefixed hex.
                            // 32-bit integers are written in decimal.
                            case RecordParTypes.IF_RECORDPAR_TYPE_UINT64:

                                rPXml.SetAttribute("Type", "uint64");
                                rPXml.SetAttribute("Value", "0x" + Converter.ULongToHexString(rp.GetUInt64()));
                                break;

                            case RecordParTypes.IF_RECORDPAR_TYPE_SINT64:
                                rPXml.SetAttribute("Type", "int64");
                                rPXml.SetAttribute("Value", "0x" + Converter.SLongToHexString(rp.GetSInt64()));
                                break;

                            case RecordParTypes.IF_RECORDPAR_TYPE_SINT:
                                rPXml.SetAttribute("Type", "int");
                                rPXml.SetAttribute("Value", rp.GetSInt().ToString());
                                break;

                            case RecordParTypes.IF_RECORDPAR_TYPE_UINT:
                                rPXml.SetAttribute("Type", "uint");
                                rPXml.SetAttribute("Value", rp.GetUInt().ToString());
                                break;

                            case RecordParTypes.IF_RECORDPAR_TYPE_BOOL:

                                rPXml.SetAttribute("Type", "bool");
                                rPXml.SetAttribute("Value", rp.GetBool().ToString());
                                break;

                            // The 0x prefix is what later consumers strip, for example when the
                            // server id is read in parseSmlFile_CollectCfg.
                            case RecordParTypes.IF_RECORDPAR_TYPE_DATA:
                                {
                                    byte[] value = rp.GetData();
                                    rPXml.SetAttribute("Type", "data");
                                    rPXml.SetAttribute("Value", "0x" + Converter.UnsignedByteArrayToHexString(value));
                                }
                                break;

                            case RecordParTypes.IF_RECORDPAR_TYPE_OBIS:
                                {
                                    Obis obis = new Obis();
                                    rp.GetObis(obis);
                                    rPXml.SetAttribute("Type", "uint64");
                                    rPXml.SetAttribute("Value", "0x" + Converter.ULongToHexString(obis.GetNumber()));
                                    break;
                                }


                            // Text parameters keep their string but are labelled data.
                            case RecordParTypes.IF_RECORDPAR_TYPE_TEXT:
                                rPXml.SetAttribute("Type", "data");
                                rPXml.SetAttribute("Value", rp.GetText());
                                break;

                            // Times are labelled int64 but carry the text of ToTimeString.
                            case RecordParTypes.IF_RECORDPAR_TYPE_TIME:
                                {
                                    Time time = rp.GetTime();
                                    rPXml.SetAttribute("Type", "int64");
                                    rPXml.SetAttribute("Value", time.ToTimeString());
                                    break;
                                }
                        }
                        // A parameter of any type not listed above gives a bare element without
                        // attributes, which XMLToSMLAppendEntry skips when the XML is encoded
                        // again.
                        root.AppendChild(rPXml);
                    }
                    // The cursor is advanced before tre4Rec is disposed.
                    @record.SeekNextPar(rp);
                    Dispose(tre4Rec);
                }
                Dispose(rp);

            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes every begin sequence, and every end sequence together with its three trailer
        /// bytes, from byteStream, lowering count by the same amounts. The remaining bytes are
        /// decoded with the raw pair and each message becomes an SmlMessage in one SmlFile
        /// document. Returns true even when no message is found, with xmlDoc null in that case, and
        /// false only on an exception.
        /// </summary>
        public bool SmlMsgParser(byte[] byteStream, int count, out XmlDocument xmlDoc, out Dictionary<int, Record> smlMsgMap, Boolean appendSMLSeq)
        {
            xmlDoc = null;
            smlMsgMap = null;
         

            try
            {
                byte[] rawData;
                int index;

                int pos=0;
                // Example: a 20-byte stream with a 4-byte begin sequence at index 0 is replaced by
                // the 16 bytes after it, count drops by 4, and the search goes on from pos in the
                // shortened buffer.
                while ((index = Converter.IndexOf(byteStream, SmlTypes.SML_MSG_BEGIN_SEQ_BYTE, pos)) >= 0)  
                {                 
                    pos = index + SmlTypes.SML_MSG_BEGIN_SEQ_BYTE.Length;
                    byte[] tmp = new byte[byteStream.Length - SmlTypes.SML_MSG_BEGIN_SEQ_BYTE.Length];
                    System.Buffer.BlockCopy(byteStream, 0, tmp, 0, index);
                    System.Buffer.BlockCopy(byteStream, pos, tmp, index, byteStream.Length - pos);
                    count = count - SmlTypes.SML_MSG_BEGIN_SEQ_BYTE.Length;
                    byteStream = tmp;

                    if (pos >= byteStream.Length)
                    {
                        break;
                    }
                }
                
                pos = 0;
                while ((index = Converter.IndexOf(byteStream, SmlTypes.SML_MSG_END_SEQ_BYTE, pos)) >= 0)
                {

                    // The end sequence is removed together with the three bytes after it, the same
                    // trailer length that ByteStreamToSmltFiles counts.
                    pos = index + SmlTypes.SML_MSG_END_SEQ_BYTE.Length + 3;

                    byte[] tmp = new byte[byteStream.Length - (SmlTypes.SML_MSG_END_SEQ_BYTE.Length + 3)];                
                    
                    System.Buffer.BlockCopy(byteStream, 0, tmp, 0, index);
                    System.Buffer.BlockCopy(byteStream, pos, tmp, index, byteStream.Length - pos);
                    count = count - (SmlTypes.SML_MSG_END_SEQ_BYTE.Length + 3);
                    byteStream = tmp;

                    if (pos >= byteStream.Length)
                    {
                        break;
                    }
                }

                // If count no longer equals the buffer length, only the first count bytes are
                // decoded.
                if (byteStream.Length == count)
                {
                    rawData = byteStream;
                }
                else
                {
                    rawData = new byte[count];
                    System.Buffer.BlockCopy(byteStream, 0, rawData, 0, count);
                }
                Record iFRecord = new Record();
                iFRecord.AppendDataPar("RawData", rawData);

                Msg iFMsg = new Msg(MsgTypes.Types.MSG_IF_RAWDATA_IND);
                iFMsg.record.AppendRecordPar("IfRec", iFRecord);

                Record sRec2Parse = new Record();
                Record smlMsgOut = new Record();
                smltdec_raw.Decode(iFMsg, sRec2Parse, smlMsgOut);

                // SmltFlags on the decoder output is set to 3 before the parser reads it.
                smlMsgOut.SetUIntPar("SmltFlags", 3);
                String test = smlMsgOut.ToString2();

                smlMsgMap = new Dictionary<int, Record>();
                int outAmmuntList = 0;
                smlp_raw.SmlParser(smlMsgOut, smlMsgMap, ref outAmmuntList);

                // With no message found, xmlDoc stays null and the method still returns true.
                if (outAmmuntList > 0)
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml("<SmlFile/>");

                    foreach (KeyValuePair<int, Record> kvp in smlMsgMap)
                    {
                        XmlNode root = xmlDoc.DocumentElement;

                        // create targetObject
                        XmlElement childMessageNode = xmlDoc.CreateElement("SmlMessage");

                        // attached to targetObject
                        root.AppendChild(childMessageNode);

                        RecordToXML(kvp.Value, childMessageNode, xmlDoc);
                        Dispose(kvp.Value);
                    }

                }


                Dispose(iFRecord);
                Dispose(iFMsg);
                Dispose(sRec2Parse);
                Dispose(smlMsgOut);
            }
            catch
            {
             return false;
            }
            return true;
        }

        /// <summary>
        /// Maps the Type names that RecordToXML writes back to record parameter types. Any other
        /// name, including null, gives IF_RECORDPAR_TYPE_UNKNOWN.
        /// </summary>
        public static RecordParTypes strToSMLType(String type)
        {
            RecordParTypes recordType = RecordParTypes.IF_RECORDPAR_TYPE_UNKNOWN;
            switch (type)
            {
                case "record":
                    recordType = RecordParTypes.IF_RECORDPAR_TYPE_RECORD;
                    break;
                case "data":
                    recordType = RecordParTypes.IF_RECORDPAR_TYPE_DATA;
                    break;
                case "uint":
                    recordType = RecordParTypes.IF_RECORDPAR_TYPE_UINT;
                    break;
                case "uint64":
                    recordType = RecordParTypes.IF_RECORDPAR_TYPE_UINT64;
                    break;
                case "int":
                    recordType = RecordParTypes.IF_RECORDPAR_TYPE_SINT;
                    break;
                case "int64":
                    recordType = RecordParTypes.IF_RECORDPAR_TYPE_SINT64;
                    break;
                case "bool":
                    recordType = RecordParTypes.IF_RECORDPAR_TYPE_BOOL;
                    break;
            }
            return recordType;
        }

        /// <summary>
        /// Converts only. With a null record and name, nothing is appended.
        /// </summary>
        public static Object strToSMLValue(String value, RecordParTypes type)
        {
            return SML.strToSMLValue(value, type, null, null);
        }

        /// <summary>
        /// Converts value text for type and, when both record and recordName are given, appends the
        /// value under recordName. Integer text containing 0x anywhere goes to the Converter hex
        /// parsers, and other text to Convert. Numeric types throw on null text. An unmapped type,
        /// including RECORD, returns null and appends nothing.
        /// </summary>
        public static Object strToSMLValue(String value, RecordParTypes type, String recordName, Record record)
        {
            Object valueResult = null;
            switch (type)
            {
                case RecordParTypes.IF_RECORDPAR_TYPE_DATA:
                    {
                        valueResult = Converter.StringToByteArray(value);
                        if (record != null && recordName != null)
                        {
                            record.AppendDataPar(recordName, (byte[])valueResult);
                        }
                    }
                    break;
                // Decimal text that does not fit the target type makes Convert throw
                // OverflowException.
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT:
                    {
                        if (value.Contains("0x"))
                        {
                            valueResult = Converter.HexStringToUInt(value);
                        }
                        else
                        {
                            valueResult = Convert.ToUInt32(value);
                        }
                        if (record != null && recordName != null)
                        {
                            record.AppendUIntPar(recordName, (UInt32)valueResult);
                        }

                    }
                    break;
                case RecordParTypes.IF_RECORDPAR_TYPE_UINT64:
                    {
                        if (value.Contains("0x"))
                        {
                            valueResult = Converter.HexStringToULong(value);
                        }
                        else
                        {
                            valueResult = Convert.ToUInt64(value);
                        }
                        if (record != null && recordName != null)
                        {
                            record.AppendUInt64Par(recordName, (UInt64)valueResult);
                        }
                    }
                    break;
                case RecordParTypes.IF_RECORDPAR_TYPE_SINT:
                    {
                        if (value.Contains("0x"))
                        {
                            valueResult = Converter.HexStringToSInt(value);
                        }
                        else
                        {
                            valueResult = Convert.ToInt32(value);
                        }
                        if (record != null && recordName != null)
                        {
                            record.AppendSIntPar(recordName, (int)valueResult);
                        }
                    }
                    break;
                case RecordParTypes.IF_RECORDPAR_TYPE_SINT64:
                    {
                        if (value.Contains("0x"))
                        {
                            valueResult = Converter.HexStringToSLong(value);
                        }
                        else
                        {
                            valueResult = Convert.ToInt64(value);
                        }
                        if (record != null && recordName != null)
                        {
                            record.AppendSInt64Par(recordName, (Int64)valueResult);
                        }
                    }
                    break;

                // Only "1" or "True" gives true. The test is case-sensitive, so "true" gives
                // false, and null also gives false.
                case RecordParTypes.IF_RECORDPAR_TYPE_BOOL:
                    {
                        if (value == "1" || value == bool.TrueString)
                        {
                            valueResult = true;
                        }
                        else
                        {
                            valueResult = false;
                        }
                        if (record != null && recordName != null)
                        {
                            record.AppendBoolPar(recordName, (Boolean)valueResult);
                        }
                    }
                    break;
            }
            return valueResult;
        }

        /// <summary>
        /// Reads an SmlValue by its type code, following the codes named in the case comments.
        /// Codes 1 and 3 to 6 return the value boxed. Code 2 returns only strValue, as hex, and the
        /// return value stays null. Code 0, unknown codes, a failed GetType and a failed getter
        /// give null.
        /// </summary>
        public static System.ValueType getSmlValueOnType(SmlValue smlValue, out String strValue)
        {
	        uint type = 0x00;
            System.ValueType valueResult = null;
            strValue = null;
	        if (smlValue.GetType(ref type))
            { 
		        switch (type)
		        {
			        case 0:
				        break;
			        case 1:	// got tBool
				        Boolean bValue = false;
				        if (smlValue.GetBool(ref bValue))
					        valueResult = bValue;
				        break;
			        // Octet strings come back through strValue only; the return value stays null
			        // for this code.
			        case 2:	// got tOctedStr
                        {
                            byte[] byteArray = new byte[0];
                            if (smlValue.GetString(ref byteArray))
                            {
                                strValue = Converter.UnsignedByteArrayToHexString(byteArray);
                            }
                        }
                        break;
			        case 3:	// got tUInt32
				        uint iValueU = 0;
				        if (smlValue.GetUInt(ref iValueU))
					        valueResult = iValueU;
				        break;
			        case 4:	// got tUInt64
				        UInt64 ui64Value=0;
				        if (smlValue.GetUInt64(ref ui64Value))
					        valueResult = ui64Value;
				        break;
			        case 5:	// got tSInt32
				        int iValueS =0;
				        if (smlValue.GetSInt(ref iValueS))
					        valueResult = iValueS;
				        break;
			        case 6:	// got tSInt64
				        Int64 i64Value = 0;
				        if (smlValue.GetSInt64(ref i64Value))
					        valueResult = i64Value;
				        break;
		        }
	        }
	        return valueResult;
        }

        /// <summary>
        /// True when the element is an SmlMessage whose first recognised body has the given type.
        /// The comparison uses the enum's int value, so it succeeds only when that number equals
        /// the identifier returned by getXSMLMsgBody. Exceptions give false.
        /// </summary>
        public static Boolean containsSmlMsg(XmlNode xmlElement, SML_MESSAGE_BODY_TYPE typeOfSmlMsg)
        {
            try
            {
                XmlNode xmlMsgBody;
                UInt32 uiMsgID;
                if (xmlElement != null && SML.getXSMLMsgBody(xmlElement, out uiMsgID, out xmlMsgBody) && uiMsgID != 0 && uiMsgID == (UInt32)(int)typeOfSmlMsg)
                {
                    return true;
                }
            }
            catch
            {
                
            }
            return false;
        }


        #endregion

        #region XMLHandling

        /// <summary>
        /// Pretty-prints through OuterXml and the string overload. An argument whose static type is
        /// XmlDocument or XmlElement selects the more specific overloads instead.
        /// </summary>
        public static String PrettyPrintXML(XmlNode sourceXML, Encoding encoding)
        {
            return SML.PrettyPrintXML(sourceXML.OuterXml, encoding);
            
        }

        /// <summary>
        /// Parses the text again and writes it with four-space indentation into a memory stream in
        /// the given encoding, then reads it back with that encoding. Invalid XML throws
        /// XmlException to the caller.
        /// </summary>
        public static String PrettyPrintXML(String sourceXML, Encoding encoding)
        {
            using (MemoryStream mStream = new MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(mStream, encoding))
            {
                XmlDocument document = new XmlDocument();
                // A null XmlResolver keeps LoadXml from resolving external references in the
                // input.
                document.XmlResolver = null;

                // Load the XmlDocument with the XML.
                document.LoadXml(sourceXML);

                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;

                // Write the XML into a formatting XmlTextWriter
                document.WriteContentTo(writer);
                writer.Flush();
                // The position is reset to 0, so the reader starts at the beginning of what was
                // written.
                mStream.Position = 0;

                // Read XML from the memory stream.
                using (StreamReader sReader = new StreamReader(mStream, encoding))
                {
                    return sReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Same formatting as the string overload, written straight from the document without
        /// parsing it again.
        /// </summary>
        public static String PrettyPrintXML(XmlDocument document, Encoding encoding)
        {
            using (MemoryStream mStream = new MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(mStream, encoding))
            {
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;

                // Write the XML into a formatting XmlTextWriter
                document.WriteContentTo(writer);
                writer.Flush();
                mStream.Position = 0;

                // Read XML from the memory stream.
                using (StreamReader sReader = new StreamReader(mStream, encoding))
                {
                    return sReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// WriteContentTo on an element writes only its children, so the element's own start and
        /// end tags are not in the result.
        /// </summary>
        public static String PrettyPrintXML(XmlElement xmlElement, Encoding encoding)
        {
            using (MemoryStream mStream = new MemoryStream())
            using (XmlTextWriter writer = new XmlTextWriter(mStream, encoding))
            {
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;

                // Write the XML into a formatting XmlTextWriter
                xmlElement.WriteContentTo(writer);
                writer.Flush();
                mStream.Position = 0;

                // Read XML from the memory stream.
                using (StreamReader sReader = new StreamReader(mStream, encoding))
                {
                    return sReader.ReadToEnd();
                }
            }
        }


        /// <summary>
        /// Same as the four-argument overload, with the IP flag discarded.
        /// </summary>
        public String getSMLType(ArrayList pathEntry, ulong parName, ref String value)
        {
            bool data;
            return getSMLType(pathEntry, parName, ref value, out data);
        }

        /// <summary>
        /// Chooses the type tag for a parameter from the first and last path entries and the
        /// parameter name. Certain first entries, and for some of them certain parName ranges,
        /// decide the tag directly, and everything else goes to getSMLTypeHelper by parName alone.
        /// An empty pathEntry returns null, and isIP stays false whenever the tag is decided here
        /// rather than in the helper.
        /// </summary>
        public String getSMLType(ArrayList pathEntry, ulong parName, ref String value, out bool isIP)
        {
            object endV;
            object startV;
            String ret = null;
            isIP = false;

            UInt64 startIDwith = 0;
            UInt64 endIDwith = 0;
            String val = Converter.ULongToHexString(parName);

            // Path entries that are neither UInt64 nor string leave their value at 0, and the
            // default helper branch then decides.
            if (pathEntry.Count > 0)
            {
                startV = pathEntry[0];
                getULongObisNo(startV, out startIDwith);

                endV = pathEntry[pathEntry.Count-1];
                getULongObisNo(endV, out endIDwith);

                // All ranges in this method are inclusive at both ends.
                if (startIDwith >= 142394398218241 && startIDwith <= 142394398218367)
                {
                    ret = SML.SMLTyp_NotNecessary;
                }
                else if (startIDwith == 141854415126783)
                {
                    if (parName >= 141854415130625 && parName <= 141854415138814)
                    {
                        ret = SML.SMLTyp_OCTSTR;
                    }
                    else if (parName >= 141854415138817 && parName <= 141854415139070)
                    {
                        ret = SML.SMLTyp_OCTSTR;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142391336434687)
                {
                    if (parName >= 142391336434433 && parName <= 142391336434686)
                    {
                        ret = SML.SMLTyp_NotNecessary;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142391336434943)
                {
                    if (parName >= 142391336434689 && parName <= 142391336434942)
                    {
                        ret = SML.SMLTyp_NotNecessary;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142391336435199)
                {
                    if (parName >= 142391336434945 && parName <= 142391336435198)
                    {
                        ret = SML.SMLTyp_NotNecessary;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142393221382143)
                {
                    // For this first entry the tag starts as NotNecessary, but every branch below
                    // replaces it. A parName inside the range gives OCTSTR, a different last entry
                    // inside that same range gives UInt, and otherwise the helper decides.
                    ret = SML.SMLTyp_NotNecessary;

                    if (parName >= 142393221579009 && parName <= 142393221579262)
                    {
                        ret = SML.SMLTyp_OCTSTR;
                    }
                    else if (startIDwith != endIDwith)
                    {
                        if (endIDwith >= 142393221579009 && endIDwith <= 142393221579262)
                        {
                            ret = SML.SMLTyp_UInt;
                        }
                        else
                        {
                            ret = getSMLTypeHelper(parName, ref value, out isIP);
                        }
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142394397884927)
                {
                    if (parName >= 142391050895617 && parName <= 142391050895870)
                    {
                        ret = SML.SMLTyp_OCTSTR;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142394398220543)
                {
                    if (parName >= 142394398483201 && parName <= 142394398483454)
                    {
                        ret = SML.SMLTyp_OCTSTR;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142394398474751)
                {
                    if (parName >= 142394398474497 && parName <= 142394398474528)
                    {
                        ret = SML.SMLTyp_NotNecessary;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142394398540031)
                {
                    if (parName >= 142394398539777 && parName <= 142394398539903)
                    {
                        ret = SML.SMLTyp_NotNecessary;
                    }
                    else if (parName >= 142394398540545 && parName <= 142394398540671)
                    {
                        ret = SML.SMLTyp_NotNecessary;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else if (startIDwith == 142394398544127)
                {
                    if (parName >= 142394398543873 && parName <= 142394398544126)
                    {
                        ret = SML.SMLTyp_OCTSTR;
                    }
                    else
                    {
                        ret = getSMLTypeHelper(parName, ref value, out isIP);
                    }
                }
                else
                {
                    ret = getSMLTypeHelper(parName, ref value, out isIP);
                }
            }
            return ret;
        }

        /// <summary>
        /// Looks up the tag by parameter name alone: exact values in the case lists first, then a
        /// few inclusive ranges in default, and SMLTyp_Unknown when nothing matches. Only the IP
        /// cases change value or set isIP.
        /// </summary>
        private String getSMLTypeHelper(object parName, ref String value, out bool isIP)
	    {
            String ret;
            UInt64 name = 0;
            isIP = false;
            // parName may be a UInt64 or a hex string. Any other type leaves name at 0, which
            // matches no case and no range and so gives Unknown.
            switch (parName.GetType().ToString())
            {
                case "System.UInt64":
                    name = (UInt64)parName;
                    break;
                case "System.String":
                    name = Converter.HexStringToULong((String)parName);
                    break;
            }

		    // A name listed in a case is matched before any range in default is tested, so it
		    // keeps its listed tag even when it also lies inside one of those ranges.
		    switch (name)
		    {
			    case 1611137279: ret = SML.SMLTyp_TIME_CHOICE_SEC_INDEX; break;
			    case 1099512220416: ret = SML.SMLTyp_TIME_CHOICE_TIMESTAMP; break;
			    case 141838610923520: ret = SML.SMLTyp_UInt64; break;
			    case 141854415128063: ret = SML.SMLTyp_SInt; break;
			    case 142394398049028: ret = SML.SMLTyp_PROPARVALUE_CHOICE_SML_TIME; break;

			    case 142146240905729:
			    case 142146240905985:
			    case 142147062990593:
			    case 142394398475775:
			    case 142394398344959:
			    case 142394398220799:
			    case 142394398540543:
			    case 142394398544639:
			    case 141845590377215:
				    ret = SML.SMLTyp_Bool; break;

			    case 142391708354305:
			    case 141837000575745:
			    case 141854837441281:
			    case 142122149478657:
			    case 142122149478658:
			    case 141854183130113:
			    case 141854183131137:
			    case 141854183131393:
			    case 141854837440769:
			    case 141854837441025:
			    case 141855005212929:
			    case 142150969262080:
			    case 142150952484864:
			    case 142150969262081:
			    case 142150952484865:
			    case 142150969262082:
			    case 142150952484866:
			    case 142146895218177:
			    case 142147062989313:
			    case 141854398414848:
			    case 141854398349312:
			    case 141854616518656:
			    case 141854566187008:
			    case 141854901731328:
			    case 141854582969343:
			    case 141854582965759:
			    case 141854582966015:
			    case 141854582966271:
			    case 141854582966527:
			    case 141854582966783:
			    case 141854582967039:
			    case 141854582967295:
			    case 141854582967551:
			    case 141854582967807:
			    case 141854582968063:
			    case 141854582968319:
			    case 141854582968575:
			    case 141854582969087:
			    case 141863189676543:
			    case 141863189676799:
			    case 141863189677055:
			    case 141863427375873:
			    case 141863189677311:
			    case 141864451440897:
			    case 141864451440898:
			    case 142394398475007:
			    case 142394398475263:
			    case 142391050895365:
			    case 142391050896127:
			    case 142394398049025:
			    case 142394398049027:
			    case 142391050895363:
			    case 142391050895364:
			    case 142394397893119:
			    case 142394398344191:
			    case 142394398344447:
			    case 142394398344703:
			    case 142394398212863:
			    case 142394398221055:
			    case 142394398310911:
			    case 142394398540287:
			    case 142394398544383:
			    case 141845590376959:
			    case 168882409046019:
				    ret = SML.SMLTyp_UInt; break;

			    case 141849884885248:
			    case 141854179852544:
			    case 141841294950656:
			    case 141854179983360:
			    case 141854183129345:
			    case 142152197472513:
			    case 142152197472769:
			    case 142152197472514:
			    case 142152197472770:
			    case 141854183194881:
			    case 141854183195137:
			    case 141854183195393:
			    case 141855811174911:
			    case 141855811175167:
			    case 141855811175423:
			    case 141854179853313:
			    case 141854179853056:
			    case 141854179853569:
			    case 141854179852801:
			    case 142146237628416:
			    case 141855827951873:
			    case 141855827952129:
			    case 141855827952385:
			    case 141854582964735:
			    case 141854582965247:
			    case 141854582965503:
			    case 141854582968831:
			    case 141854415127039:
			    case 141854415127295:
			    case 141854415127551:
			    case 141854415127807:
			    case 141854415139071:
			    case 142394398475519:
			    case 142142328996095:
			    case 142150532600063:
			    case 142394398482943:
			    case 142394398483199:
			    case 142394398507519:
			    case 142394398507775:
			    case 142394398508031:
			    case 142394397951231:
			    case 142391050895362:
			    case 142391050896383:
			    case 142394398048775:
			    case 142394398343935:
			    case 142394397950719:
			    case 142394397950975:
			    case 142394398212607:
			    case 142394397951487:
			    case 142394398213119:
			    case 142392682086911:
			    case 142392682087167:
			    case 142394398541055:
			    case 142393221447679:
			    case 142393221513215:
			    case 142393221578751:
			    case 142120471757313:
			    case 142120471757314:
				    ret = SML.SMLTyp_OCTSTR; break;

			    case 168882409046022:
			    case 168882409046271:
			    case 141854180245759:
			    case 141854180311295:
			    case 141854213865727:
			    case 142150751092991:
			    case 142150751158527:
			    case 142150751158273:
			    case 142150751158274:
			    case 141854183195135:
			    case 141854398415103:
			    case 141854398349567:
			    case 141854398480639:
			    case 142146623963391:
			    case 142146456125695:
			    case 141854582964479:
			    case 141854582964991:
			    case 141854415126783:
			    case 141854415192063:
			    case 141863189676287:
			    case 142394398474751:
			    case 142391336434687:
			    case 142391336434943:
			    case 142391336435199:
			    case 142394398048769:
			    case 142394397884927:
			    case 142394397887743:
			    case 142394397887999:
			    case 142394398048780:
			    case 142394398048781:
			    case 142391050895361:
			    case 142394398343679:
			    case 142394398048773:
			    case 142394398212351:
			    case 142394398220543:
			    case 142394398483455:
			    case 142394398216447:
			    case 142394398216703:
			    case 142394398216959:
			    case 142394398217215:
			    case 142394398217471:
			    case 142394398217727:
			    case 142394398217983:
			    case 142394398218239:
			    case 142394398540031:
			    case 142394398540799:
			    case 142394398544127:
			    case 142393221382143:
			    case 142393221317119:
			    case 142393221317375:
			    case 142393221317631:
			    case 142393221317887:
			    case 142393221318143:
			    case 142393221318399:
			    case 142393221318655:
			    case 142393221318911:
			    case 141845590376703:
				    ret = SML.SMLTyp_NotNecessary; break;

			    case 142150918930432:
			    case 142150918930433:
			    case 142150918930434:
			    case 142146623964671:
			    case 142146623964927:
			    case 142146623963136:
			    case 142146623964160:
			    case 142146623964416:
			    case 142146623964672:
			    case 142146623964161:
			    case 142146623964417:
			    case 142146623964673:
			    case 142146623963137:
			    case 142146623963393:
			    case 142146623963649:
			    case 142146623963392:
			    case 142146623963648:
			    case 141845976252417:
			    case 141845976252673:
			    case 141845590376961:
			    case 141845590376962:
			    case 141845590376963:
			    case 141845590376964:
			    case 141845590376965:
				    // Ip
				    ret = SML.SMLTyp_UInt64;
				    // Hex text is turned into a numeric address string by
				    // HexStrDotNotationToUlongStrIPAdress, and other text is parsed as dotted
				    // address text by IpStringToUint. With a null value the tag is still UInt64
				    // but isIP stays false.
				    if (value != null)
				    {
					    if (value.Contains("0x"))
					    {
						    value = CommonData.Converter.HexStrDotNotationToUlongStrIPAdress(value);
					    }
					    else
					    {
						    value = CommonData.Converter.IpStringToUint(value).ToString();
					    }
					    isIP = true;
				    }
				    break;

			    default:
				    // These ranges are tested in order, and the first one containing the name
				    // decides.
				    if (name >= 142393221316865 && name <= 142393221318910)
				    {
					    ret = SML.SMLTyp_NotNecessary;
				    }
				    else if (name >= 142393221579009 && name <= 142393221579262)
				    {
					    ret = SML.SMLTyp_OCTSTR;
				    }
				    else if (name >= 141854398414849 && name <= 141854398415102)
				    {
					    ret = SML.SMLTyp_UInt;
				    }
				    else if (name >= 141854398349313 && name <= 141854398349566)
				    {
					    ret = SML.SMLTyp_UInt;
				    }
				    else if (name >= 141854582964737 && name <= 141854582964990)
				    {
					    ret = SML.SMLTyp_NotNecessary;
				    }
				    else if (name >= 142394398507521 && name <= 142394398507774)
				    {
					    ret = SML.SMLTyp_OCTSTR;
				    }
				    else if (name >= 142394398343681 && name <= 142394398343685)
				    {
					    ret = SML.SMLTyp_OCTSTR;
				    }
				    else
				    {
					    // Names not covered anywhere fall here, and callers then choose by the
					    // element's own Type attribute or refuse to encode the value.
					    ret = SML.SMLTyp_Unknown;
				    }
				    break;
		    }
		    return ret;
	    }
        #endregion
    }
}
