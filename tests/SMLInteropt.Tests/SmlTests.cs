/*
 * Tests SMLInteropt's SML class in both directions: XMLToSML turns XML into SML bytes, and
 * SmlFileParser and SmlMsgParser turn bytes back into XML; parseSmlFile_CollectCfg reads device
 * answers into values. The Sml helper holds two fixtures, a request file with open, get-parameter,
 * set-parameter, profile, list and close messages, and a device answer given as dotted hex bytes.
 * Round-trip tests compare the XML node by node, and transport tests corrupt, cut or double the
 * bytes. Several tests feed one file in two calls to the same SML instance, which must keep the
 * first part until the rest arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CommonData;
using SMLInteropt;
using Xunit;

namespace SMLInteropt.Tests
{
    /// <summary>
    /// Shared fixtures and helpers for every test class in this file.
    /// </summary>
    static class Sml
    {
        static string Header(string tid)
        {
            // A null tid leaves out transactionId; the request file does this for its open and
            // close messages.
            return "<SmlMsgHeader Type=\"record\">" + (tid == null ? "" : "<transactionId Type=\"data\" Value=\"" + tid + "\" />") +
                   "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader>";
        }

        /// <summary>
        /// The login fields repeat in every request body. The &amp;amp; is XML escaping, so the
        /// loaded password reads "op&amp;1".
        /// </summary>
        const string Login = "<serverId Type=\"data\" Value=\"0x0500604CC72600\"/><username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"op&amp;1\"/>";

        /// <summary>A request file in the form RequestGenerator (009) builds: open, bodies, close.</summary>
        public static readonly string RequestFile =
            "<SmlFile><SmlMessage>" + Header(null) + "<SmlOpenReq Type=\"record\"><clientId Type=\"data\" Value=\"0x001EC936E2F5\"/>" +
            "<reqFileId Type=\"data\" Value=\"00000001\"/>" + Login + "</SmlOpenReq></SmlMessage>" +
            "<SmlMessage>" + Header("1702486401") + "<SmlGetProcParReq Type=\"record\">" + Login + "<parTreePath Type=\"record\">" +
            "<path_Entry Type=\"uint64\" Value=\"0x8181C78201FF\"/><path_Entry Type=\"uint64\" Value=\"0x8181C78206FF\"/></parTreePath></SmlGetProcParReq></SmlMessage>" +
            "<SmlMessage>" + Header("1702486402") + "<SmlSetProcParReq Type=\"record\">" + Login + "<parTreePath Type=\"record\">" +
            "<path_Entry Type=\"uint64\" Value=\"0x81490D0700FF\"/></parTreePath><parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x81490D0700FF\"/>" +
            "<child_List Type=\"record\">" +
            "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x81490D070001\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"uint\" Value=\"8\" /></procParVal></parTree>" +
            "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x81490D070002\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"data\" Value=\"0x7F0000011B1B1B1B1B1B1B1B\" /></procParVal></parTree>" +
            "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x81490D070003\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"bool\" Value=\"True\" /></procParVal></parTree>" +
            "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x81490D070004\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"int\" Value=\"-5\" /></procParVal></parTree>" +
            "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x10000090B00\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"4\" /><value Type=\"record\">" +
            "<SmlTime Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"uint\" Value=\"1256293278\" /></SmlTime></value></procParVal></parTree>" +
            "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x81490D070005\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"record\">" +
            "<SmlPeriodEntry Type=\"record\"><objName Type=\"uint64\" Value=\"0x100010800FF\" /><unit Type=\"uint\" Value=\"30\" /><scaler Type=\"int\" Value=\"-1\" /><value Type=\"uint\" Value=\"1234\" /></SmlPeriodEntry>" +
            "</value></procParVal></parTree>" +
            "</child_List></parTree></SmlSetProcParReq></SmlMessage>" +
            "<SmlMessage>" + Header("1702486403") + "<SmlGetProfileReq Type=\"record\">" + Login +
            "<beginTime Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"uint\" Value=\"100\" /></beginTime>" +
            "<endTime Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"uint\" Value=\"1256293278\" /></endTime>" +
            "<parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"0x8181C789E1FF\"/></parTreePath>" +
            "<object_List  Type=\"record\"><object_List_Entry Type=\"uint64\" Value=\"0x8181000000FF\" /></object_List></SmlGetProfileReq></SmlMessage>" +
            "<SmlMessage>" + Header("1702486404") + "<SmlGetListReq Type=\"record\"><clientId Type=\"data\" Value=\"0x001EC936E2F5\"/>" + Login +
            "<listName Type=\"data\" Value=\"0x0100010801FF\"/></SmlGetListReq></SmlMessage>" +
            "<SmlMessage>" + Header(null) + "<SmlCloseReq  Type=\"record\"/>\t</SmlMessage></SmlFile>";

        /// <summary>
        /// Loads the XML, asserts that XMLToSML succeeds, and returns the whole transport file.
        /// Through byteStreams it also gives the blocks that the file is made of, one per message.
        /// </summary>
        public static byte[] Encode(string xml, out ArrayList byteStreams)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            byte[] data;
            Assert.True(new SML().XMLToSML(doc.DocumentElement, out data, out byteStreams));
            return data;
        }

        /// <summary>
        /// A device answer to a request for the visible devices (81811006FFFF), as SML.TestSml
        /// holds it: open response, get-parameter response with six devices, close response.
        /// </summary>
        public const string DeviceListResponse = "1B.1B.1B.1B.01.01.01.01.76.81.04.36.33.33.39.31.39.30.34.32.32.36.38.33.37.37.31.32.35.62.00.62.00.72.63.01.01.76.01.07.00.21.91.7A.A5.C0.81.04.36.33.33.39.31.39.30.34.32.32.37.35.30.39.35.38.37.35.08.05.00.60.4C.C7.26.00.01.01.63.13.4F.00.76.81.04.36.33.33.39.31.39.30.34.32.32.36.38.33.37.37.31.32.36.62.00.62.00.72.63.05.01.73.08.05.00.60.4C.C7.26.00.71.07.81.81.10.06.FF.FF.73.07.81.81.10.06.FF.FF.01.71.73.07.81.81.10.06.01.FF.01.76.73.07.81.81.10.06.01.01.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.1E.C9.36.E2.F5.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.83.9E.01.73.07.81.81.10.06.01.02.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.1E.C9.55.48.08.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.7A.92.01.73.07.81.81.10.06.01.03.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.21.91.7A.A5.C0.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.9E.9D.01.73.07.81.81.10.06.01.04.01.73.73.07.81.81.C7.82.04.FF.72.62.01.07.00.23.AE.76.49.34.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.80.8B.01.73.07.81.81.10.06.01.05.01.73.73.07.81.81.C7.82.04.FF.72.62.01.08.05.00.60.4C.C7.25.97.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.9E.97.01.73.07.81.81.10.06.01.06.01.73.73.07.81.81.C7.82.04.FF.72.62.01.08.05.00.60.4C.C7.26.77.01.73.07.81.81.C7.82.02.FF.72.62.01.04.2D.2D.2D.01.73.07.01.00.00.09.0B.00.72.62.04.72.62.02.65.4A.E1.9E.93.01.63.E1.10.00.76.81.04.36.33.33.39.31.39.30.34.32.32.36.38.33.37.37.31.32.37.62.00.62.00.72.63.02.01.71.01.63.B2.10.00.00.00.00.1B.1B.1B.1B.1A.03.80.78";

        /// <summary>
        /// Turns the dotted hex text, such as "1B.1B...", into raw bytes through the library's own
        /// converter, so the fixtures go through the same conversion as the code under test.
        /// </summary>
        public static byte[] Bytes(string dotted)
        {
            return Converter.HexStringToByteArray(dotted);
        }
    }

    public class XmlToSmlTests
    {
        /// <summary>Values compare as the bytes or text XMLToSML sends (data values are text or 0x-hex).</summary>
        static void AssertSame(XmlNode expected, XmlNode actual, string path)
        {
            // The path argument builds a readable location such as "SmlGetListReq/listName" into
            // each failure message.
            Assert.True(actual != null, path + " missing");
            Assert.Equal(expected.Name, actual.Name);
            string type = ((XmlElement)expected).GetAttribute("Type");
            Assert.Equal(type, ((XmlElement)actual).GetAttribute("Type"));
            string value = ((XmlElement)expected).GetAttribute("Value");
            string got = ((XmlElement)actual).GetAttribute("Value");
            // Data values are compared as bytes. The expected text is converted by
            // StringToByteArray, which takes plain text or 0x-hex, and is set against the decoded
            // hex, so "operator" and its hex form count as the same.
            if (type == "data")
                Assert.Equal(Converter.StringToByteArray(value), Converter.HexStringToByteArray(got));
            else
                Assert.True(value == got, path + ": " + value + " != " + got);
            // Only element children are compared, and in order, so the decoder's element order
            // must match the source order.
            List<XmlElement> e = expected.ChildNodes.OfType<XmlElement>().ToList();
            List<XmlElement> a = actual.ChildNodes.OfType<XmlElement>().ToList();
            Assert.True(e.Count == a.Count, path + " children " + e.Count + " != " + a.Count);
            for (int i = 0; i < e.Count; i++) AssertSame(e[i], a[i], path + "/" + e[i].Name);
        }

        [Fact]
        public void RequestFile_EncodesToOneTransportFile_ThatDecodesToTheSameXml()
        {
            ArrayList byteStreams;
            byte[] data = Sml.Encode(Sml.RequestFile, out byteStreams);

            // one block per message, together one transport file (begin mark ... end mark, CRC)
            Assert.Equal(6, byteStreams.Count);
            // The file starts with the transport begin sequence and holds six blocks, one per
            // message, which together form the file.
            Assert.Equal(SmlTypes.SML_MSG_BEGIN_SEQ_BYTE, data.Take(8).ToArray());
            // In SML transport the last eight bytes are four escape bytes, 0x1A, a padding count
            // and a two-byte CRC; this checks only the first five.
            Assert.Equal(new byte[] { 0x1B, 0x1B, 0x1B, 0x1B, 0x1A }, data.Skip(data.Length - 8).Take(5).ToArray());
            // Padding brings the whole file to a multiple of four bytes.
            Assert.Equal(0, data.Length % 4);
            Assert.Equal(data, Converter.ConcateByteArrays(byteStreams));

            List<XmlDocument> docs;
            Assert.True(new SML().SmlFileParser(data, data.Length, out docs));
            XmlDocument source = new XmlDocument();
            source.LoadXml(Sml.RequestFile);
            List<XmlNode> sent = source.DocumentElement.ChildNodes.Cast<XmlNode>().ToList();
            // One transport file decodes to one document, and its messages must match the source
            // one by one in order.
            List<XmlNode> got = docs.Single().DocumentElement.ChildNodes.Cast<XmlNode>().ToList();
            Assert.Equal(sent.Count, got.Count);
            for (int i = 0; i < sent.Count; i++)
                AssertSameMessage(sent[i], got[i]);
        }

        /// <summary>Body and the given header fields are the same; the decoder adds smlMsgIdentifier and SmlMsgRawData.</summary>
        static void AssertSameMessage(XmlNode sent, XmlNode got)
        {
            // The body is the first child that is neither the header nor raw data; it is found by
            // name in the decoded message, so a missing body gives null and fails in AssertSame.
            XmlNode body = sent.ChildNodes.Cast<XmlNode>().First(n => n.Name != "SmlMsgHeader" && n.Name != "SmlMsgRawData");
            AssertSame(body, got.ChildNodes.Cast<XmlNode>().FirstOrDefault(n => n.Name == body.Name), body.Name);
            // Only header fields present in the sent message are checked, so fields that the
            // decoder adds do not cause a mismatch; smlMsgIdentifier is skipped even when it was
            // sent.
            foreach (XmlNode h in sent.FirstChild.ChildNodes)
                if (h.Name != "smlMsgIdentifier")
                    AssertSame(h, got.FirstChild.ChildNodes.Cast<XmlNode>().FirstOrDefault(n => n.Name == h.Name), h.Name);
        }

        [Fact]
        public void DecodedDeviceResponse_EncodesBackToTheSameMessages()
        {
            // The device answer is decoded, its XML is encoded again, and the result is decoded
            // once more, so the decoder's own output must be valid encoder input.
            byte[] answer = Sml.Bytes(Sml.DeviceListResponse);
            List<XmlDocument> docs;
            Assert.True(new SML().SmlFileParser(answer, answer.Length, out docs));
            XmlDocument decoded = docs.Single();

            ArrayList byteStreams;
            byte[] again = Sml.Encode(decoded.OuterXml, out byteStreams);
            Assert.True(new SML().SmlFileParser(again, again.Length, out docs));
            List<XmlNode> first = decoded.DocumentElement.ChildNodes.Cast<XmlNode>().ToList();
            List<XmlNode> second = docs.Single().DocumentElement.ChildNodes.Cast<XmlNode>().ToList();
            // The answer has open, get-parameter and close messages. The loop runs over the first
            // decode, and each message must match its counterpart from the second.
            Assert.Equal(3, second.Count);
            for (int i = 0; i < first.Count; i++)
                AssertSameMessage(first[i], second[i]);
        }

        [Fact]
        public void IpParameter_WrittenAsText_ReadsBackAsTheSameAddress()
        {
            SML sml = new SML();
            string value = "192.168.1.20";
            bool isIp;
            ulong name = 0x814917070000;
            // getSMLType gets the parName 0x814917070000 and a list that holds its hex without the
            // prefix, which marks it as an IP parameter. It returns the uint64 type, sets isIp,
            // and may rewrite value through ref; that rewritten value goes into the XML below.
            Assert.Equal(SML.SMLTyp_UInt64, sml.getSMLType(new ArrayList { "814917070000" }, name, ref value, out isIp));
            Assert.True(isIp);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x814917070000\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/>" +
                        "<value Type=\"uint\" Value=\"" + value + "\"/></procParVal></parTree>");
            sml.checkXsml(doc.DocumentElement, new ArrayList { "814917070000" });
            Assert.Equal("192.168.1.20", ((XmlElement)doc.SelectSingleNode("//value")).GetAttribute("PlainText"));
        }
    }

    public class TransportFrameTests
    {
        /// <summary>
        /// Each call builds fresh bytes, because the tests change bytes in place.
        /// </summary>
        static byte[] RequestBytes()
        {
            ArrayList byteStreams;
            return Sml.Encode(Sml.RequestFile, out byteStreams);
        }

        [Fact]
        public void FrameWithWrongCrcOrBrokenData_IsRefused()
        {
            List<XmlDocument> docs;
            byte[] data = RequestBytes();
            // Flipping a bit of the last byte breaks the CRC, so the parser refuses the file and
            // returns no documents.
            data[data.Length - 1] ^= 0x01;
            Assert.False(new SML().SmlFileParser(data, data.Length, out docs));
            Assert.Empty(docs);

            data = RequestBytes();
            data[40] ^= 0x10;   // inside the open request; the file CRC no longer fits
            Assert.False(new SML().SmlFileParser(data, data.Length, out docs));
        }

        [Fact]
        public void FrameCutShort_IsRefused_UntilTheRestArrives()
        {
            byte[] data = RequestBytes();
            SML sml = new SML();
            List<XmlDocument> docs;
            // Without its last five bytes the file has no complete end sequence, so the first call
            // returns false.
            int cut = data.Length - 5;
            Assert.False(sml.SmlFileParser(data, cut, out docs));

            byte[] rest = data.Skip(cut).ToArray();
            // The same instance is given only the missing five bytes and completes the file from
            // the part it kept, yielding all six messages.
            Assert.True(sml.SmlFileParser(rest, rest.Length, out docs));
            Assert.Equal(6, docs.Single().DocumentElement.ChildNodes.Count);
        }

        [Fact]
        public void TwoFilesBackToBack_GiveTwoDocuments()
        {
            byte[] one = Sml.Bytes(Sml.DeviceListResponse);
            // Two copies of the same file are joined, and each must become its own document with
            // three messages.
            byte[] two = one.Concat(one).ToArray();
            List<XmlDocument> docs;
            Assert.True(new SML().SmlFileParser(two, two.Length, out docs));
            Assert.Equal(2, docs.Count);
            Assert.All(docs, d => Assert.Equal(3, SML.getXSMLMsgCount(d)));
        }

        [Fact]
        public void SmlMsgParser_ReadsAFileFedInBlocks()
        {
            byte[] data = Sml.Bytes(Sml.DeviceListResponse);
            SML sml = new SML();
            XmlDocument doc;
            // SmlMsgParser returns the messages that are complete so far. The first 100 bytes hold
            // only the open response, and the rest gives the other two, with the get-parameter
            // response first.
            Assert.True(sml.SmlMsgParser(data.Take(100).ToArray(), 100, out doc));
            Assert.NotNull(doc);   // the open response is complete within the first block
            Assert.Equal(1, SML.getXSMLMsgCount(doc));
            byte[] rest = data.Skip(100).ToArray();
            Assert.True(sml.SmlMsgParser(rest, rest.Length, out doc));
            Assert.Equal(2, SML.getXSMLMsgCount(doc));
            Assert.True(SML.containsSmlMsg(doc.DocumentElement.FirstChild, SML_MESSAGE_BODY_TYPE.SML_GETPROCPARAMETER_RESP));
        }
    }

    public class ResponseTests
    {
        [Fact]
        public void GetProcParResponse_DeviceList_ParsesIntoTheDevices()
        {
            byte[] data = Sml.Bytes(Sml.DeviceListResponse);
            SML sml = new SML();
            var devices = new Dictionary<string, SMLParValue>();
            List<string> firmware;
            SML_MESSAGE_BODY_TYPE type;
            string serverId;
            bool attOk;
            ulong attNo;
            List<ulong> attNos;
            XmlNode node;

            // the answer arrives in two chunks; only the second completes the file
            Assert.False(sml.parseSmlFile_CollectCfg(data.Take(300).ToArray(), 300, devices, out firmware, ResponseValueOf.LIST_OF_ALL_VISIBLE_DEVS,
                out type, out serverId, out attOk, out attNo, out attNos, out node));
            byte[] rest = data.Skip(300).ToArray();
            Assert.True(sml.parseSmlFile_CollectCfg(rest, rest.Length, devices, out firmware, ResponseValueOf.LIST_OF_ALL_VISIBLE_DEVS,
                out type, out serverId, out attOk, out attNo, out attNos, out node));

            Assert.Equal(SML_MESSAGE_BODY_TYPE.SML_GETPROCPARAMETER_RESP, type);
            // Devices are keyed by their ID as hex without a prefix; the keys are sorted because
            // the dictionary's order is not compared.
            Assert.Equal(new[] { "001EC936E2F5", "001EC9554808", "0021917AA5C0", "0023AE764934", "0500604CC72597", "0500604CC72677" },
                         devices.Keys.OrderBy(k => k).ToArray());
            DeviceDescription d = (DeviceDescription)devices["001EC936E2F5"];
            Assert.True(d.visible);
            Assert.False(d.active);
            // statusVisible holds the time as a string made by UintUTCToTimeString from the
            // device's uint UTC value.
            Assert.Equal(Converter.UintUTCToTimeString(0x4AE1839E), d.statusVisible);
        }

        [Fact]
        public void AttentionResponse_GivesItsNumberAndServer()
        {
            // an attention response as a device sends it: a transport file of its own
            cios.Record header = new cios.Record();
            header.AppendDataPar("transactionId", new byte[] { 0x31, 0x32 });
            header.AppendUIntPar("SmltFlags", sml.SMLTenc.SMLT_FLAG_BEGIN | sml.SMLTenc.SMLT_FLAG_END);
            cios.Record body = new cios.Record();
            body.AppendDataPar("serverId", new byte[] { 0x05, 0x00, 0x60, 0x4C, 0xC7, 0x26, 0x00 });
            body.AppendUInt64Par("attentionNo", 0x8181C7C7FE03);
            cios.Record smlData = new cios.Record();
            sml.SMLTenc enc = new sml.SMLTenc();
            // The test expects 0 from Encode_Attention_Response, which puts the message's raw data
            // and flags into smlData.
            Assert.Equal(0, enc.Encode_Attention_Response(body, header, smlData));
            // The raw data and flags are moved into a raw-data message, and Encode(msg) frames it
            // as transport bytes, which getRawData then takes out.
            cios.Msg msg = new cios.Msg(cios.MsgTypes.Types.MSG_IF_RAWDATA_REQ);
            cios.Record ifRec = new cios.Record();
            ifRec.AppendDataPar("RawData", smlData.GetFirstPar("SmlMsgRawData").GetData());
            msg.record.AppendRecordPar("IfRec", ifRec);
            msg.record.AppendUIntPar("SmltFlags", smlData.GetFirstPar("SmltFlags").GetUInt());
            enc.Encode(msg);
            byte[] data = SML.getRawData(msg);

            List<XmlDocument> docs;
            Assert.True(new SML().SmlFileParser(data, data.Length, out docs));
            // In the template, ItemIsTarget marks which node getXmlSmlNode returns; here that is
            // attentionNo, and its value is given as 0x-hex.
            XmlNode target = SML.getXmlSmlNode(docs[0].DocumentElement,
                "<SmlAttentionRes Type=\"record\"><attentionNo Type=\"uint64\" ItemIsTarget=\"true\"/></SmlAttentionRes>", true);
            Assert.Equal("0x8181C7C7FE03", ((XmlElement)target).GetAttribute("Value"));

            var devices = new Dictionary<string, SMLParValue>();
            List<string> firmware;
            SML_MESSAGE_BODY_TYPE type;
            string serverId;
            bool attOk;
            ulong attNo;
            List<ulong> attNos;
            XmlNode node;
            // Read for ATTENTION_RESP, the file gives the body type, attOk as false, the list of
            // attention numbers, and the server ID as hex without a prefix.
            Assert.True(new SML().parseSmlFile_CollectCfg(data, data.Length, devices, out firmware, ResponseValueOf.ATTENTION_RESP,
                out type, out serverId, out attOk, out attNo, out attNos, out node));
            Assert.Equal(SML_MESSAGE_BODY_TYPE.SML_ATTENTION_RESP, type);
            Assert.False(attOk);
            Assert.Equal(new ulong[] { 0x8181C7C7FE03 }, attNos);
            Assert.Equal("0500604CC72600", serverId);
        }
    }
}
