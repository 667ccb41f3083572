/*
 * Checks SML requests by a round trip: the generator's XML request is encoded to bytes and parsed
 * back, and the fields are compared as bytes or numbers. Copying an OBIS object is also checked,
 * for itself and for the element in its child list, down to every extra field of the search path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CommonData;
using MUCcontrol;
using SMLInteropt;
using Xunit;

namespace MUCcontrol.Tests
{
    public class RequestGeneratorTests
    {
        static string Value(XmlNode message, string body, string field)
        {
            // Returns the Value attribute of the field under the given body element, or null when
            // that field is absent.
            XmlElement e = (XmlElement)message.SelectSingleNode(body + "/" + field);
            return e == null ? null : e.GetAttribute("Value");
        }

        static List<string> PathEntries(XmlNode message)
        {
            return message.SelectNodes("SmlGetProcParReq/parTreePath/path_Entry").Cast<XmlElement>().Select(e => e.GetAttribute("Value")).ToList();
        }

        [Fact]
        public void ReadRequestTurnsIntoSmlAndBackUnchanged()
        {
            // The path list is static and must be filled before the generator builds a request.
            PathList.InitPathList();
            TID_List tids;
            // The '<' in the password checks that a character special in XML survives encoding.
            XmlDocument request = new RequestGenerator().Build_DeviceInfo_Request("0A01495452000012AB", "operator", "pa<ss", out tids);
            Assert.Equal(3, tids.Requests.Count);

            byte[] data;
            ArrayList byteStreams;
            Assert.True(new SML().XMLToSML(request.DocumentElement, out data, out byteStreams));
            List<XmlDocument> docs;
            Assert.True(new SML().SmlFileParser(data, data.Length, out docs));
            XmlNodeList sent = request.DocumentElement.SelectNodes("SmlMessage");
            XmlNodeList got = docs.Single().DocumentElement.SelectNodes("SmlMessage");
            // Both sides hold five messages: the open request, three reads, and the close request.
            Assert.Equal(sent.Count, got.Count);

            // open request: client, server ID and login come back as the same bytes
            Assert.Equal(Converter.HexStringToByteArray(Value(sent[0], "SmlOpenReq", "serverId")), Converter.HexStringToByteArray(Value(got[0], "SmlOpenReq", "serverId")));
            // The parser returns the bytes as hex, so the text sent is compared as its bytes.
            Assert.Equal(Converter.StringToByteArray("operator"), Converter.HexStringToByteArray(Value(got[0], "SmlOpenReq", "username")));
            Assert.Equal(Converter.StringToByteArray("pa<ss"), Converter.HexStringToByteArray(Value(got[0], "SmlOpenReq", "password")));

            // each read: its transaction ID, the login and the parameter path
            for (int i = 1; i <= 3; i++)
            {
                string tid = Value(sent[i], "SmlMsgHeader", "transactionId");
                Assert.Contains(tids.Requests.Values, r => r.TID == tid);
                Assert.Equal(Converter.StringToByteArray(tid), Converter.HexStringToByteArray(Value(got[i], "SmlMsgHeader", "transactionId")));
                Assert.Equal(Converter.HexStringToByteArray(Value(sent[i], "SmlGetProcParReq", "serverId")), Converter.HexStringToByteArray(Value(got[i], "SmlGetProcParReq", "serverId")));
                Assert.Equal(Converter.StringToByteArray("operator"), Converter.HexStringToByteArray(Value(got[i], "SmlGetProcParReq", "username")));
                // The path entries are compared as numbers, so only the values must match and not
                // how their hex text is written.
                Assert.Equal(PathEntries(sent[i]).Select(p => Converter.HexStringToULong(p)), PathEntries(got[i]).Select(p => Converter.HexStringToULong(p)));
            }
            // The second read asks for exactly these two paths, in this order.
            Assert.Equal(new ulong[] { 0x8181C78201FF, 0x8181C78203FF }, PathEntries(got[2]).Select(p => Converter.HexStringToULong(p)));
            Assert.NotNull(got[4].SelectSingleNode("SmlCloseReq"));
        }

        [Fact]
        public void CopyKeepsTheWholeSearchPathOfAnElementAndItsChildren()
        {
            // All four extra fields are set, so a copy that drops any of them fails.
            SearchPath path = new SearchPath("0x8181C78A81FF") { path5 = "0x8181C7A003FF", path6 = "0x8181C7A001FF", ResponseServerID = "0x0A01495452000012AB", SpecialHandlingOBIS = "0x8181C78A82FF" };
            ObisList list = new ObisList();
            list.ElementList.Add(path.obisNr, new ObisObj() { path = path, value = "1" });
            ObisObj copy = new ObisObj() { path = path, value = list, HasChildNodes = true }.Copy();

            // Both the copy's own path and the path of the element in its child list are checked.
            foreach (SearchPath copied in new[] { copy.path, ((ObisList)copy.value).ElementList[path.obisNr].path })
            {
                Assert.Equal(new[] { path.path5, path.path6, path.ResponseServerID, path.SpecialHandlingOBIS }, new[] { copied.path5, copied.path6, copied.ResponseServerID, copied.SpecialHandlingOBIS });
            }
        }
    }
}
