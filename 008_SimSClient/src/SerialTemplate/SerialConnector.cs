/*
 * Drives a dial-up modem over a serial port: it opens the port with the settings in comStructure,
 * can send an init string, dials, and reads the modem's text replies until one contains CONNECT.
 * Until Connected is true, incoming text is buffered up to a carriage return, reformatted with
 * "->" prefixes, posted to the GUI through msgCtrl and scanned for result words that raise
 * MODEMConnected or MODEMDisconnected. Once Connected is true, received bytes go raw to
 * MODEMDataReceived, and outgoing data is written without an added newline. Connected and
 * ConnectionLost are shared by the serial event handlers, the open and close paths and Dispose.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CommonData;
using DrateNex;
using SimSClient;

namespace SerialTemplate
{
    public class SerialConnector : DataQueque
    {
        #region Private Fields

        /// <summary>
        /// Supplies the port name, baud rate, parity, data bits, stop bits, handshake and dial
        /// number; it is read on each open and when MODEMDisconnected is raised.
        /// </summary>
        public ComStructure comStructure;
        private bool isDisposed;
        public bool Connected;
        /// <summary>
        /// Set when a connected link is closed, so that a later NO CARRIER, ERROR or BUSY reply is
        /// reported as a disconnect rather than as a failed connection attempt.
        /// </summary>
        public bool ConnectionLost;
        private SerialPort serialPort;

        #endregion Private Fields

        #region Public Constructors

        private MsgController msgCtrl;

        public SerialConnector(ComStructure comStructure, MsgController msgCtrl)
            : base("Lan")
        {
            this.msgCtrl = msgCtrl;

            this.comStructure = comStructure;
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SerialConnector()
        {
            Dispose(false);
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Releases the port only once, guarded by isDisposed, but updates the connection flags on
        /// every call, so disposing a connected instance marks it ConnectionLost; the finalizer
        /// path and Dispose() take the same steps.
        /// </summary>
        protected virtual void Dispose(bool disposed)
        {
            if (!isDisposed)
            {
                if (serialPort != null)
                {
                    serialPort.Close();
                    serialPort.Dispose();
                    serialPort = null;
                }
                isDisposed = true;
            }

            if (Connected)
            {
                ConnectionLost = true;
            }
            Connected = false;
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// The single worker used by the _ASynch methods; starting a new open or close aborts any
        /// worker that is still held here.
        /// </summary>
        private Thread thread = null;

        public void CloseSerialPort_ASynch()
        {
            ParameterizedThreadStart start = new ParameterizedThreadStart(methode);
            if (this.thread != null)
            {
                this.thread.Abort();
            }
            this.thread = new Thread(start);
            this.thread.Start("Close");
        }

        public void CloseSerialPort()
        {
            if (serialPort != null)
            {
                serialPort.Close();
                serialPort.Dispose();
                serialPort = null;
            }

            if (Connected)
            {
                ConnectionLost = true;
            }
            Connected = false;
        }

        public void CreateAndOpenSerialPort_ASynch()
        {
            ParameterizedThreadStart start = new ParameterizedThreadStart(methode);
            if (this.thread != null)
            {
                this.thread.Abort();
            }
            this.thread = new Thread(start);
            this.thread.Start("Open");
        }

        /// <summary>
        /// Runs on the worker thread: "Open" and "Close" select the matching synchronous method,
        /// any other value does nothing, and exceptions are caught and dropped so the worker ends
        /// quietly.
        /// </summary>
        private void methode(object parameter)
        {
            try
            {
                if (parameter is string && ((string)parameter) == "Open")
                {
                    CreateAndOpenSerialPort();
                }
                else if (parameter is string && ((string)parameter) == "Close")
                {
                    CloseSerialPort();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces any existing port, so calling it again reconnects from scratch; ConnectionLost
        /// is cleared first so replies to this attempt count as connection results.
        /// </summary>
        public void CreateAndOpenSerialPort()
        {
            ConnectionLost = false;
            if (serialPort != null)
            {
                // The handler is detached before closing so the old port's DataReceived cannot
                // feed text into this attempt's buffer.
                serialPort.DataReceived -= readDataFromSerialPort;
                serialPort.Close();
                serialPort.Dispose();
            }

            try
            {
               serialPort = new SerialPort(comStructure.PortName, comStructure.BaudRate, comStructure.Parity,
                                                         comStructure.DataBits, comStructure.StopBits);
            }
            catch
            {
                serialPort = null;
                // A port that cannot be constructed is reported as a failed connection, and
                // nothing is opened.
                MODEM_Dev_OnConnected(false);
                return;
            }

            serialPort.Handshake = comStructure.Handshake;
            serialPort.DtrEnable = true;
            serialPort.Encoding = Encoding.UTF8;

            // Attached before Open so the first modem reply is not missed.
            serialPort.DataReceived += readDataFromSerialPort;
            try
            {
                serialPort.Open();

                serialPort.PinChanged += new SerialPinChangedEventHandler(serialPort_PinChanged);
                serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(serialPort_ErrorReceived);

                // Each character is cast to a byte, which keeps only its low 8 bits; the init
                // string is sent as a newline-terminated command because Connected is still false,
                // and the sleep gives the modem modemInitDelay milliseconds before dialing.
                if (CommonResources.modemInit == true)
                {
                    string initString = CommonResources.modemInitString;
                    byte[] byteInitString = new byte[initString.Length];
                    for (int i = 0; i < initString.Length; i++)
                        byteInitString[i] = (byte)initString[i];

                    SendDataToSerialPort(byteInitString, byteInitString.Length);
                    Thread.Sleep(CommonResources.modemInitDelay);
                }

                string dialnumber;
                // ATDT selects tone dialing and ATD the modem's default; with DialNumber "123" and
                // tone dialing on, the bytes "ATDT123" are sent and SendDataToSerialPort appends
                // the newline.
                if (CommonResources.modemToneDialing == true)
                {
                    dialnumber = "ATDT" + comStructure.DialNumber;
                }
                else
                {
                    dialnumber = "ATD" + comStructure.DialNumber;
                }

                byte[] byteDialNumber = new byte[dialnumber.Length];
                for (int i = 0; i < dialnumber.Length; i++)
                    byteDialNumber[i] = (byte)dialnumber[i];

                SendDataToSerialPort(byteDialNumber, byteDialNumber.Length);
            }
            catch
            {
                // Any failure while opening, initialising or dialing is reported as a failed
                // connection attempt.
                MODEM_Dev_OnConnected(false);
            }
        }

        /// <summary>
        /// A reply is processed only once the buffered text contains a carriage return.
        /// </summary>
        private static readonly string breakCondition = "\r";

        /// <summary>
        /// Collects partial reply text across DataReceived events; it is cleared after each
        /// processed reply.
        /// </summary>
        private string dataToRecieve = string.Empty;

        private void serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        /// <summary>
        /// A carrier-detect drop ends an established link as a disconnect, or is reported as a
        /// failed attempt if no CONNECT has been seen yet.
        /// </summary>
        private void serialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            if (e.EventType == SerialPinChange.CDChanged)
            {
                if (!serialPort.CDHolding)
                {
                    if (Connected)
                    {
                        MODEM_Dev_OnClosed();
                    }
                    else
                    {
                        MODEM_Dev_OnConnected(false);
                    }
                }
            }
        }

        /// <summary>
        /// Before Connected, it works in text mode, parsing AT replies; once Connected, it works in
        /// data mode, handing every available byte to MODEMDataReceived with its count.
        /// </summary>
        private void readDataFromSerialPort(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                string encoding = serialPort.Encoding.EncodingName;
                if (Connected == true)
                {
                    int count = serialPort.BytesToRead;
                    byte[] buff = new byte[count];
                    serialPort.Read(buff, 0, count);
                    MODEMDataReceived(buff, count);
                }
                else
                {
                    /* Get Modem Response */
                    Thread.Sleep(CommonResources.modemConnectDelay);
                    // The sleep of modemConnectDelay milliseconds before reading gives the modem
                    // time to finish the reply line.
                    dataToRecieve += serialPort.ReadExisting();

                    if (dataToRecieve.Contains(breakCondition) == true)
                    {
                        string dataToDisplay;
                        // Strips one trailing terminator before reformatting; for "\r\nCONNECT\r"
                        // the first branch leaves "\r\nCONNECT".
                        if (dataToRecieve.Length >= 1 && dataToRecieve[dataToRecieve.Length - 1] == '\r')
                        {
                            dataToDisplay = dataToRecieve.Substring(0, dataToRecieve.Length - 1);
                        }
                        else if (dataToRecieve.Length >= 2 && dataToRecieve[dataToRecieve.Length - 2] == '\r' && dataToRecieve[dataToRecieve.Length - 1] == '\n')
                        {
                            dataToDisplay = dataToRecieve.Substring(0, dataToRecieve.Length - 2);
                        }
                        else
                        {
                            dataToDisplay = dataToRecieve;
                        }

                        // Each run of CR/LF becomes a new "->" line, and an empty leading prompt
                        // is then collapsed: "\r\nCONNECT" becomes "->\r\n->CONNECT\r\n", and
                        // after the Replace it is "->CONNECT\r\n".
                        string pattern = @"[\r\n]+";
                        string new_ = "\r\n->";
                        Regex regex = new Regex(pattern);
                        dataToDisplay = "->" + regex.Replace(dataToDisplay, new_) + "\r\n";

                        dataToDisplay = dataToDisplay.Replace("->\r\n->", "->");
                        System.Console.WriteLine("org:----------\n" + dataToRecieve + "\n-------------");
                        System.Console.WriteLine("after:----------\n" + dataToDisplay + "\n-------------");

                            // Every parsed reply, including ones that change no state such as an
                            // OK after the init string, is shown to the GUI.
                            Msg sMsg = new Msg(eCommandID.SEND_GUI);
                            sMsg.SourceAddr = "MsgHandler";
                            sMsg.sData = dataToDisplay;
                            msgCtrl.PostMsg(sMsg, "GUI_CONNECT");

                        dataToRecieve = string.Empty;

                        // Matching is case-insensitive and in this order, so a reply containing
                        // CONNECT wins over the other words; NO CARRIER, ERROR and BUSY each mean
                        // a disconnect if ConnectionLost is set, and a failed attempt otherwise.
                        if (dataToDisplay.ToUpper().Contains("CONNECT"))
                        {
                            MODEM_Dev_OnConnected(true);
                        }
                        else if (dataToDisplay.ToUpper().Contains("NO CARRIER"))
                        {
                            if (ConnectionLost)
                            {
                                MODEM_Dev_OnClosed();
                            }
                            else
                            {
                                MODEM_Dev_OnConnected(false);
                            }
                        }
                        else if (dataToDisplay.ToUpper().Contains("ERROR"))
                        {
                            if (ConnectionLost)
                            {
                                MODEM_Dev_OnClosed();
                            }
                            else
                            {
                                MODEM_Dev_OnConnected(false);
                            }
                        }
                        else if (dataToDisplay.ToUpper().Contains("BUSY"))
                        {
                            if (ConnectionLost)
                            {
                                MODEM_Dev_OnClosed();
                            }
                            else
                            {
                                MODEM_Dev_OnConnected(false);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sizes the result in a first pass and copies in a second; any null entry makes it return
        /// null, and an empty list gives a zero-length array.
        /// </summary>
        public byte[] ConcateByteArrays(ArrayList byteStream)
        {
            int length = 0;
            foreach (byte[] byteArray in byteStream)
            {
                if (byteArray == null)
                    return null;
                length += byteArray.Length;
            }

            byte[] retbyte = new byte[length];
            int insertPosition = 0;
            foreach (byte[] byteArray in byteStream)
            {
                for (int i = 0; i < byteArray.Length; i++)
                {
                    retbyte[insertPosition++] = byteArray[i];
                }
            }

            return retbyte;
        }

        #endregion Public Methods

        #region Event Related Methods and Definitions

        public delegate void MODEMConnectDelegate(bool success);

        public delegate void MODEMDataReceivedDelegate(byte[] buff, int count);

        public delegate void MODEMDisconnectedDelegate(string comPort);

        /// <summary>
        /// Event related to connection to Modem
        /// Fired when a connection attempt to remote party is made
        /// </summary>
        public event MODEMConnectDelegate MODEMConnected;

        /// <summary>
        /// Event related to connection to MODEM.
        /// Fired when user closes existing connection to remote MODEM.
        /// </summary>	
        public event MODEMDisconnectedDelegate MODEMDisconnected;

        /// <summary>
        /// Event notifying arrival of data from connected MODEM
        /// </summary>
        public event MODEMDataReceivedDelegate MODEMDataReceived;

        #endregion Event Related Methods and Definitions

        /// <summary>
        /// Writes two uppercase hex digits per byte with no separator, so {0x0A, 0xFF} gives
        /// "0AFF".
        /// </summary>
        public static String UnsignedByteArrayToHexString(byte[] arr)
        {
            var output = new StringBuilder();

            for (int i = 0; i < arr.Length; ++i)
            {
                output.Append(arr[i].ToString("X").PadLeft(2, '0'));
            }
            return output.ToString();
        }

        /// <summary>
        /// Entry point for outgoing queue data; before Connected, the bytes are sent as a
        /// newline-terminated command rather than raw.
        /// </summary>
        public override void OnSendData(byte[] DataBuffer, int len)
        {
            SendDataToSerialPort(DataBuffer, len);
        }

        #region Private Methods

        /// <summary>
        /// Before Connected, the whole buffer is written with Environment.NewLine appended, encoded
        /// in the port's UTF-8; len is used only on the connected path, where the first len bytes
        /// are written unchanged.
        /// </summary>
        private void SendDataToSerialPort(byte[] dataToSendBuffer, int len)
        {
            if (Connected == false)
            {
                ArrayList byteStream;
                byteStream = new ArrayList();
                byteStream.Add(dataToSendBuffer); //TO SEND DATA...***********
                String newLine = Environment.NewLine;
                Encoding encoding = serialPort.Encoding;
                byte[] byteNewLine = encoding.GetBytes(newLine);

                byteStream.Add(byteNewLine);
                byte[] arrayBytesToSend = ConcateByteArrays(byteStream); //TO SEND DATA...***********

                serialPort.Write(arrayBytesToSend, 0, arrayBytesToSend.Length);
            }
            else
            {
                serialPort.Write(dataToSendBuffer, 0, len);
                var sensHexacdecimal = UnsignedByteArrayToHexString(dataToSendBuffer);
            }
        }

        /// <summary>
        /// Connected and ConnectionLost change only when a handler is subscribed, so without a
        /// MODEMConnected listener a CONNECT reply never switches the port to data mode.
        /// </summary>
        private void MODEM_Dev_OnConnected(bool success)
        {
            if (MODEMConnected != null)
            {
                Connected = success;
                ConnectionLost = false;
                this.MODEMConnected(success);
            }
        }

        private void MODEM_Dev_OnClosed()
        {
            // As with connect, Connected is cleared only when a MODEMDisconnected handler is
            // subscribed; the port name identifies which link closed.
            if (MODEMDisconnected != null)
            {
                Connected = false;
                this.MODEMDisconnected(comStructure.PortName);
            }
        }

        #endregion Private Methods
    }
}
