using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;


namespace xSocket
{
	public class xServer
	{
		/// <summary>
		/// Null unless Start was called with buffered receive; read callbacks then run on the
		/// worker thread instead of the I/O thread.
		/// </summary>
		public SyncQueue<IAsyncResult> Q_ReadResults;
		public bool trace = false;
		/// <summary>
		/// Guarded by its own lock because accepts and closes arrive on different threads.
		/// </summary>
		private List<xClient> clients = new List<xClient>();

		public xServer()
		{
		}
        public void AddClient(xClient client)
        {
            lock (clients)
            {
				clients.Add(client);
            }
        }
        public void RemoveClient(xClient client)
        {
            lock (clients)
            {
                clients.Remove(client);
            }
        }
    }//end class xserver

	//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
	public class xServerTCP<T> : xServer where T: xClientTCP, new() 
	{
		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
		public delegate void OnClientConnectDelegate(T xclient);
		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx
		public event OnClientConnectDelegate OnClientConnect;
		//xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx

		public String Name = "";
		TcpListener listener;
		private BackgroundWorker Q_ReadResults_Worker;

		public xServerTCP(IPAddress addr, int port)
		{
			listener = new TcpListener(addr, port);
		}

		/// it is o.k. to let the worker create exceptions
		public void Start(bool useBufferedRecv)
		{
			// Buffered receive moves EndRead and OnReceive onto one worker thread that drains
			// Q_ReadResults.
			if (useBufferedRecv)
			{
				Q_ReadResults = new SyncQueue<IAsyncResult>("xServerTCP");
				Q_ReadResults_Worker = new BackgroundWorker();
				Q_ReadResults_Worker.DoWork += new DoWorkEventHandler(Q_ReadResults_DoWork);
				Q_ReadResults_Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Q_ReadResults_Worker_RunWorkerCompleted);
				Q_ReadResults_Worker.WorkerSupportsCancellation = true;
				Q_ReadResults_Worker.RunWorkerAsync();
			}

			try
			{
				listener.Start();
			}
			catch
			{
				Console.WriteLine("!!! unable to start Server on: " + listener.LocalEndpoint + " !!!");
				StaticLog.LogConnector.LogWrite("unable to start Server on: " + listener.LocalEndpoint + " !",  EventLogEntryType.Warning);
			}
			// Accepting is attempted even if the listener failed to start; BeginAccept swallows
			// the resulting exception.
			BeginAccept();
		}

		void Q_ReadResults_Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			///kommtzu wegen dem Queue .abortAsync :- (
			Console.WriteLine(Q_ReadResults.ToString() + "  THREAD END");
			Console.WriteLine("E" + (e.Error != null ? e.Error.StackTrace : ""));
			Console.WriteLine("C" + e.Cancelled);
		}


		public void Stop()
		{
			listener.Stop();
			if (Q_ReadResults_Worker != null)
			{
				Q_ReadResults_Worker.CancelAsync();
				// CancelAsync alone cannot wake a worker blocked in Pop; AbortAsync does, and Pop
				// then returns default.
				Q_ReadResults.AbortAsync();
				// Read results still queued are dropped, so their clients never get EndRead.
				Q_ReadResults.Clear();
			}
		}

		public void StopListener()
		{
			try
			{
				listener.Stop();
			}
			catch { }
		}

		// async call back
		private void BeginAccept()
		{
			try
			{
				listener.BeginAcceptTcpClient(new AsyncCallback(OnAcceptCallback), this);

			}
			catch (Exception)
			{
			}
		}
		private void OnAcceptCallback(IAsyncResult ar)
		{
			try
			{
				TcpClient s = listener.EndAcceptTcpClient(ar);
				//------- after this the socket is open ---------------!
				// create a new instance of a client wrapper class T
				// and associate T with the socket
				T client = new T();
				client.AttachChannel(s, this);
				client.trace = this.trace;

				//ggf in OnClientConnect initialisieren, richtig wenn gehuegelt93)
				client.OnInit(); //the user has to call device.Connect();

				// call user or wrapper next level
				if (OnClientConnect != null)
				{
					OnClientConnect(client);
				}

				// start this client
				client.BeginRead();

				// The client is added only after its first read is started; any exception before
				// that drops it silently.
				AddClient(client);
			}
			catch (Exception)
			{
			}
			// next
			BeginAccept();
		}

		private void Q_ReadResults_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			while (!worker.CancellationPending)
			{
				IAsyncResult ar = Q_ReadResults.Pop();

				// Checked again because Pop returns default after an abort, and ar must not be
				// used then.
				if (!worker.CancellationPending)
				{

					T th = (T)(ar.AsyncState);

					int count;
					int count2 = 0;
					int recbsize = 0;
					try
					{
						count = th.Channel.EndRead(ar); //ret: >0 means this way is not connection closed

						// Same split as the unbuffered path: byte 0 from the async read, the rest
						// read synchronously from offset 1.
						if (count != 0 && th.socket.Available > 0)
						{
							recbsize = th.socket.Available;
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
						count += count2; //byte 1 mus nach byte 0 sein und nicht async
					}
					catch (Exception)
					{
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
		}

	} //end class xServerTCP
} //end namespace xSocket
