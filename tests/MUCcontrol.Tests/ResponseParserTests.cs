/*
 * Feeds ResponseParser hand-written SML XML answers in the shape the SML decoder produces, and
 * checks how plain values, child lists, attention codes and profile rows land in its result. The
 * helpers build that XML from the inside out: Leaf makes one named value, ProcParRes wraps a
 * parTree in a get-parameter response carrying a transaction ID, and Answer wraps messages in an
 * SmlFile. ParserFor builds the device-info request only for its TID_List, which maps each
 * search-list name to its transaction ID, and it registers those names in a SearchList. The tests
 * therefore take the transaction IDs from tids, so that their answers match the requests.
 */
using System.Xml;
using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol;
using Xunit;

namespace MUCcontrol.Tests
{
    public class ResponseParserTests
    {
        /// <summary>
        /// The ID is written without a prefix; ProcParRes adds "0x" where it puts the ID into the
        /// serverId value.
        /// </summary>
        const string ServerId = "0A01495452000012AB";

        static XmlDocument Answer(string messages)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<SmlFile>" + messages + "</SmlFile>");
            return doc;
        }

        static string Header(string tid)
        {
            return "<SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + tid + "\"/><groupNo Type=\"uint\" Value=\"1\"/></SmlMsgHeader>";
        }

        static string ProcParRes(string tid, string parTree)
        {
            // Every answer carries the same parTreePath. Which entry a response fills is decided
            // by its transaction ID and the parName inside parTree, and the test never varies this
            // path.
            return "<SmlMessage>" + Header(tid) + "<SmlGetProcParRes Type=\"record\"><serverId Type=\"data\" Value=\"0x" + ServerId + "\"/>" +
                "<parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"0x8181C78201FF\"/></parTreePath>" + parTree + "</SmlGetProcParRes></SmlMessage>";
        }

        static string Leaf(string obis, string type, string value)
        {
            // A leaf has procParVal type 1, and the value's Type attribute says how to read Value:
            // "data" values are 0x-hex, and "uint" values are decimal, for example "7".
            return "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"" + obis + "\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/>" +
                "<value Type=\"" + type + "\" Value=\"" + value + "\"/></procParVal></parTree>";
        }

        static ResponseParser ParserFor(out TID_List tids)
        {
            PathList.InitPathList();
            // The request document is thrown away; only tids is kept.
            new RequestGenerator().Build_DeviceInfo_Request(ServerId, "operator", "secret", out tids);
            ResponseParser parser = new ResponseParser();
            SearchList sl = new SearchList();
            // AddParameter returns true for every name it accepts, so a misspelt name fails here
            // and not later in the parse.
            Assert.True(sl.AddParameter("GeraeteIdentifikation_GeraeteKlasse"));
            Assert.True(sl.AddParameter("GeraeteIdentifikation_Hersteller"));
            Assert.True(sl.AddParameter("GeraeteIdentifikation_FwListe"));
            parser.SetSearchList(sl);
            return parser;
        }

        [Fact]
        public void ValuesOfADeviceAnswerAreRead()
        {
            TID_List tids;
            ResponseParser parser = ParserFor(out tids);
            string tidClass = tids.Requests["GeraeteIdentifikation_GeraeteKlasse"].TID;
            string tidMaker = tids.Requests["GeraeteIdentifikation_Hersteller"].TID;
            string tidFw = tids.Requests["GeraeteIdentifikation_FwListe"].TID;

            // the first document answers two of the three reads: not complete yet
            XmlDocument first = Answer(
                ProcParRes(tidClass, Leaf("0x8181C78202FF", "data", "0x4D5543")) +
                ProcParRes(tidMaker, Leaf("0x8181C78203FF", "data", "0x505249")));
            // The third argument true makes the parser add to the results it already holds. This
            // document answers two of the three reads, so the parse reports false and
            // AllValuesHaveResponse stays false.
            Assert.False(parser.ParseWithSearchList(first, tids, true));
            Assert.False(parser.result.AllValuesHaveResponse);

            XmlDocument second = Answer(ProcParRes(tidFw,
                "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C78206FF\"/><child_List Type=\"record\">" +
                Leaf("0x8181C7820701", "data", "0x312E30") + Leaf("0x8181C7820702", "uint", "7") +
                "</child_List></parTree>"));
            // With appending, the firmware answer completes the set: the two earlier values are
            // kept and all three now have a response.
            Assert.True(parser.ParseWithSearchList(second, tids, true));
            Assert.True(parser.result.AllValuesHaveResponse);

            ObisObj maker = parser.result.TryGetObisObj("GeraeteIdentifikation_Hersteller");
            Assert.Equal("data", maker.type);
            // getValue(true) gives the data value as hex without its prefix: "0x505249" becomes
            // "505249". The raw value field keeps the "0x" form, as the next check shows for the
            // class entry.
            Assert.Equal("505249", maker.getValue(true));
            Assert.Equal("0x4D5543", parser.result.searchList.Entry["GeraeteIdentifikation_GeraeteKlasse"].value);

            ObisObj fw = parser.result.TryGetObisObj("GeraeteIdentifikation_FwListe");
            Assert.True(fw.HasChildNodes);
            // A parTree that has a child_List and no procParVal becomes an ObisList keyed by each
            // child's parName.
            ObisList children = (ObisList)fw.value;
            Assert.Equal(2, children.ElementList.Count);
            // The static getValue looks up a child by its name and returns it typed by its SML
            // type, so the uint child "7" comes back as (uint)7.
            Assert.Equal((uint)7, ObisObj.getValue(children, "0x8181C7820702"));
            Assert.Equal("0x312E30", children.ElementList["0x8181C7820701"].value);

            // without appending, a document that answers only one read leaves the parse incomplete
            Assert.False(parser.ParseWithSearchList(second, tids));
        }

