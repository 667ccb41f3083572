using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace xSocket
{
	public class xClientTCP : xClient
	{
		public TcpClient socket = null;
		public byte[] recb;
		public static Dictionary<String, myExceptionData> ExceptionErrorList = new Dictionary<string, myExceptionData>();

		public class myExceptionData
		{
			public string msg = null;
			public string firstHappenTimestamp;
			public string firstHappenTimestampTicks; //in ticks
			public int count = 1;
		}


		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
		public delegate void OnConnectDelegate(xClientTCP xclient, bool success);
		public delegate void OnReceiveDelegate(xClientTCP xclient, byte[] buff, int count);
		public delegate void OnCloseDelegate(xClientTCP xclient);
		public delegate void OnDataSentFromWriteQueueDelegate();
		

		//  async callbacks for tcp passed to the tcpclient iface
		public AsyncCallback rcb = new AsyncCallback(OnReadCallback);
		protected   AsyncCallback wcb = new AsyncCallback(OnWriteCallback);

		object TransmitLock = new object();
		public int maxWriteQueueSize = 3000;
		protected bool PropagateCloseDone = false;

		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
		public event OnConnectDelegate OnConnectHdl;
		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
		public event OnReceiveDelegate OnReceiveHdl;
		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
		public event OnCloseDelegate OnCloseHdl;
		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
		public event OnDataSentFromWriteQueueDelegate OnDataSentFromWriteQueue;
		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx

		private xServer xServer;


		public xClientTCP()
		{
			this.recb = new byte[3072];
		}
		public xClientTCP(int buffersize)
		{
			this.recb = new byte[buffersize];
		}
		public override bool OnInit()
		{
			return true;
		}
		public void AttachChannel(TcpClient sock, xServer serv)
		{
			socket = sock;
			this.xServer = serv;
		}
		public EndPoint LocalEndPoint
		{
			get { return socket.Client.LocalEndPoint; }
		}

		public EndPoint RemoteEndPoint
		{
			get { return socket.Client.RemoteEndPoint; ; }
		}

		public NetworkStream Channel
		{
			// we have no networkstream anymore after the socket was closed so this prop is dynamic
			get
			{
				try
				{
					return socket.GetStream();
				}
				catch (System.ObjectDisposedException)
				{
					return null;
				}
				catch (InvalidOperationException)
				{
					return null;
				}
			}
		}

		public virtual void BeginRead()
		{
			if (trace) Console.Write(" br ");
			try
			{
				// parameter: (buffer, offset, size, callback, state)
				Channel.BeginRead(recb, 0, 1, rcb, this);
			}
			catch (Exception e)
			{
				catchException(e, "BeginRead");
				if (PropagateCloseDone == false)
				{
					OnClose();
					// The flag keeps OnClose from running twice when several failing paths hit one
					// connection.
					PropagateCloseDone = true; //for not caling onFree twice
				}
			}
		}

		// Callbacks

		private static void OnReadCallback(IAsyncResult ar)
		{
			xClientTCP th = (xClientTCP)ar.AsyncState;
			if (th.trace) Console.Write(" rc ");
			// With a server queue present the result is handed to the worker thread, which calls
			// EndRead there instead.
			if (th.xServer != null && th.xServer.Q_ReadResults != null)
			{
				th.xServer.Q_ReadResults.Push(ar, fast:false);
			}
			else
			{
				int count;
				int count2 = 0;
				int recbsize = 0;
				try
				{
					count = th.Channel.EndRead(ar); //ret: >0 means this way is not connection closed

					if (count != 0 && th.socket.Available > 0)
					{
						recbsize = th.socket.Available;
						// The read size is capped at recb.Length - 1 because offset 1 is used; for
						// example a 3072 buffer gives at most 3071 extra bytes.
						if (recbsize < th.recb.Length)
						{
							//fetch incomne data syncron == buffered!
							count2 = th.Channel.Read(th.recb, 1, recbsize);
						}
						else
						{
							//fetch incomne data syncron == buffered!
							count2 = th.Channel.Read(th.recb, 1, th.recb.Length - 1);
						}
					}
					// Byte 0 comes from the async read of size 1, the rest from the synchronous
					// read at offset 1, so the buffer stays in order.
					count += count2; //byte 1 mus nach byte 0 sein und nicht async
				}
				catch (Exception e)
				{
					catchException(e, "OnReadCallback");
					// A count of 0 means the peer closed the connection; an exception is treated
					// the same way.
					count = 0; // do Close() below
				}
				if (count > 0)
				{
					th.DoRead(count);
				}
				else
				{
					// connection closed
					th.Close();
				}
			}
		}
		public void Write(byte[] buff, int count)
		{
			if (buff != null & count > 0)
			{
				try
				{
					Channel.Write(buff, 0, count);
				}
				catch (Exception e)
				{
					catchException(e, "Write");
					if (PropagateCloseDone == false)
					{
						OnClose();
						PropagateCloseDone = true; //for not caling onFree twice
					}
				}
			}
		}

		public void Write(string s)
		{
			byte[] buff = Encoding.Default.GetBytes(s);
			Write(buff);
		}
		public void Write(byte[] buff)
		{
			if (buff != null)
			{
				Write(buff, buff.Length);
			}
		}
		public enum QueueState
		{
			available = 0,
			full = 1
		}
		public QueueState getQueueState()
		{
			// Full means more than half of maxWriteQueueSize bytes are waiting; for example 1501
			// bytes with the default 3000.
			if (wq == null || wq.Count <= maxWriteQueueSize/2)
			{
				return QueueState.available;
			}
			return QueueState.full;
		}

		public void WriteQueued(string s)
		{
			byte[] buff = Encoding.Default.GetBytes(s);
			WriteQueued(buff);
		}
		public QueueState WriteQueued(byte[] buff)
		{
			return WriteQueued(buff, buff.Length);
		}



		private Queue<byte> wq;
		private int BeginWriteCounter = 0; //gets incremented before an BeginWrite and cleared after EndWrite

		public static void catchException(Exception e, string caller)
		{
			lock (ExceptionErrorList)
			{
				myExceptionData dat;

				// Errors are counted per caller and exception type; only the first occurrence
				// keeps its text and timestamp.
				string msg = caller + ": " + e.GetType();

				if (ExceptionErrorList.TryGetValue(msg, out dat))
				{
					dat.count++;
				}
				else
				{
					dat = new myExceptionData();
					dat.firstHappenTimestampTicks = DateTime.Now.Ticks.ToString();
					dat.firstHappenTimestamp = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
					dat.msg = e.ToString();
					ExceptionErrorList.Add(msg, dat);
				}
			}

		}


		//wird in WriteQueued gefuellt weil alle aufrufer
		//dadurch nicht blackwuiten muessen
		public QueueState WriteQueued(byte[] buff, int count)
		{
			if(wq == null) 
			{
				wq = new Queue<byte>(maxWriteQueueSize);
			}
			lock(wq)
			{
				if(count>buff.Length) count = buff.Length;
				for (int i = 0; i < count; i++) 
				{
					wq.Enqueue(buff[i]);
				}

				// The bytes are enqueued even when the state comes back as full; the caller
				// decides whether to keep writing.
				QueueState ret = wq.Count > maxWriteQueueSize/2 ? QueueState.full : QueueState.available;

					// nach einem disconnect ist immer noch data in .wq . auffuellen
					//sonst coredump
				if(BeginWriteCounter >0)
				{
					return ret;
				}
				try
				{
					// A zero-length write starts the callback chain, and the callback sends the
					// real data from wq.
					byte[] dat = new byte[0];

					Interlocked.Increment(ref BeginWriteCounter);
					//das mit dem TransmitLock ist nicht richtig wenn der VSC sichtbar ist
					// wird der Kanal so geflutet dass die ersten Zeichen des letzten Buffers 
					//schon verloren gegangen sind
					Channel.BeginWrite(dat, 0, dat.Length, wcb, this);
				}
				catch(Exception e)
				{
					xClientTCP.catchException(e, "WriteQueued");
					Interlocked.Exchange(ref BeginWriteCounter, 0);
					// The pending bytes are dropped because the channel cannot take them.
					wq.Clear();
					if (PropagateCloseDone == false)
					{
						OnClose();
						PropagateCloseDone = true; //for not caling onFree twice
					}
				}
                
			

				return ret;
			}
		}

		private static void OnWriteCallback(IAsyncResult ar)
		{
			xClientTCP th = (xClientTCP) ar.AsyncState;
			if(th.trace) Console.Write(" wb ");
			try
			{
				th.Channel.EndWrite(ar);
				lock (th.wq)
				{
					// The finished write is counted down; if wq is empty the counter stays 0 and
					// the next WriteQueued starts a new write.
					Interlocked.Decrement(ref th.BeginWriteCounter);
					if (th.wq.Count > 0)
					{
						byte[] b;
						// At most 16384 bytes go out per write; the rest stays queued for the next
						// callback.
						if (th.wq.Count > 16384)
						{ //send queue must not be to heavy loaded 
							b = new byte[16384];
							for (int i = 0; i < 16384; i++)
							{
								b[i] = th.wq.Dequeue();
							}
						}
						else
						{
							b = th.wq.ToArray();
							th.wq.Clear();
						}
						// Incremented before the next BeginWrite so that WriteQueued, which runs
						// under the same lock, does not start a second write.
						Interlocked.Increment(ref th.BeginWriteCounter);
						if (th.OnDataSentFromWriteQueue != null) 
						{
							th.OnDataSentFromWriteQueue();
						}
						if (th.Channel != null)
						{
							th.Channel.BeginWrite(b, 0, b.Length, th.wcb, th);
						}
						else
						{
							Console.WriteLine("ch = null");
						}
					}
				}
			}
			catch(Exception e)
			{
				catchException(e, "OnWriteCallback");
				Interlocked.Exchange(ref th.BeginWriteCounter, 0);
				if (th.PropagateCloseDone == false)
				{
					th.OnClose();
					th.PropagateCloseDone = true; //for not caling onFree twice
				}
			}
		}

		//  core called by threaded or syncron reading functions
		public void DoRead(int count)
		{
			// The next read starts only after the handler returns, so recb is not overwritten
			// while it is in use.
			OnReceive(recb, count);
			BeginRead();
		}

		// non async close
		public void Close()
		{
			if (PropagateCloseDone == false)
			{
				OnClose();
				PropagateCloseDone = true; //for not caling onFree twice
			}
			socket.Close();
		}

		// connect
		public void BeginConnect(IPAddress addr, int port)
		{
			IP = addr.ToString();
			Port = port;
			// Reset so close handling runs again for the new connection.
			PropagateCloseDone = false;
			socket = new TcpClient();
			try
			{
				// Both timeouts are in milliseconds.
				socket.ReceiveTimeout = 5;
				socket.SendTimeout = 5;
				socket.BeginConnect(addr, port, new AsyncCallback(OnConnectCallback), this);
			}
			catch (Exception)
			{
				OnConnect(false);
			}
		}

		// Callback
		private void OnConnectCallback(IAsyncResult ar)
		{
			xClientTCP th = (xClientTCP)ar.AsyncState; // me
			try
			{
				th.socket.EndConnect(ar);
				OnConnect(true);
			}
			catch (Exception e)
			{
				catchException(e, "OnConnectCallback");
				OnConnect(false);
			}
		}

		/// override functions -----------------------------------------------
		public override void OnConnect(bool success)
		{
			if (OnConnectHdl != null)
			{
				// The handler runs before reading starts, so it can set things up before the first
				// OnReceive.
				OnConnectHdl(this, success);
			}
			if(success) 
			{
				BeginRead();
			}			
		}
		public override void OnReceive(byte[] buff, int count)
		{
			if (OnReceiveHdl != null)
			{
				OnReceiveHdl(this, buff, count);
			}
		}
		public override void OnClose()
		{
			// warning this has to be here else we have to make ALL socks
			// a derived class from xclientserver :D!
			if (xServer != null)
			{
				try
				{
					// if we use one serversocket for all connected clients
					// we have to remove this client else the server-client-list 
					// will contain a killed socket with can lead to an Exception on async operations 
					// like EndRead...
					xServer.RemoveClient(this);
				}
				catch
				{
				}
			}
			if (OnCloseHdl != null)
			{
				OnCloseHdl(this);
			}
		}
	}//end class xClientTCP
} //end namespace xSocket
