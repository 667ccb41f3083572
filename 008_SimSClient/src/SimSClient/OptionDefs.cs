/*
 * Holds client settings and counters as public fields with no logic. Options groups flags, counts
 * and strings, with statistics kept in an OptStat. IptOptions is a separate set of flags and a
 * name, and OptStat holds three counters.
 */
namespace SimSClient
{
	public class Options
	{
		#region status & preferences
		public bool bConnectStatus;
		public bool bLogInStatus;
		public bool WDT_enabled = true;
		public bool StopWDT_after_X_times;
		public int W_X;
		public bool DataSender;
		public int DataSendInterval = 1000;
		public bool DataReturner;
		public bool StopData_after_X_times;
		public int D_X;
		public bool StopReturnData_after_X_times;
		public int DR_X;
		public bool Reconnect_onLoginError = true;
		public bool StartCScall;
		public string Data = string.Empty;
		public string NumToCall = string.Empty;
		#endregion
		#region Statistic counters
		/// <summary>
		/// Each Options creates its own OptStat, so status is non-null unless reassigned.
		/// </summary>
		public OptStat status = new OptStat();
		#endregion
	}
	public class OptStat
	{ // Option status counters
		public int WDT_count;
		public int Data_count;
		public int DataReturn_count;
	}
    public class IptOptions
    {
        public bool register_pushtarget;
        public string PT_Name = "";
        public bool open_pushchannel;
        public bool useScrambledLogin = true;
    }
}