        [Fact]
        public void DeviceErrorAnswerIsReportedAsAttention()
        {
            TID_List tids;
            ResponseParser parser = ParserFor(out tids);
            string messages = "";
            // Each request gets its own attention answer with the same error number, so that every
            // entry in the search list receives one.
            foreach (NameToTID request in tids.Requests.Values)
            {
                messages += "<SmlMessage>" + Header(request.TID) + "<SmlAttentionRes Type=\"record\"><serverId Type=\"data\" Value=\"0x" + ServerId + "\"/>" +
                    "<attentionNo Type=\"data\" Value=\"" + Attention.OBIS_SML_ERR_AUTHENT + "\"/></SmlAttentionRes></SmlMessage>";
            }
            // Attention answers count as responses, so the parse is complete even though no entry
            // holds a value.
            Assert.True(parser.ParseWithSearchList(Answer(messages), tids, true));
            foreach (ObisObj entry in parser.result.searchList.Entry.Values)
            {
                // An entry answered by an attention has the type "ATTENTION", keeps the error
                // number, and is not valid as a value.
                Assert.Equal("ATTENTION", entry.type);
                Assert.Equal(Attention.OBIS_SML_ERR_AUTHENT, entry.Attention);
                Assert.False(entry.ValueIsValid);
            }
        }

        [Fact]
        public void ProfileRowsOfALogbookAnswerAreRead()
        {
            // two rows as the SML layer names them (SmlGetProfListRes), then the close answer
            string rows = "";
            // Two rows with valTime values 60 apart. The profile parse takes no TID_List, so both
            // rows can share the header ID "1".
            foreach (string time in new[] { "1781000000", "1781000060" })
            {
                rows += "<SmlMessage>" + Header("1") + "<SmlGetProfListRes Type=\"record\"><serverId Type=\"data\" Value=\"0x" + ServerId + "\"/>" +
                    "<valTime Type=\"record\"><type Type=\"uint\" Value=\"2\"/><value Type=\"uint\" Value=\"" + time + "\"/></valTime>" +
                    "<status Type=\"uint64\" Value=\"0x0\"/><period_List Type=\"record\"><SmlPeriodEntry Type=\"record\">" +
                    "<objName Type=\"data\" Value=\"0x8181C789E2FF\"/><unit Type=\"uint\" Value=\"255\"/><scaler Type=\"int\" Value=\"0\"/>" +
                    "<value Type=\"uint\" Value=\"65537\"/></SmlPeriodEntry></period_List></SmlGetProfListRes></SmlMessage>";
            }
            ProfileListResponses profile = new ProfileListResponses();
            ResponseParser parser = new ResponseParser();
            // ParseProfile returns false while the close response has not arrived, and the rows
            // read so far stay in the profile that was passed in.
            Assert.False(parser.ParseProfile(Answer(rows), profile));
            // The close answer, given to the same profile object in a second call, ends the list
            // and the call returns true.
            Assert.True(parser.ParseProfile(Answer("<SmlMessage>" + Header("2") + "<SmlCloseRes Type=\"record\"/></SmlMessage>"), profile));

            Assert.Equal(2, profile.Count);
            // Rows keep their arrival order. Each row's period_List is keyed by its valTime
            // string, and each key holds that row's period entries.
            Assert.Equal("1781000060", profile[1].valTime);
            PeriodEntry entry = profile[1].period_List["1781000060"][0];
            Assert.Equal("0x8181C789E2FF", entry.ObjName);
            Assert.Equal("65537", entry.Value);
        }
    }
}
