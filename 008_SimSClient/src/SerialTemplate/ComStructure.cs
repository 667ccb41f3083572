/*
 * Holds one serial connection's settings as plain get/set properties: port name, baud rate, data
 * bits, the System.IO.Ports Parity, StopBits and Handshake enums, and a dial number. Nothing is
 * validated, so values reach their users exactly as set.
 */
using System.Net.Sockets;
using System.IO.Ports;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace SerialTemplate
{
	public class ComStructure
	{
		private string portName;

		public string PortName
		{
			get { return portName; }
			set { portName = value; }
		}
		private int baudRate;

		public int BaudRate
		{
			get { return baudRate; }
			set { baudRate = value; }
		}
		private Parity parity;

		public Parity Parity
		{
			get { return parity; }
			set { parity = value; }
		}
		private int dataBits;

		public int DataBits
		{
			get { return dataBits; }
			set { dataBits = value; }
		}
		private StopBits stopBits;

		public StopBits StopBits
		{
			get { return stopBits; }
			set { stopBits = value; }
		}

		private Handshake handshake;

		public Handshake Handshake
		{
			get { return handshake; }
			set { handshake = value; }
		}

		/// <summary>
		/// Stored separately from the port settings and null until assigned.
		/// </summary>
		private string dialNumber;

		public string DialNumber
		{
			get { return dialNumber; }
			set { dialNumber = value; }
		}
	}
}
