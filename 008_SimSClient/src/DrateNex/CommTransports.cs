/*
 * Sends and receives bytes over plain TCP, TLS over TCP, or UDP broadcast. DataQueque runs a
 * background worker that pops queued buffers one at a time, waits for each buffer's delay, then
 * calls the abstract OnSendData. Lan implements OnSendData by writing through its LanClient, using
 * either the plain socket path or the SslStream, and restarts a five-minute keepalive timer after
 * each send. Lan raises LANConnected, LANDisconnected and LANDataReceived from device callbacks
 * and from its own TLS connect and read callbacks. UDP_Broadcast binds a receiver on port 7259 on
 * a background thread and builds one broadcast sender per qualifying Ethernet address.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;
using System.IO.Ports;
using System.Collections;
using CommonData;
using TSC3;
using SimSClient;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

//
// Module that contains 
// class: DrateNex.Lan

namespace DrateNex
{
	/// <summary>
	/// Serialises outgoing buffers: producers push BufferObjects from any thread, and the single
	/// worker started in the constructor drains them in order, calling OnSendData for one buffer at
	/// a time.
	/// </summary>
	public abstract class DataQueque : IDisposable
	{
		SyncQueue<BufferObject> recvQ = new SyncQueue<BufferObject>("BufferObject");
		BackgroundWorker recvQ_Worker = new BackgroundWorker();
		object lockObj = new object();

		public DataQueque(string name)
		{
			recvQ.SetName(name);

			recvQ_Worker.DoWork += new DoWorkEventHandler(recvQ_Worker_DoWork);
			recvQ_Worker.WorkerSupportsCancellation = true;
			recvQ_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(recvQ_Worker_RunWorkerCompleted);
			// The worker starts before any derived constructor body runs, but it blocks in Pop
			// until the first push.
			recvQ_Worker.RunWorkerAsync();
		}

		public virtual void Dispose()
		{
		}

		void recvQ_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}
		public void PushSendJob(BufferObject bo, bool fast)		//push string on the recvQ
		{
			recvQ.Push(bo, fast);
		}
		public BufferObject PopSendJob() //blocked until an item is in the queue
		{
			return recvQ.Pop();
		}
		void recvQ_Worker_DoWork(object sender, DoWorkEventArgs e)
		{

			// Loops for the object's lifetime. Each item is fully handled, including its delay,
			// before the next Pop, so one long delay holds back every later buffer.
			while (true)
			{
				BufferObject item1 = PopSendJob();
				RecvSendJob(item1);
			}
		}
		private void RecvSendJob(BufferObject bo)
		{
			if (bo != null)
			{
				// The delay runs before the send, so it spaces a message from the one before it.
				// The default of -1 in BufferObject skips the sleep. For example, three buffers
				// with delay 100 go out at about 100, 200 and 300 ms after the worker reaches
				// them.
				if (bo.delay > 0)
				{
					Thread.Sleep(bo.delay);
				}
				OnSendData(bo.DataBuffer, bo.len);
			}
		}
		public void SendDataByInterMsgDelay(ArrayList DataBuffers, int delay)
		{
			// The lock keeps one caller's batch contiguous in the queue relative to the other
			// overload, so batches from two threads are not interleaved.
			lock (lockObj)
			{
				if (DataBuffers != null)
				{
					// Every element must be a byte[] and is sent whole, with len set to its full
					// length. Any other element type throws InvalidCastException partway through,
					// after the earlier elements are already queued.
					foreach (byte[] o in DataBuffers)
					{
						BufferObject bo = new BufferObject();
						bo.DataBuffer = o;
						bo.len = o.Length;
						bo.delay = delay;
						PushSendJob(bo, false);
					}
				}
			}
		}
		public void SendDataByInterMsgDelay(byte[] DataBuffer, int len, int delay)
		{
			lock (lockObj)
			{
				if (DataBuffer != null)
				{
					BufferObject bo = new BufferObject();
					bo.DataBuffer = DataBuffer;
					// len is taken as given and is not checked against DataBuffer.Length.
					bo.len = len;
					bo.delay = delay;
					PushSendJob(bo, false);
				}
			}
		}
		public abstract void OnSendData(byte[] DataBuffer, int len);
	}
	/// <summary>
	/// One queued send: the first len bytes of DataBuffer, sent after sleeping for delay
	/// milliseconds when delay is positive.
	/// </summary>
	public class BufferObject
	{
		public int len;
		public byte[] DataBuffer;
		public int delay = -1;
	}

}
namespace DrateNex
{
	public class Lan : DataQueque
	{
		/// <summary>
		/// After this long with no queued send, the timer sends an empty buffer.
		/// </summary>
		const int holdTCPConnectionOnTimerInterval = 300000; // 5 min.

		#region Declatations
		LanClient device_ref = null;

		private string sServerIP = string.Empty;
		/// <summary>
		/// Default port, used until LAN_ConnectToTcpServer overwrites it.
		/// </summary>
		private int iServerPort = 26863;

		private bool _connected = false;
		public bool Connected
		{
			get
			{
				return _connected;
			}
			// Setting true starts or restarts the keepalive timer, and setting false stops it. The
			// field changes even if the timer call fails, because both helpers swallow exceptions.
			set
			{
				_connected = value;
				if (_connected)
				{
					enableTimer(holdTCPConnectionOnTimer, holdTCPConnectionOnTimerInterval);
				}
				else
				{
					disableTimer(holdTCPConnectionOnTimer);
				}
			}
		}

		private System.Timers.Timer holdTCPConnectionOnTimer;

		public SimSClient.Options opt = null;

		#endregion

		#region EventHandlers
		public delegate void LANConnectDelegate(bool success, string responseMsg, TscDevice device);
		public event LANConnectDelegate LANConnected;

		public delegate void LANDisconnectedDelegate(TscDevice device);
		public event LANDisconnectedDelegate LANDisconnected;

		public delegate void LANDataReceivedDelegate(byte[] buff, int count, TscDevice device);
		public event LANDataReceivedDelegate LANDataReceived;
		#endregion

		/// <summary>
		/// Lan passes false for needs_parser. Device events are wired here so they are in place
		/// before any connect call. The timer is created disabled and keeps AutoReset's default of
		/// true, so once enabled it fires every interval.
		/// </summary>
		public Lan() : base("Lan")
		{
			device_ref = new LanClient(false);
			device_ref.OnConnected += new TscDevice.OnConnectDelegate(LAN_Dev_OnConnected);
			device_ref.OnClosed += new TscDevice.OnCloseDelegate(LAN_Dev_OnClosed);
			device_ref.OnRawDataReceive += new TscDevice.OnRawDataReceiveDelegate(device_ref_OnRawDataReceive);

			holdTCPConnectionOnTimer = new System.Timers.Timer();
			holdTCPConnectionOnTimer.Elapsed += new System.Timers.ElapsedEventHandler(HoldTCPConnectionOnTimerHandler);
		}

		/// <summary>
		/// Hands subscribers their own array of exactly count bytes rather than the device's
		/// buffer.
		/// </summary>
		private void device_ref_OnRawDataReceive(TscDevice device, byte[] buff, int count)
		{
			if (LANDataReceived != null)
			{
				byte[] newbuff = new byte[count];
				Buffer.BlockCopy(buff, 0, newbuff, 0, count);
				LANDataReceived(newbuff, count, device_ref);
			}
		}

		/// <param name="ip_">server ip</param>
		/// <param name="port_">server port</param>
		public bool LAN_ConnectToTcpServer(string ip_, int port_, Boolean useSSL_)
		{
			// The return value only tells whether starting the connect threw. The actual outcome
			// arrives later through LAN_Dev_OnConnected for plain TCP or SslConReqCallBack for
			// TLS. IPAddress.Parse accepts only a literal address, so a host name throws here and
			// the method returns false.
			bool returnValue = true;

			sServerIP = ip_;
			iServerPort = port_;
			device_ref.IsSSL = useSSL_;
			if (!device_ref.IsSSL)
			{

				try
				{
					((xSocket.xClientTCP)device_ref).BeginConnect(IPAddress.Parse(sServerIP), iServerPort);
				}
				catch (Exception ex)
				{
					System.Console.WriteLine(ex.Message);
					returnValue = false;
				}
			}
			else
			{
				try
				{
					// Each TLS connect uses a fresh TcpClient, which SslConReqCallBack reads back
					// through the LanClient passed as async state.
					device_ref.SSLclient = new TcpClient();
					device_ref.SSLclient.BeginConnect(IPAddress.Parse(sServerIP), iServerPort, new AsyncCallback(SslConReqCallBack), device_ref);
					
				}
				catch
				{
					returnValue = false;
					// Here and in the other handlers, Connected is updated only when a subscriber
					// exists; with none, the flag and the keepalive timer stay as they were.
					if (LANDisconnected != null)
					{
						Connected = false;
						LANDisconnected(device_ref);
					}
				}
			}
			return returnValue;
		}

		/// <param name="ip_">server ip</param>
		/// <param name="port_">server port</param>
		public bool LAN_DisconnectFromTcpServer(string ip_, int port_)
		{
			// ip_ and port_ are only stored; the close acts on whichever transport IsSSL selects.
			// LANDisconnected fires after either path, even when the close threw.
			bool isSucess = false;
			sServerIP = ip_;
			iServerPort = port_;

			if (!device_ref.IsSSL)
			{
				try
				{
					((xSocket.xClientTCP)device_ref).Close();
					isSucess = true;
					Connected = false;
				}
				catch (Exception ex)
				{
					System.Console.WriteLine(ex.Message);
					isSucess = false;
				}
			}
			else
			{
				try
				{
					device_ref.SSLclient.Close();
					isSucess = true;
					Connected = false;
				}
				catch (Exception ex)
				{
					System.Console.WriteLine(ex.Message);
					isSucess = false;
				}
			}
			if (LANDisconnected != null)
			{
				Connected = false;
				LANDisconnected(device_ref);
			}
			return isSucess;
		}

		void LAN_Dev_OnConnected(TscDevice device, bool success)
		{
			if (LANConnected != null)
			{
				Connected = success;
				LANConnected(success, null, device);
			}
		}

		void LAN_Dev_OnClosed(TscDevice device)
		{
			if (LANDisconnected != null)
			{
				Connected = false;
				LANDisconnected(device_ref);
			}
		}

		/// <summary>
		/// Runs on the DataQueque worker. Setting Interval on an enabled System.Timers.Timer
		/// restarts its countdown, so the keepalive fires only after 5 minutes without a queued
		/// send.
		/// </summary>
		public override void OnSendData(byte[] DataBuffer, int len)
		{
			SendData(DataBuffer, len);
			enableTimer(holdTCPConnectionOnTimer, Lan.holdTCPConnectionOnTimerInterval);
		}

		/// <summary>
		/// Calls SendData directly, bypassing the queue and its delays.
		/// </summary>
		private void HoldTCPConnectionOnTimerHandler(object sender, EventArgs e)
		{
			byte[] nullBuffer = new byte[0];
			SendData(nullBuffer, nullBuffer.Length);
		}

		private void enableTimer(System.Timers.Timer timer, int timerIntervalValue)
		{
			try
			{
				if (timer != null)
				{
					timer.Interval = timerIntervalValue;
					if (!timer.Enabled)
					{
						timer.Enabled = true;
					}
				}
			}
			catch
			{
				;
			}
		}

		private void disableTimer(System.Timers.Timer timer)
		{
			try
			{
				if (timer != null)
				{
					if (timer.Enabled)
					{
						timer.Enabled = false;
					}
				}
			}
			catch
			{
				;
			}
		}

		/// <summary>
		/// Plain TCP returns true only when WriteQueued reports available. The TLS path writes and
		/// flushes synchronously, and a failed write raises LANDisconnected.
		/// </summary>
		public bool SendData(byte[] DataBuffer, int len)
		{
			if (!device_ref.IsSSL)
			{
				xSocket.xClientTCP.QueueState resultState = ((xSocket.xClientTCP)device_ref).WriteQueued(DataBuffer, len);
				if (resultState == xSocket.xClientTCP.QueueState.available)
				{
					return true;
				}
			}
			else
			{
				try
				{
					device_ref.sslStream.Write(DataBuffer, 0, len);
					device_ref.sslStream.Flush();
					
				}
				catch
				{
					if (LANDisconnected != null)
					{
						Connected = false;
						LANDisconnected(device_ref);
					}

				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs on a thread-pool thread after BeginConnect. EndConnect must succeed before
		/// GetStream can wrap the connection, and any exception before the handshake is reported as
		/// a failed LANConnected.
		/// </summary>
		private void SslConReqCallBack(IAsyncResult ar)
		{
			LanClient client = ar.AsyncState as LanClient;
			TcpClient tcpClient = client.SSLclient;
			try
			{
				tcpClient.EndConnect(ar);
				client.sslStream = new SslStream(tcpClient.GetStream(), false, new RemoteCertificateValidationCallback(ValidateServerCertificate), null);
				client.sslStream.ReadTimeout = 5000;
				client.sslStream.WriteTimeout = 5000;
				try
				{
					// Blocks this callback thread for the whole handshake. The target name given
					// here is what the RemoteCertificateNameMismatch check in
					// ValidateServerCertificate compares against the server certificate.
					client.sslStream.AuthenticateAsClient("MUC");
					if (LANConnected != null)
					{
						Connected = true;
						LANConnected(true, null, device_ref);
					}
				}
				catch (Exception ex)
				{
					if (LANConnected != null)
					{
						Connected = false;
						// The message joins the exception text and, when present, the inner
						// exception's text on a new line.
						LANConnected(false, ex.Message + (ex.InnerException == null ? "" : "\r\n" + ex.InnerException.Message), device_ref);
					}
				}
				try
				{
					// Passes this Lan as state because SslReadCallback is static and reaches the
					// stream through lanobj.device_ref. Ssl_recBuff holds 3072 bytes, so each read
					// returns at most that many.
					client.sslStream.BeginRead(LanClient.Ssl_recBuff, 0, LanClient.Ssl_recBuff.Length, new AsyncCallback(Lan.SslReadCallback), this);
				}
				catch (Exception ex)
				{
					if (LANDisconnected != null)
					{
						Connected = false;
						LANConnected(false, ex.Message + (ex.InnerException == null ? "" : "\r\n" + ex.InnerException.Message), device_ref);
					}
				}
			}
			catch (Exception ex)
			{
				if (LANConnected != null)
				{
					Connected = false;
					LANConnected(false, ex.Message + (ex.InnerException == null ? "" : "\r\n" + ex.InnerException.Message), device_ref);
				}
			}
		}

		/// <summary>
		/// Only RemoteCertificateNameMismatch and RemoteCertificateNotAvailable reject the server;
		/// any other flag, such as RemoteCertificateChainErrors on its own, still returns true.
		/// </summary>
		public static bool ValidateServerCertificate(
		object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// Do not allow this client to communicate with unauthenticated servers.
			if (
				(sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) != System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch
				&&
				(sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable) != System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable
				)
				return true;
			return false;
		}

		/// <summary>
		/// Each completed read is copied out of the static buffer before the next BeginRead reuses
		/// it. A zero-byte read means the peer closed the stream: subscribers first get an empty
		/// array, then LANDisconnected, and no further read is started.
		/// </summary>
		static void SslReadCallback(IAsyncResult ar)
		{
			Lan lanobj = (Lan)ar.AsyncState;
			LanClient device_ref = lanobj.device_ref;
			SslStream lanstream = device_ref.sslStream;
			// Finish asynchronous read into readBuffer and return number of bytes read.
			int bytesRead = -1;
			try
			{
				bytesRead = lanstream.EndRead(ar);
				if (lanobj.LANDataReceived != null)
				{
					byte[] buff = new byte[bytesRead];
					Buffer.BlockCopy(LanClient.Ssl_recBuff, 0, buff, 0, bytesRead);
					lanobj.LANDataReceived(buff, bytesRead, device_ref);
				}

				if (bytesRead != 0)
				{
					lanstream.BeginRead(LanClient.Ssl_recBuff, 0, LanClient.Ssl_recBuff.Length, new AsyncCallback(Lan.SslReadCallback), lanobj);
				}
				else
				{
					if (lanobj.LANDisconnected != null)
					{
						lanobj.Connected = false;
						lanobj.LANDisconnected(device_ref);
					}
				}

			}
			catch
			{
				;
			}
		}
	}
}
namespace DrateNex
{
	/// <summary>
	/// Carried as async state so ReceiveCallback knows which client to end the receive on, and has
	/// an endpoint to fill with the sender's address.
	/// </summary>
	class UdpState
	{
		public System.Net.Sockets.UdpClient udpClient;
		public IPEndPoint endpoint;
	}
}
namespace DrateNex
{
	public class UDP_Broadcast
	{
		#region Declarations/Event Handlers
		Thread receiveThread = null;
		/// <summary>
		/// threadSychA lets the constructor wait until the receiver is bound. threadSychB holds the
		/// receive loop until ReceiveCallback finishes, so only one receive is pending at a time.
		/// </summary>
		ManualResetEvent threadSychA = null;
		ManualResetEvent threadSychB = null;
		bool run;
		/// <summary>
		/// Static, so one receiver is shared by all instances: a new instance's receive thread
		/// closes the previous receiver before binding port 7259 again.
		/// </summary>
		static System.Net.Sockets.UdpClient UDP_receiver = null;

		/// <summary>
		/// Event handler for more data.  You have no control over what or how
		/// much you'l get, there will just be as much satisfy new delegate count.
		/// </summary>
		/// <param name="buff">A new descriptor, holds the data and size.</param>
		public delegate void UDPDataReceivedDelegate(byte[] buff, int count, IPEndPoint remoteIP);
        /// <summary>
        /// Static, so handlers receive packets from whichever instance's receiver is current.
        /// </summary>
        public static event UDPDataReceivedDelegate UDPDataReceived;
        List<UdpNetworkClient> ClientList = new List<UdpNetworkClient>();
		#endregion

		public UDP_Broadcast()
		{
			receiveThread = new Thread(this.UDP_ReceiveData);
			threadSychA = new ManualResetEvent(false);
			threadSychB = new ManualResetEvent(false);
			receiveThread.IsBackground = true; // If the user closes the application the thread will be aborted.
			receiveThread.Start();
			/**
			 * If we do not wait here, open will be called before the thread is started
			 * and kill the queued signal.
			 */
			threadSychA.WaitOne();
			threadSychA.Reset();

            //To support Multiple Network cards
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                {
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        // Port 0 lets the system choose the local port on this address.
                        IPEndPoint endPoint = new IPEndPoint(ip.Address, 0);
                        if (ip.Address != null && ip.IPv4Mask != null)
                        {
                            byte[] addr = ip.Address.GetAddressBytes();
                            byte[] mask = ip.IPv4Mask.GetAddressBytes();
                            byte[] broadcast = new byte[4];
                            broadcast[0] = (byte)(addr[0] | ~mask[0]);
                            broadcast[1] = (byte)(addr[1] | ~mask[1]);
                            broadcast[2] = (byte)(addr[2] | ~mask[2]);
                            broadcast[3] = (byte)(addr[3] | ~mask[3]);
                            if ( ! (broadcast[0] == 255 && broadcast[1] == 255 && broadcast[2] == 255 && broadcast[3] == 255) )
                            {
                                string endIP = broadcast[0] + "." + broadcast[1] + "." + broadcast[2] + "." + broadcast[3]; 
                                System.Net.IPEndPoint remoteEndpoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(endIP), 7259);

                                // Binding each client to its own local address sets the source
                                // address of its broadcasts.
                                System.Net.Sockets.UdpClient client = new System.Net.Sockets.UdpClient(endPoint);
                                client.EnableBroadcast = true;

                                UdpNetworkClient nc = new UdpNetworkClient();
                                nc.udpClient = client;
                                nc.remoteEndpoint = remoteEndpoint;
                                ClientList.Add(nc);
                            }


                        }
                    }
                }
            }
		}

        /// <summary>
        /// Sends the same bytes to every stored broadcast endpoint, pausing 200 ms before each, so
        /// with three addresses the call blocks for about 600 ms. An empty list sends nothing.
        /// </summary>
        public void Send(byte[] buffer, int len)
        {
            
            foreach (UdpNetworkClient nc in ClientList)                
            {
                System.Threading.Thread.Sleep(200);
                nc.udpClient.Send(buffer, len, nc.remoteEndpoint);
            }
        }

		/// <summary>
		/// ReceiveData
		/// Reads data from UDP Port
		/// </summary>
		private void UDP_ReceiveData()
		{
			// Releases a receiver left by an earlier instance. This instance's ClientList is still
			// empty at this point, because the constructor stays blocked on threadSychA until
			// later.
			Close();
			System.Net.IPEndPoint endpoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 7259);
			
			UDP_receiver = new System.Net.Sockets.UdpClient(endpoint);
			UDP_receiver.EnableBroadcast = true;
			// Set socket receive timeout to 60Sec
			UDP_receiver.Client.ReceiveTimeout = 60000;
			// Receive buffer of 60000 bytes, alongside the receive timeout set above.
			UDP_receiver.Client.ReceiveBufferSize = 60000;
			UdpState status = new UdpState();
			status.endpoint = endpoint;
			status.udpClient = UDP_receiver;
			// Signals only after binding, so the constructor resumes with port 7259 already open.
			threadSychA.Set();
			run = true;
			while (run)
			{
				// The reset is needed because a ManualResetEvent stays signalled; without it, the
				// Set from the previous callback would let WaitOne pass at once.
				threadSychB.Reset();
				try
				{
					UDP_receiver.BeginReceive(new AsyncCallback(this.ReceiveCallback), status);
				}
				catch
				{
					;
				}
				threadSychB.WaitOne();
			}
		}
		/// <summary>
		/// ReceiveCallback
		/// Listens for UDP packets, sends them to event handler
		/// </summary>
		/// <param name="ar">data info</param>
		public void ReceiveCallback(IAsyncResult ar)
		{
			System.Net.Sockets.UdpClient udpClient = ((UdpState)(ar.AsyncState)).udpClient;
			System.Net.IPEndPoint endpoint = ((UdpState)(ar.AsyncState)).endpoint;
			try
			{
				// EndReceive overwrites endpoint with the sender's address. Exceptions, such as
				// those from a closed socket, are swallowed, and threadSychB is still set so the
				// loop can check run again.
				byte[] buf = udpClient.EndReceive(ar, ref endpoint);
				if (UDPDataReceived != null)
				{
					UDPDataReceived(buf, buf.Length, endpoint);
				}
			}
			catch
			{
				;
			}
			threadSychB.Set();
		}
		/// <summary>
		/// Close
		/// Stops listening on port
		/// </summary>
		public void Close()
		{
			// With run false, the loop ends after its pending receive completes. Closing
			// UDP_receiver makes that receive finish with an exception in ReceiveCallback, which
			// then releases the loop.
			run = false;
            foreach (UdpNetworkClient nc in ClientList)
            {
                nc.udpClient.Close();
            }

			if (UDP_receiver != null)
			{
				UDP_receiver.Close();
			}
		}
	}

    class UdpNetworkClient
    {
        public System.Net.Sockets.UdpClient udpClient;
        public IPEndPoint remoteEndpoint;
    }
}
namespace DrateNex
{
	/// <summary>
	/// Tsc hardware client.
	/// </summary>
	public class LanClient : TSC3.TscDevice
	{
		/// <summary>
		/// Both fields are set only by Lan when it makes a TLS connection.
		/// </summary>
		public TcpClient	SSLclient;
		public SslStream	sslStream;
		private bool useSSL;

		public LanClient(bool needs_parser) : base(needs_parser)
		{
			this.useSSL = false;
		}
		public bool IsSSL
		{
			get { return this.useSSL; }
			set { this.useSSL = value; }
		}
		/// <summary>
		/// Static, so every LanClient reads TLS data into this one 3072-byte array.
		/// </summary>
		public static byte[] Ssl_recBuff = new byte[3 * 1024];
	 }
}
