using System;

namespace MUCcontrol.Remoting.FileHandler
{
    /// <summary>
    /// <p>Beschreibung:
    /// Enthält die Kommunikationsparameter für die WAN-Verbindung.
    /// </p>
    /// </summary>    
    [Serializable]
    public abstract class ComParameter
    {
        #region public fields

        /// <summary>
        /// The base field is set by each subclass constructor to its own const HEADER_ID, which
        /// hides this field.
        /// </summary>
        public string HEADER_ID;

        public int timeout;

        #endregion public fields
    }

    /// <summary>
    /// <p>Beschreibung:
    /// Enthält die Kommunikationsparameter für die WAN-Verbindung für ein IPT-Modul.
    /// </p>
    /// </summary>    
    [Serializable]
    public class ComParIPT : ComParameter
    {
        #region public fields
        
        public const string HEADER_ID = "IPT";
        
        #region (columnname entries)
        
        public const string ID_IP = "IP";
        
        public const string ID_PORT = "PORT";
        
        public const string ID_GATENAME = "GATENAME";
        
        public const string ID_PASSWORD = "PASSWORD";
        
        public const string ID_CALLINGID = "CALLINGID";

        public const string ID_TIMEOUT = "TIMEOUT";

        #endregion (columnname entries)

        //CALLINGID = Rufnummer, GATENAME = feste Rufnummer IPT-Modul, PASSWORD = festes Passwort IPT-Modul
        public string ip;      //schon bisher vorhandene
        public int    port;    //schon bisher vorhandene
        public string gatename;  //neu: CSV-header = GATENAME
        public string password;  //neu, wird vom Gatekeeper verlangt. CSV-header = PASSWORD
        public string callingid; //neu: CSV-header = CALLINGID
        #endregion public fields

        #region public methods
        public ComParIPT()
        {
            // Copies the subclass constant into the base field so code holding a ComParameter can
            // read the type.
            base.HEADER_ID = HEADER_ID;
        }
        #endregion public methods
    }

    /// <summary>
    /// <p>Beschreibung:
    /// Enthält die Kommunikationsparameter für LAN.
    /// </p>
    /// </summary>    
    [Serializable]
    public class ComParLAN : ComParameter
    {
        #region public fields

        public const string HEADER_ID = "LAN";

        #region (columnname entries)

        public const string ID_IP = "IP";

        public const string ID_TIMEOUT = "TIMEOUT";

        #endregion (columnname entries)

        public string ip;

        #endregion public fields

        #region public methods
        public ComParLAN()
        {
            // Same pattern as ComParIPT: the base field tells which parameter type is present.
            base.HEADER_ID = HEADER_ID;
        }
        #endregion public methods
    }

    /// <summary>
    /// <p>Beschreibung:
    /// Enthält die Kommunikationsparameter für die WAN-Verbindung über ein Modem.
    /// </p>
    /// </summary>    
    [Serializable]
    public class ComParModem : ComParameter
    {
        #region public fields

        public const string HEADER_ID = "MODEM";
        
        #region (columnname entries)

        public const string ID_MODEM_BAUDRATE = "MODEM_BAUDRATE";

        public const string ID_MODEM_CALLNUMBER = "MODEM_CALLNUMBER";

        public const string ID_MODEM_CALLNUMBER_PREFIX = "MODEM_CALLNUMBER_PREFIX";

        public const string ID_MODEM_COMPORT = "MODEM_COMPORT";

        public const string ID_MODEM_INITSTRING = "MODEM_INITSTRING";

        public const string ID_MODEM_DATABITS = "MODEM_DATABITS";

        public const string ID_MODEM_PARITY = "MODEM_PARITY";

        public const string ID_MODEM_STOPBITS = "MODEM_STOPBITS";

        public const string ID_MODEM_FLOWCONTROL = "MODEM_FLOWCONTROL";

        public const string ID_TIMEOUT = "TIMEOUT";

        #endregion (columnname entries)

        public int modem_baudrate;

        public string modem_callnumber;

        public string modem_callnumber_prefix;

        public string modem_comport;

        public string modem_initstring;

        public int modem_databits;

        public string modem_parity;

        public string modem_stopbits;

        public string modem_flowcontrol;

        #endregion public fields
        #region public methods
        public ComParModem()
        {
            // Same pattern: the base field carries the "MODEM" id.
            base.HEADER_ID = HEADER_ID;
        }
        #endregion public methods
    }
}
