// Stand-in for a MUC device (stubs/MucDevice): listens on 127.0.0.1 at the port it is told, as a
// MUC does for the program's LAN connection (TCP, or TLS when given a certificate), reads the SML
// request files the program sends and writes back the device's answer to each. With --ipt it
// logs in to an IPT master instead and answers there (IptClient).
//   mono MucDevice.exe --port N [--data device.txt] [--cert muc.pfx]
//   mono MucDevice.exe --ipt 127.0.0.1:N --login name:password [--data device.txt]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml;

namespace MucDevice
{
    public class Program
    {
        static void Main(string[] args)
        {
            int port = 0;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt");
            string cert = null;
            string ipt = null, login = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--cert") cert = args[i + 1];
                else if (args[i] == "--ipt") ipt = args[i + 1];
                else if (args[i] == "--login") login = args[i + 1];
            }
            if (ipt != null && login != null && login.Contains(":"))
            {
                string[] master = ipt.Split(':');
                string[] account = login.Split(new[] { ':' }, 2);
                IptClient client = new IptClient(Device.Load(data), account[0], account[1]);
                client.LoginAnswered += response =>
                {
                    Console.WriteLine(response == 1 ? "MUC stand-in " + client.Device.ServerIdHex + " logged in to the IPT master " + ipt + " as " + account[0]
                                                    : "IPT login refused (" + response + ")");
                    if (response != 1) Environment.Exit(1);
                };
                client.Closed += () => { Console.WriteLine("IPT master closed the link"); Environment.Exit(1); };
                client.Start(IPAddress.Parse(master[0]), int.Parse(master[1]));
                Thread.Sleep(Timeout.Infinite);
            }
            if (port <= 0)
            {
                Console.WriteLine("usage: MucDevice.exe --port N [--data device.txt] [--cert muc.pfx]");
                Console.WriteLine("       MucDevice.exe --ipt host:port --login name:password [--data device.txt]");
                Environment.Exit(2);
            }
            Server server = new Server(Device.Load(data), port, cert == null ? null : new X509Certificate2(cert));
            server.Start();
            Console.WriteLine("MUC stand-in " + server.Device.ServerIdHex + " listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class Server
    {
        public readonly Device Device;
        readonly TcpListener listener;
        readonly X509Certificate2 certificate;

        public Server(Device device, int port, X509Certificate2 certificate)
        {
            Device = device;
            this.certificate = certificate;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch { return; }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        /// <summary>
        /// Collects the request messages of one connection until the close request, then answers
        /// them all in one write; a connection may carry one request file after the other.
        /// </summary>
        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (certificate != null)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(certificate);
                        stream = ssl;
                    }
                    XmlDocument doc = new XmlDocument();
                    List<byte> received = new List<byte>();
                    List<XmlElement> requests = new List<XmlElement>();
                    byte[] buf = new byte[4096];
                    int n;
                    while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                    {
                        for (int i = 0; i < n; i++) received.Add(buf[i]);
                        foreach (byte[] file in SmlCodec.TakeFiles(received))
                        {
                            foreach (XmlElement message in SmlCodec.Decode(file, doc))
                            {
                                requests.Add(message);
                                if (message.SelectSingleNode("SmlCloseReq") == null) continue;
                                int restarts = Device.Restarts;
                                byte[] answer = SmlCodec.Encode(Device.Answer(requests));
                                stream.Write(answer, 0, answer.Length);
                                stream.Flush();
                                requests.Clear();
                                if (Device.Restarts != restarts) return; // restarted: the link ends, the device listens on
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("connection ended: " + ex.Message);
                }
            }
        }
    }
}
