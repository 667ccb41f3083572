using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using xSocket;
using Xunit;

namespace Base.Tests
{
    public class XSocketTests
    {
        /// <summary>
        /// Binding to port 0 makes the system choose an unused port. The listener is stopped so
        /// that the code under test can bind that port.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Runs once with plain receiving and once with buffered receiving, as selected by the flag
        /// passed to server.Start.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ServerAndClient_ExchangeDataAndSeeTheClose(bool bufferedRecv)
        {
            int port = FreePort();
            var server = new xServerTCP<xClientTCP>(IPAddress.Loopback, port);
            var serverClosed = new ManualResetEventSlim();
            // Each accepted connection raises OnClientConnect with its own peer, so the echo and
            // close handlers are attached per peer.
            server.OnClientConnect += peer =>
            {
                peer.OnReceiveHdl += (c, buff, count) => c.WriteQueued(buff, count); // echo, queued as the TSC3 devices send
                peer.OnCloseHdl += c => serverClosed.Set();
            };
            server.Start(bufferedRecv);
            try
            {
                var client = new xClientTCP();
                var connected = new ManualResetEventSlim();
                bool success = false;
                var echo = new List<byte>();
                var echoed = new ManualResetEventSlim();
                client.OnConnectHdl += (c, ok) => { success = ok; connected.Set(); };
                client.OnReceiveHdl += (c, buff, count) =>
                {
                    lock (echo)
                    {
                        for (int i = 0; i < count; i++) echo.Add(buff[i]);
                        // The echo may come back in several reads, so the event is set only once
                        // all five bytes have been collected; the lock is needed because the test
                        // thread reads the same list.
                        if (echo.Count >= 5) echoed.Set();
                    }
                };

                client.BeginConnect(IPAddress.Loopback, port);
                Assert.True(connected.Wait(5000));
                Assert.True(success);

                client.Write("hello");
                Assert.True(echoed.Wait(5000));
                lock (echo) Assert.Equal("hello", Encoding.ASCII.GetString(echo.ToArray()));

                // Closing the client must raise OnCloseHdl on the server's peer.
                client.Close();
                Assert.True(serverClosed.Wait(5000));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void WriteQueued_AfterAWriteWhileDisconnected_SendsOnceConnected()
        {
            int port = FreePort();
            var server = new xServerTCP<xClientTCP>(IPAddress.Loopback, port);
            var received = new List<byte>();
            var gotAll = new ManualResetEventSlim();
            server.OnClientConnect += peer =>
            {
                peer.OnReceiveHdl += (c, buff, count) =>
                {
                    lock (received)
                    {
                        for (int i = 0; i < count; i++) received.Add(buff[i]);
                        if (received.Count >= 5) gotAll.Set();
                    }
                };
            };
            server.Start(false);
            try
            {
                var client = new xClientTCP();
                // The test requires that a queued write failing before the connect neither blocks
                // later queued writes nor gets sent afterwards. Exactly "hello" must arrive, so
                // "lost" must not go out when the connection opens.
                client.WriteQueued("lost"); // not connected yet: the write fails
                var connected = new ManualResetEventSlim();
                client.OnConnectHdl += (c, ok) => connected.Set();
                client.BeginConnect(IPAddress.Loopback, port);
                Assert.True(connected.Wait(5000));

                client.WriteQueued("hello");
                Assert.True(gotAll.Wait(5000));
                lock (received) Assert.Equal("hello", Encoding.ASCII.GetString(received.ToArray()));
                client.Close();
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void BeginConnect_NoServer_ReportsFailure()
        {
            var client = new xClientTCP();
            var done = new ManualResetEventSlim();
            bool success = true;
            client.OnConnectHdl += (c, ok) => { success = ok; done.Set(); };

            // The port was just freed and has no listener, so the connect attempt is refused and
            // OnConnectHdl must report false.
            client.BeginConnect(IPAddress.Loopback, FreePort());

            Assert.True(done.Wait(5000));
            Assert.False(success);
        }
    }
}
