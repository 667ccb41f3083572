using System.Net.Sockets;


namespace xSocket
{
	/// <summary>
	/// base class for clients
	/// </summary>
	public abstract class xClient
	{
		public string IP;
		public int Port;

		/// <summary>
		/// Holds any caller object; the library only stores and returns it.
		/// </summary>
		object _userdata = null;
		public bool trace= false;
		public bool IsDevice = false;

		/// userdata -----------------------------------------------
		public object Userdata
		{
			get { return _userdata; }
			set { _userdata = value; }
		}

		/// device init call of user
		public abstract bool OnInit();
		/// chanel opened or failed
		public abstract void OnConnect(bool success);
		/// chanel closed
		public abstract void OnClose();
		/// data received
		public abstract void OnReceive(byte[] buff, int count);
	}//end class xClient
} //end namespace xSocket
