using System.Collections.Generic;
using System.IO;
using System.Xml;
using CommonData;
using MucDevice;

namespace DeviceHandler.Tests
{
    /// <summary>
    /// Sits where the message handler sits ("MsgHandler"): takes the SML bytes the device handler
    /// sends over LAN, lets the stand-in MUC answer them and hands the answer bytes back to the
    /// device handler as incoming data.
    /// </summary>
    class DeviceEnd : MsgNode
    {
        readonly MucDevice.Device device;
        /// <summary>The request frames in the order they arrived, each as its SML messages.</summary>
        public readonly List<List<XmlElement>> Frames = new List<List<XmlElement>>();
        /// <summary>Called as each frame arrives, before it is answered.</summary>
        public System.Action OnFrame;

        public DeviceEnd(string data) : base("MsgHandler")
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, data);
            device = MucDevice.Device.Load(file);
            File.Delete(file);
        }

        public override void OnRecvMsg(Msg msg)
        {
            if (msg.CommandID != eCommandID.Cmd_LANSendData)
                return;
            XmlDocument doc = new XmlDocument();
            List<XmlElement> frame = new List<XmlElement>();
            foreach (byte[] file in SmlCodec.TakeFiles(new List<byte>(msg.dataBlock)))
                frame.AddRange(SmlCodec.Decode(file, doc));
            lock (Frames)
                Frames.Add(frame);
            if (OnFrame != null)
                OnFrame();

            byte[] answer = SmlCodec.Encode(device.Answer(frame));
            Msg rsp = new Msg(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
            rsp.JobId = msg.JobId;
            rsp.dataBlock = answer;
            rsp.iData = answer.Length;
            PostMsg(rsp, "DevHandler");
        }
    }
}
