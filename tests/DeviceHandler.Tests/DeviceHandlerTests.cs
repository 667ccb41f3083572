/*
 * These tests run the device handler end to end through the message controller. A Link wires the
 * handler, a log handler and a DeviceEnd node in the message handler's place, then posts reads as
 * the controller does. The results are checked on the jobs, on the frames DeviceEnd recorded, and
 * on the cache files. Helpers build SML request XML, turn text into the hex form values come back
 * in, and pull values or block numbers out of documents. The upload tests write an SML upload
 * file, start it as a device job, tick the silence timer until the first window is out, and then
 * watch windows, retries and aborts. Static CommonResources settings changed by a test are
 * restored in finally or Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUCCfgLogHandler;
using MucDevice;
using Xunit;
using DevHandler = MUCcontrol_DeviceHandler.DeviceHandler;

namespace DeviceHandler.Tests
{
    public class DeviceHandlerTests
    {
        /// <summary>
        /// The same id is the device's 8181C78204FF value, the serverId of every request and the
        /// cache folder name.
        /// </summary>
        const string ServerId = "0500153B01EC46";
        /// <summary>
        /// The par lines give the values the reads expect: 8181C78203FF answers STANDIN and
        /// 8181C78202FF answers MUC-LAN.
        /// </summary>
        const string DeviceData =
            "user operator\npassword operator\n" +
            "par 8181C78201FF/8181C78202FF text MUC-LAN\n" +
            "par 8181C78201FF/8181C78203FF text STANDIN\n" +
            "par 8181C78201FF/8181C78204FF hex " + ServerId + "\n";
        /// <summary>A device that takes uploads: it has the upload parameter the blocks are written to.</summary>
        const string UploadDeviceData = DeviceData + "par 818100020001/818100020002 text OLD\n";

        /// <summary>
        /// The device handler with what the controller puts around it: the message controller, the
        /// shared job list, the LAN connection type, the log handler, and the device end in the
        /// message handler's place.
        /// </summary>
        class Link : IDisposable
        {
            public readonly MsgController Ctrl = new MsgController();
            public readonly DeviceEnd Device;
            public readonly DevHandler Dh;
            public readonly LogHandler Log;
            /// <summary>
            /// Set whenever an answer passes on to the GUI delegate; being auto-reset, each WaitOne
            /// uses up one answer.
            /// </summary>
            public readonly AutoResetEvent Answered = new AutoResetEvent(false);
            /// <summary>The requests of the last read, set before it is handed on.</summary>
            public List<MsgJob> LastRead;
            /// <summary>
            /// Each Link gets its own fresh cache folder, so cache files of one test never meet
            /// those of another.
            /// </summary>
            public readonly string CacheRoot = Path.Combine(Path.GetTempPath(), "muc-cache-" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// Field initialisers run before the constructor body, so this holds the cache path
            /// from before the constructor changes it.
            /// </summary>
            readonly string savedCachePath = CommonResources.CACHE_PATH;

            public Link(string deviceData = DeviceData)
            {
                Device = new DeviceEnd(deviceData);
                // Set before the device handler is built, so the cache files of these tests land
                // under CacheRoot, where the cache test looks for them.
                CommonResources.CACHE_PATH = CacheRoot;
                Dh = new DevHandler("DevHandler", Ctrl, null);
                // An empty job list in the controller's place; Dispose walks it to stop response
                // timers.
                Dh.deviceJobs = new Dictionary<string, DeviceJob>();
                // DeviceEnd answers only Cmd_LANSendData, so requests reach it only if the handler
                // sends over LAN.
                Dh.ConnectionType = eConnectionSource.LAN;
                Dh.onDevHandlerToGUIDelegate += m => { if (m.CommandID == eCommandID.CMD_MSGS_IN_SET_SML_REQ) Answered.Set(); };
                Log = new LogHandler("LogHandler", Ctrl);
                // All three nodes are registered before any is started, so each can post to the
                // others by name from its first message.
                Ctrl.RegisterMsgNode(Device);
                Ctrl.RegisterMsgNode(Dh);
                Ctrl.RegisterMsgNode(Log);
                Device.Start();
                Dh.Start();
                Log.Start();
            }

            /// <summary>A page's read of identification values, one request per value, handed on as the controller does.</summary>
            public List<MsgJob> Read(string id, params string[] obis)
            {
                // The job's serverId and WizzardFunctionItemId become the cache folder and file
                // name (ServerId/Identification.xml).
                DeviceJob job = new DeviceJob(id, null, null);
                job.serverId = ServerId;
                job.WizzardFunctionItemId = "Identification";
                List<MsgJob> reads = new List<MsgJob>();
                foreach (string o in obis)
                {
                    // The request id joins the job id and the OBIS code, so two values read in one
                    // job still get distinct ids.
                    MsgJob read = new MsgJob(id + o, null, null);
                    read.ReadSource = eReadSource.MUC;
                    // Each request is a whole SML file: open with the operator login, one get
                    // request for path 8181C78201FF then the value, and close.
                    read.XSmlReqDoc.LoadXml("<SmlFile>" +
                        Message("<SmlOpenReq Type=\"record\"><clientId Type=\"data\" Value=\"0x010203040506\"/><reqFileId Type=\"data\" Value=\"0x3031\"/>" + Server() +
                                "<username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"operator\"/></SmlOpenReq>") +
                        Message("<SmlGetProcParReq Type=\"record\">" + Server() + "<parTreePath Type=\"record\">" +
                                "<path_Entry Type=\"uint64\" Value=\"0x8181C78201FF\"/><path_Entry Type=\"uint64\" Value=\"0x" + o + "\"/></parTreePath></SmlGetProcParReq>") +
                        Message("<SmlCloseReq Type=\"record\"/>") + "</SmlFile>");
                    job.addMsgJob(read);
                    reads.Add(read);
                }
                // LastRead is set before posting, so an OnFrame callback running on DeviceEnd's
                // thread already sees this read's requests.
                LastRead = reads;
                Msg msg = new Msg(eCommandID.CMD_MSGS_IN_READ_SML_REQ);
                msg.deviceJob = job;
                msg.IP = "127.0.0.1";
                job.RootMsgReference = msg;
                Ctrl.PostMsg(msg, "DevHandler");
                return reads;
            }

            public void Dispose()
            {
                // The loops walk copies of the dictionary values, so the dictionaries can change
                // while the loop runs without breaking it.
                foreach (UpdateHandler uh in new List<UpdateHandler>(Dh.updateHandlers.Values))
                    uh.Stop();
                foreach (DeviceJob job in new List<DeviceJob>(Dh.deviceJobs.Values))
                    job.disableResponseTimer();
                Log.Stop();
                Dh.Stop();
                Device.Stop();
                // The cache path is put back and the temp folder removed after the nodes have
                // stopped.
                CommonResources.CACHE_PATH = savedCachePath;
                if (Directory.Exists(CacheRoot))
                    Directory.Delete(CacheRoot, true);
            }
        }

        static string Server()
        {
            return "<serverId Type=\"data\" Value=\"0x" + ServerId + "\"/>";
        }

        /// <summary>
        /// Reads leave the transaction id out; the upload file gives each message its own one.
        /// </summary>
        static string Message(string body, string transactionId = null)
        {
            return "<SmlMessage><SmlMsgHeader Type=\"record\">" +
                   (transactionId == null ? "" : "<transactionId Type=\"data\" Value=\"" + transactionId + "\"/>") +
                   "<groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader>" + body + "</SmlMessage>";
        }

        /// <summary>
        /// Values come back as data, so the expected value is the text's bytes under
        /// Encoding.Default written as "0x" plus hex.
        /// </summary>
        static string Text(string text)
        {
            return "0x" + SmlCodec.Hex(System.Text.Encoding.Default.GetBytes(text));
        }

        static List<string> Values(XmlDocument doc)
        {
            List<string> values = new List<string>();
            // Only values inside get-response parameter trees match, in document order; request
            // values are never counted.
            foreach (XmlElement v in doc.SelectNodes("//SmlGetProcParRes/parTree/procParVal/value"))
                values.Add(v.GetAttribute("Value"));
            return values;
        }

        /// <summary>
        /// Polls every 20 ms and fails the test with "timed out" if done is still false after 10 s.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void DeviceJob_IsSentToTheDevice_AndItsAnswerReachesTheJob()
        {
            using (Link link = new Link())
            {
                MsgJob read = link.Read("job1", "8181C78203FF")[0];

                // The open, get and close requests of one read go out together as a single frame.
                Assert.True(link.Answered.WaitOne(10000));
                Assert.Single(link.Device.Frames);
                Assert.Equal(DeviceStatusId.Done, read.current_status);
                Assert.Equal(new List<string> { Text("STANDIN") }, Values(read.XSmlResDoc));
            }
        }

        [Fact]
        public void DeviceJob_StepByStep_SendsTheNextRequestOnlyAfterTheAnswerBefore()
        {
            // The step-by-step order tested below is the default of a new DeviceJob.
            Assert.Equal(CommonResources.eMsgComVariant.Variant_StepByStep, new DeviceJob("x", null, null).msgComVariant);
            using (Link link = new Link())
            {
                List<DeviceStatusId> firstOnArrival = new List<DeviceStatusId>();
                // Records the first request's status each time a frame arrives. Idle on the first
                // frame and Done on the second shows that the second request left only after the
                // first was answered.
                link.Device.OnFrame = () => firstOnArrival.Add(link.LastRead[0].current_status);
                List<MsgJob> reads = link.Read("job1", "8181C78203FF", "8181C78202FF");

                WaitFor(() => reads[1].current_status == DeviceStatusId.Done);
                Assert.Equal(new List<DeviceStatusId> { DeviceStatusId.Idle, DeviceStatusId.Done }, firstOnArrival);
                Assert.Equal(new List<string> { Text("STANDIN") }, Values(reads[0].XSmlResDoc));
                Assert.Equal(new List<string> { Text("MUC-LAN") }, Values(reads[1].XSmlResDoc));
            }
        }

        [Fact]
        public void Cache_WritesXsmlFileForServerId_AndAppendsOnSecondRead()
        {
            using (Link link = new Link())
            {
                string file = Path.Combine(Path.Combine(link.CacheRoot, ServerId), "Identification.xml");
                // Reading the file may fail while it is missing or being written; an empty list
                // then keeps WaitFor polling.
                Func<List<string>> cached = () =>
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(file);
                        return Values(doc);
                    }
                    catch (Exception) { return new List<string>(); }
                };
                link.Read("job1", "8181C78203FF");
                WaitFor(() => cached().Count == 1);
                link.Read("job2", "8181C78202FF");
                // The second job's value is appended to the same file instead of replacing it.
                WaitFor(() => cached().Count == 2);
                Assert.Equal(new List<string> { Text("STANDIN"), Text("MUC-LAN") }, cached());
            }
        }

        [Fact]
        public void Cache_StoresAWrittenTextStartingWithZero_AsHexLikeTheReadValue()
        {
            Cache cache = new Cache();
            cache.rootDirPath = Path.Combine(Path.GetTempPath(), "muc-cache-" + Guid.NewGuid().ToString("N"));
            // {0} takes the value; the body holds no other braces, so string.Format puts it in
            // unchanged.
            string body = Server() + "<parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"0x8181C78201FF\"/><path_Entry Type=\"uint64\" Value=\"0x8181C78203FF\"/></parTreePath>" +
                          "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8181C78203FF\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" Value=\"{0}\"/></procParVal></parTree>";
            try
            {
                XmlDocument read = new XmlDocument();
                read.LoadXml("<SmlFile>" + Message("<SmlGetProcParRes Type=\"record\">" + string.Format(body, Text("STANDIN")) + "</SmlGetProcParRes>") + "</SmlFile>");
                cache.CreateOrAppendXSMLFile(ServerId, "Identification", ServerId, read);
                XmlDocument write = new XmlDocument();
                // "0911" is text that looks like hex digits and starts with a zero.
                write.LoadXml("<SmlFile>" + Message("<SmlSetProcParReq Type=\"record\">" + string.Format(body, "0911") + "</SmlSetProcParReq>") + "</SmlFile>");
                cache.CreateOrAppendXSMLFile(ServerId, "Identification", ServerId, write);

                XmlDocument cached = new XmlDocument();
                cached.Load(Path.Combine(Path.Combine(cache.rootDirPath, ServerId), "Identification.xml"));
                // A single value remains: the written value replaced the read one for the same
                // parameter, stored as the hex of its text bytes like a read value.
                Assert.Equal(new List<string> { Text("0911") }, Values(cached));
            }
            finally
            {
                if (Directory.Exists(cache.rootDirPath))
                    Directory.Delete(cache.rootDirPath, true);
            }
        }

        /// <summary>
        /// An upload file as the update handler reads it: SML messages without transport frame, an
        /// open request, the upload-init request naming the file and its block count, one request per
        /// block, a close request.
        /// </summary>
        static byte[] UploadFile(int blocks)
        {
            // Transaction ids are 0x4630 for the open request and 0x4631 for the upload-init
            // request; block n gets 0x46 followed by 0x31+n, so block 1 gets 0x4632 and block 3
            // gets 0x4634; the close request gets 0x4639.
            string xml = "<SmlFile>" + Message("<SmlOpenReq Type=\"record\"><clientId Type=\"data\" Value=\"0x010203040506\"/><reqFileId Type=\"data\" Value=\"0x3031\"/>" + Server() + "</SmlOpenReq>", "0x4630");
            string path = "<parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"0x818100020001\"/></parTreePath>";
            // The upload-init request sets 818100020002 to the file name FW01 and 818100020003 to
            // the block count.
            xml += Message("<SmlSetProcParReq Type=\"record\">" + Server() + path +
                   "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020001\"/><child_List Type=\"record\">" +
                   "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020002\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" Value=\"" + Text("FW01") + "\"/></procParVal></parTree>" +
                   "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020003\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" Value=\"" + blocks + "\"/></procParVal></parTree>" +
                   "</child_List></parTree></SmlSetProcParReq>", "0x4631");
            // Each block sets 818100020005 to its number and 818100020006 to 0xA0B0C0D0E0F0 plus
            // the number as two hex digits; block 2 carries 0xA0B0C0D0E0F002.
            for (int block = 1; block <= blocks; block++)
                xml += Message("<SmlSetProcParReq Type=\"record\">" + Server() + path +
                       "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020001\"/><child_List Type=\"record\">" +
                       "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020005\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" Value=\"" + block + "\"/></procParVal></parTree>" +
                       "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020006\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" Value=\"0xA0B0C0D0E0F0" + block.ToString("X2") + "\"/></procParVal></parTree>" +
                       "</child_List></parTree></SmlSetProcParReq>", "0x46" + (0x31 + block).ToString("X2"));
            xml += Message("<SmlCloseReq Type=\"record\"/>", "0x4639") + "</SmlFile>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            byte[] framed;
            System.Collections.ArrayList messages;
            // XMLToSML returns the bytes with their SML transport frame; the update handler reads
            // unframed messages.
            Assert.True(new SMLInteropt.SML().XMLToSML(doc.DocumentElement, out framed, out messages));
            return Unframe(framed);
        }

        /// <summary>The message bytes of an SML transport file (escape sequences undone, fill bytes dropped).</summary>
        static byte[] Unframe(byte[] file)
        {
            List<byte> data = new List<byte>();
            // Skips the opening escape sequence 1B1B1B1B and the start marker, then reads 4-byte
            // groups.
            int i = 8;
            for (; ; i += 4)
            {
                // Four escape bytes followed by four more mean escaped data: the first four are
                // skipped and the next four kept. Four escape bytes followed by anything else
                // start the end sequence.
                bool escape = file[i] == 0x1B && file[i + 1] == 0x1B && file[i + 2] == 0x1B && file[i + 3] == 0x1B;
                if (escape && file[i + 4] != 0x1B)
                    break;
                if (escape)
                    i += 4;
                for (int k = 0; k < 4; k++)
                    data.Add(file[i + k]);
            }
            // The byte after 0x1A in the end sequence is the fill byte count. With 2 fill bytes,
            // the last two collected bytes are dropped.
            data.RemoveRange(data.Count - file[i + 5], file[i + 5]);
            return data.ToArray();
        }

        /// <summary>
        /// Collects the block number of every block request in a frame, in message order; the
        /// numbers were written in decimal.
        /// </summary>
        static List<int> Blocks(List<XmlElement> frame)
        {
            List<int> blocks = new List<int>();
            foreach (XmlElement m in frame)
                foreach (XmlElement v in m.SelectNodes("SmlSetProcParReq/parTree/child_List/parTree[parName/@Value='0x818100020005']/procParVal/value"))
                    blocks.Add(Convert.ToInt32(v.GetAttribute("Value")));
            return blocks;
        }

        /// <summary>
        /// Starts the upload of the file as a device job and ticks the silence timer until the first
        /// window has gone out; upper receives what the update handler reports upward.
        /// </summary>
        static DeviceJob Upload(Link link, string file, Action<Msg> upper)
        {
            // The upload job carries the login, the file, the upload type and the step-by-step
            // variant, and is started with hwCmdIncomming like a controller command.
            DeviceJob job = new DeviceJob("upload", null, null);
            job.serverId = ServerId;
            job.username = "operator";
            job.password = "operator";
            job.firmwareUpdate_filePath = file;
            job.uploadType = CommonResources.eUploadType.CONFIG;
            job.uploadVariant = CommonResources.eUploadVariant.Variant_StepByStep;
            Msg start = new Msg(eCommandID.hwCmdIncomming);
            start.deviceJob = job;
            start.IP = "127.0.0.1";
            job.RootMsgReference = start;
            link.Ctrl.PostMsg(start, "DevHandler");

            // the first window waits for a quiet line: the silence timer ticks until it is sent
            WaitFor(() => link.Dh.updateHandlers.ContainsKey("upload"));
            // The update handler is keyed by the job id.
            UpdateHandler uh = link.Dh.updateHandlers["upload"];
            uh.onToUpperInstanceDelegate += m => upper(m);
            // A tick is posted to the handler's own address every 20 ms until the status query and
            // the first window have both reached the device. Frames is locked because DeviceEnd
            // adds to it on its own thread.
            WaitFor(() =>
            {
                Msg tick = new Msg(eCommandID.hwMsgReqSilenceTimer);
                tick.deviceJob = job;
                uh.PostMsg(tick, uh.Address);
                lock (link.Device.Frames)
                    return link.Device.Frames.Count >= 2;
            });
            return job;
        }

        [Fact]
        public void Transfer_IsCutIntoBlocks_AndEachBlockIsAcknowledgedInTurn()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, UploadFile(3));
            // The window size is static; it is set to 2 for this test and restored in finally.
            int windowSize = CommonResources.fileUpload_windowSize;
            CommonResources.fileUpload_windowSize = 2;
            try
            {
                using (Link link = new Link(UploadDeviceData))
                {
                    ManualResetEvent completed = new ManualResetEvent(false);
                    DeviceJob job = Upload(link, file, m => { if (m.CommandID == eCommandID.hwMsgUploadCompleted) completed.Set(); });

                    Assert.True(completed.WaitOne(10000));
                    lock (link.Device.Frames)
                    {
                        // the status query, then the windows: each sent only after the blocks before were acknowledged
                        Assert.Equal(3, link.Device.Frames.Count);
                        // The second message of the first frame, after the open request, is the
                        // status query.
                        Assert.NotNull(link.Device.Frames[0][1].SelectSingleNode("SmlGetProcParReq"));
                        Assert.Equal(new List<int> { 1 }, Blocks(link.Device.Frames[1]));
                        // The first window carries block 1 and the next one carries blocks 2 and
                        // 3, sent only after the device answered the first.
                        Assert.Equal(new List<int> { 2, 3 }, Blocks(link.Device.Frames[2]));
                    }
                    // All three blocks were counted as handled.
                    Assert.Equal(3, job.firmwareUpdate_requestCount_handled);
                }
            }
            finally
            {
                CommonResources.fileUpload_windowSize = windowSize;
                File.Delete(file);
            }
        }

        /// <summary>Lets the update handler's watchdog, if it is running, run out now instead of after a minute.</summary>
        static void ExpireWatchdog(UpdateHandler uh)
        {
            // Reaches the watchdog timer through the private context field. An interval of 1 ms
            // makes the running timer elapse almost at once instead of after a minute.
            object context = typeof(UpdateHandler).GetField("context", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(uh);
            object watchdog = context.GetType().GetField("watchdog").GetValue(context);
            ((System.Timers.Timer)watchdog.GetType().GetField("WatchdogTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(watchdog)).Interval = 1;
        }

        [Fact]
        public void Transfer_DeviceSilentInEveryStatusRound_IsGivenUpWhenTheRetriesAreUsed()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, UploadFile(3));
            int windowSize = CommonResources.fileUpload_windowSize;
            int retries = CommonResources.fileUpload_retries_max;
            CommonResources.fileUpload_windowSize = 2;
            // With two retries, the upload gives up after the second status round that gets no
            // answer.
            CommonResources.fileUpload_retries_max = 2;
            try
            {
                // Without the upload parameter the device refuses the first window.
                using (Link link = new Link(DeviceData))
                {
                    // the device answers the status query and refuses the first window, then falls silent
                    link.Device.OnFrame = () => { if (link.Device.Frames.Count > 2) throw new IOException("silent"); };
                    ManualResetEvent aborted = new ManualResetEvent(false);
                    Upload(link, file, m => { if (m.CommandID == eCommandID.hwMsgUploadAbortedFiveResp) aborted.Set(); });
                    UpdateHandler uh = link.Dh.updateHandlers["upload"];

                    // Each silent round ends only when the watchdog runs out, so it is made to run
                    // out once for each frame that gets no answer.
                    WaitFor(() => { lock (link.Device.Frames) return link.Device.Frames.Count == 3; });
                    ExpireWatchdog(uh);
                    WaitFor(() => { lock (link.Device.Frames) return link.Device.Frames.Count == 4; });
                    ExpireWatchdog(uh);

                    Assert.True(aborted.WaitOne(10000));
                    lock (link.Device.Frames)
                        Assert.NotNull(link.Device.Frames[3][1].SelectSingleNode("SmlGetProcParReq"));
                }
            }
            finally
            {
                CommonResources.fileUpload_windowSize = windowSize;
                CommonResources.fileUpload_retries_max = retries;
                File.Delete(file);
            }
        }

        [Fact]
        public void Transfer_BlockTheDeviceRefuses_IsRetriedAndNotPassedOver()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, UploadFile(3));
            int windowSize = CommonResources.fileUpload_windowSize;
            CommonResources.fileUpload_windowSize = 2;
            try
            {
                using (Link link = new Link(DeviceData))
                {
                    ManualResetEvent aborted = new ManualResetEvent(false);
                    Upload(link, file, m => { if (m.CommandID == eCommandID.hwMsgUploadAbortedFiveResp) aborted.Set(); });

                    Assert.True(aborted.WaitOne(10000));
                    lock (link.Device.Frames)
                    {
                        // status query and first window, once more after the refusal, then the upload gives up
                        Assert.Equal(4, link.Device.Frames.Count);
                        Assert.NotNull(link.Device.Frames[2][1].SelectSingleNode("SmlGetProcParReq"));
                        Assert.Equal(new List<int> { 1 }, Blocks(link.Device.Frames[3]));
                    }
                }
            }
            finally
            {
                CommonResources.fileUpload_windowSize = windowSize;
                File.Delete(file);
            }
        }
    }
}
