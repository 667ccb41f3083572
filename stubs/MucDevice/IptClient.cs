// Stand-in for a MUC device on an IPT master (stubs/MucDevice): logs in to the master with its
// account as a MUC does over its WAN link, accepts the connection the master passes on and answers
// the SML request files carried over it as on LAN (Device.Answer). The frames are TSC3's own IPT
// messages (TscDevice).
//   mono MucDevice.exe --ipt 127.0.0.1:N --login name:password [--data device.txt]
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using TSC3;
using TSC3.Device;
using TscTypes;

namespace MucDevice
{
    public class IptClient
    {
        public readonly Device Device;
        readonly TscDevice link = new TscDevice();
        readonly string user, password;
        readonly object sync = new object();
        readonly XmlDocument doc = new XmlDocument();
        readonly List<byte> received = new List<byte>();
        readonly List<XmlElement> requests = new List<XmlElement>();
        bool inCall;

        /// <summary>Raised with the master's answer to the login (1: logged in).</summary>
        public event Action<int> LoginAnswered;
        public event Action Closed;

        public IptClient(Device device, string user, string password)
        {
            Device = device;
            this.user = user;
            this.password = password;
            link.device_status.Protocol = eGateProtocol.IPT;
            link.OnConnected += Connected;
            link.OnIptPublicLoginResponse += (d, response, watchdog, address) => { if (LoginAnswered != null) LoginAnswered(response); };
            link.OnIptConnectionOpenRequest += Open;
            link.OnIptConnectionCloseRequest += CloseRequest;
            link.OnData += Data;
            link.OnClosed += d => { if (Closed != null) Closed(); };
        }

        public void Start(IPAddress master, int port)
        {
            link.BeginConnect(master, port);
        }

        public void Stop()
        {
            link.Close();
        }

        void Connected(TscDevice d, bool success)
        {
            if (!success)
            {
                if (LoginAnswered != null) LoginAnswered(IPT_Value.Login_Response.SocketError);
                return;
            }
            TscDeviceMsg_IptPublicLoginRequest login = new TscDeviceMsg_IptPublicLoginRequest();
            login.User = user;
            login.Password = password;
            link.SendLoginRequestMsg(login);
        }

        void Open(TscDevice d, string number, byte seq)
        {
            TscDeviceMsg_IptConnectionOpenResponse rsp = new TscDeviceMsg_IptConnectionOpenResponse(seq);
            lock (sync)
            {
                rsp.response.val = inCall ? IPT_Value.Connection_Open_Response.Verbindungspartner_ist_besetzt
                                          : IPT_Value.Connection_Open_Response.Verbindungsaufbau_erfolgreich;
                if (!inCall)
                {
                    inCall = true;
                    received.Clear();
                    requests.Clear();
                }
            }
            link.SendMsg(rsp);
        }

        void CloseRequest(TscDevice d, byte seq)
        {
            lock (sync) inCall = false;
            TscDeviceMsg_IptConnectionCloseResponse rsp = new TscDeviceMsg_IptConnectionCloseResponse(seq);
            rsp.response.val = IPT_Value.Connection_Close_Response.Verbindungsabbau_erfolgreich;
            link.SendMsg(rsp);
        }

        /// <summary>
        /// Collects the request messages of the call until the close request, then answers them
        /// all in one block, as the LAN server does.
        /// </summary>
        void Data(TscDevice d, byte[] buff, int count)
        {
            List<byte[]> answers = new List<byte[]>();
            lock (sync)
            {
                if (!inCall) return;
                for (int i = 0; i < count; i++) received.Add(buff[i]);
                foreach (byte[] file in SmlCodec.TakeFiles(received))
                    foreach (XmlElement message in SmlCodec.Decode(file, doc))
                    {
                        requests.Add(message);
                        if (message.SelectSingleNode("SmlCloseReq") == null) continue;
                        answers.Add(SmlCodec.Encode(Device.Answer(requests)));
                        requests.Clear();
                    }
            }
            foreach (byte[] answer in answers)
                link.SendData(answer, answer.Length);
        }
    }
}
