namespace MUCcontrol
{
    /// <summary>
    /// How the device is reached: LAN (address, port, SSL), IPT (calling ID and type) or serial
    /// modem (port and line settings).
    /// </summary>
    public class ConnectionParameters
    {
        public string TCP_Address = "";
        public int TCP_Port;
        public bool TCP_SSL;

        public string IPT_CallingID = "";
        public eIptType IPT_Type = eIptType.CS;

        public string Modem_ComPort = "";
        public int Modem_Baudrate;
        public int Modem_Databits;
        public string Modem_Parity = "";
        public string Modem_Stopbits = "";
        public string Modem_Flowcontrol = "";
        public string Modem_InitString = "";
        public bool Modem_use_init;
    }
}
