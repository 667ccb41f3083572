/*
 * Checks the whole read path of the summer/winter page. RequestGenerator builds the read request,
 * XMLToSML turns it into SML bytes, and MucDevice.Device, loaded from device.txt beside the test
 * assembly, decodes it, answers it and encodes the reply. SmlFileParser turns the reply back into
 * XML, and ResponseParser reads it through the same search-list entry the page uses. The TID_List
 * filled while the request is built is handed to ParseWithSearchList, which ties each answer to
 * the request it belongs to. PathList is initialised first, and its OBIS fields are the keys the
 * result is read by.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol;
using SMLInteropt;
using Xunit;

namespace MUCcontrol.Tests
{
    public class DeviceReadTests
    {
        [Fact]
        public void SummerWinterReadFindsTheDevicesStartValues()
        {
            // the summer/winter page's read request as SML bytes (SMLInteropt, as MsgJob sends it)
            PathList.InitPathList();
            TID_List tids;
            // The tids out parameter records which transaction ID was given to which read, and the
            // parse at the end needs it.
            XmlDocument request = new RequestGenerator().Build_ReadSummerWinter_Request("0500153B01EC46", "operator", "operator", out tids);
            byte[] data;
            ArrayList streams;
            Assert.True(new SML().XMLToSML(request.DocumentElement, out data, out streams));

            // answered by the stand-in device from its data file
            MucDevice.Device device = MucDevice.Device.Load(Path.Combine(Path.GetDirectoryName(typeof(DeviceReadTests).Assembly.Location), "device.txt"));
            // The request bytes are decoded into a fresh XmlDocument, answered, and encoded again,
            // so the answer goes through SML on both legs.
            byte[] answer = MucDevice.SmlCodec.Encode(device.Answer(MucDevice.SmlCodec.Decode(data, new XmlDocument())));

            // decoded as DeviceHandler does, read by the page's search list
            List<XmlDocument> docs;
            // SmlFileParser gives one XmlDocument per transport file, so docs.Single() below also
            // asserts that the reply is exactly one file.
            Assert.True(new SML().SmlFileParser(answer, answer.Length, out docs));
            SearchList sl = new SearchList();
            Assert.True(sl.AddParameter("SummerWinter_Root"));
            ResponseParser parser = new ResponseParser();
            parser.SetSearchList(sl);
            Assert.True(parser.ParseWithSearchList(docs.Single(), tids));

            ObisObj root = parser.result.searchList.Entry["SummerWinter_Root"];
            Assert.True(root.ValueIsValid);
            // The root entry holds an ObisList whose ElementList is keyed by the child's OBIS name
            // in "0x..." form, which is the form used at the next line.
            Assert.Equal(2, ((ObisList)root.value).ElementList.Count);
            ObisList summer = (ObisList)((ObisList)root.value).ElementList["0x810000090B11"].value;
            // Convert.ToInt32 is used because the test compares numbers and does not depend on the
            // exact type the parser stores for each value.
            Assert.Equal(60, Convert.ToInt32(summer.ElementList[PathList.OBIS_OffsetOfCurrentTime_SummerWinter].value));
            Assert.Equal(3, Convert.ToInt32(summer.ElementList[PathList.OBIS_MonthOfTimeChange_SummerWinter].value));
            Assert.Equal(120, Convert.ToInt32(summer.ElementList[PathList.OBIS_MinuteOfDayForTimeChange_SummerWinter].value));
        }
    }
}
