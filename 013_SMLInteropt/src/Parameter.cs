using System;
using System.Collections;
using System.Threading;
using CommonData;

namespace SMLInteropt
{
	/// <summary>
	/// Interface Class for Smart Message communication.
	/// </summary>
	[Serializable]
	public class Parameter
	{
		public enum JobIsType
		{
			Set	= 0,
			Read	= 1
		}
		
		public enum ParameterType
		{
			MUC_DC = 0,
			MUC_PLC = 1,
			MUC_GPRS = 2,
			SYM2_GPRS = 3,
			Unkown = 4
		}

		public string serverID;
		public string serverID_Actor;
		public string username_Actor;
		public string password_Actor;
		private JobIsType jobType;
		private ParameterType parType = ParameterType.Unkown;
		public string groupID;
		public string obisTreepath;
		public string parameterName;
		public string value_str;
		public object value_obj;
		public string comment;		// shows whether there was an error during reading or writing
		public ulong attentionResponseNo;
		public cios.RecordParTypes type;
		public CommonData.eStatusId status;
		public string reqFileId; // eindeutige ID fuer die Anfrage, z.B. filename
		public ArrayList SML_PathEntry;
		public ArrayList SML_Including_Parameters;
		public bool done;

		private static int lastReqFileId = new Random().Next(1, 5000);

		public JobIsType JobType
		{
			set {jobType = value;}
			get {return jobType;}
		}

		public ParameterType ParType
		{
			set {parType = value;}
			get {return parType;}
		}


		public Parameter()
		{
			serverID = null;
			serverID_Actor = null;
			username_Actor = null;
			password_Actor = null;
			groupID= null;
			obisTreepath = null;
			parameterName= null;
			value_str= null;
			value_obj = null;
			comment = null;
			attentionResponseNo = 0;
			SML_PathEntry = null;
			done = false;
			SML_Including_Parameters = null;
			status = eStatusId.Created;
			// The ID starts at a pseudo-random value in 1..4999 per process and is incremented
			// atomically for each new parameter, so instances within a process get distinct values.
			reqFileId = Interlocked.Increment(ref lastReqFileId).ToString();
		}


		/*
		 * Transfers the status from the composit-object to its members.
		 */

		public void syncStatus()
		{
			if(SML_Including_Parameters!= null && SML_Including_Parameters.Count > 0)
			{
				foreach(Parameter par in SML_Including_Parameters)
				{
					// Pushes status and response number down the whole nested tree; done is left
					// untouched here, unlike resetStatus.
					par.status = this.status;
					par.attentionResponseNo = this.attentionResponseNo;
					par.syncStatus();
				}
			}

		}

		/*
		 *  Sets the status of all parameter within the object against the given parameters. This
		 * method should be used for setting up a new session.
		 */
		public void resetStatus(eStatusId state, bool recognized)
		{
			this.status = state;
			this.done = recognized;

			if(this.SML_Including_Parameters!= null && this.SML_Including_Parameters.Count > 0)
			{
				foreach(Parameter par in this.SML_Including_Parameters)
				{
					par.status = this.status;
					par.done = this.done;
					par.attentionResponseNo = this.attentionResponseNo;
					// The recursive call sets each child's status and done again, so the
					// assignments above only matter for the child itself.
					par.resetStatus(this.status, this.done);
				}
			}
		}

		public ArrayList createPathEntry()
		{
			// Throws when obisTreepath is null; an empty path yields one empty entry, and
			// consecutive '&' separators give empty entries too.
			string[] s = obisTreepath.Split('&');
			// Replaces any previous entry list on every call, so the returned list reflects only
			// the current obisTreepath.
			SML_PathEntry = new ArrayList();
			for (int i=0; i<s.Length; i++)
			{
				SML_PathEntry.Add(s[i]);
			}

			return SML_PathEntry;
		}
	}
}
