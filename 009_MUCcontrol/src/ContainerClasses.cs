using System;

namespace MUCcontrol
{
    /// <summary>
    /// Each constant is the "0x" prefix plus twelve hex digits, i.e. six bytes, kept as text so
    /// parsed codes can be compared by string equality; matching is exact, so case and the prefix
    /// must stay as written.
    /// </summary>
    public static class Attention
    {
        //ATTENTION Object IDs
        public const string OBIS_SML_OK = "0x8181C7C7FD00";
        /// <summary>
        /// Codes in this class share the first four bytes; the fifth byte sorts them, FD for
        /// success or delayed replies and FE for errors, and the last byte numbers the entry, from
        /// 0x00 to 0x14 here.
        /// </summary>
        public const string OBIS_SML_DELAYED_REQ_PROC = "0x8181C7C7FD01";
        public const string OBIS_SML_ERR_UNDEFINED = "0x8181C7C7FE00"; //Zusätzliche Information sinnvoll (Fehler in der Java Applikation, welcher nicht in Spezifikation abgedeckt ist)
        public const string OBIS_SML_ERR_IDENTIFIER = "0x8181C7C7FE01"; //zusätzliche Information sinnvoll ( Angabe des falschen Identifizierers, z.Bsp muc)
        public const string OBIS_SML_ERR_AUTHENT = "0x8181C7C7FE02";
        public const string OBIS_SML_ERR_SERVERID = "0x8181C7C7FE03"; //Optional: In der Nachricht übergebene ServerId
        public const string OBIS_SML_ERR_REQ_FID = "0x8181C7C7FE04"; //zusätzliche Info ist sinnvoll ( Angabe des nicht verarbeiteten Requests)
        public const string OBIS_SML_ERR_ATTRIBUTE_WR = "0x8181C7C7FE05"; //OPTIONAL: Falsche ObjektID, Falscher Datentyp, Wert außerhalb des erlaubten Wertebereichs, Freigabe nicht möglich, usw.
        public const string OBIS_SML_ERR_ATTRIBUTE_RD = "0x8181C7C7FE06"; //OPTIONAL: ObjektID, welche nicht gelesen werden kann
        public const string OBIS_SML_ERR_MSYS_COM = "0x8181C7C7FE07"; //OPTIONAL:Fehlernachricht vom MSys
        public const string OBIS_SML_ERR_INTERPRETATION = "0x8181C7C7FE08"; // missing child value
        public const string OBIS_SML_ERR_IN_VALUE_RANGE = "0x8181C7C7FE09"; //Wert außerhalb des zulässigen Wertebereichs
        /// <summary>
        /// The last byte is hex, so after 09 comes 0A, not 10; a new code must continue the hex
        /// order and not reuse a byte.
        /// </summary>
        public const string OBIS_SML_ERR_REQ_EXEC = "0x8181C7C7FE0A"; //fehlerhafter Request (Fehler in der Java Applikation, welcher nicht in Spezifikation abgedeckt ist)
        public const string OBIS_SML_ERR_CRC = "0x8181C7C7FE0B"; //CRC Fehler in der Serverkommunikation
        public const string OBIS_SML_ERR_BROADCAST = "0x8181C7C7FE0C"; // SML generic
        public const string OBIS_SML_ERR_MESSAGE = "0x8181C7C7FE0D"; // SML generic
        public const string OBIS_SML_ERR_OBJECT = "0x8181C7C7FE0E"; // SML generic
        public const string OBIS_SML_ERR_DATATYPE = "0x8181C7C7FE0F"; // SML generic
        public const string OBIS_SML_ERR_OPTIONAL = "0x8181C7C7FE10"; // SML generic - optional data was requested but was not found
        public const string OBIS_SML_ERR_EMPTY = "0x8181C7C7FE11"; // SML generic - data was requested but list was empty
        public const string OBIS_SML_ERR_RANGE = "0x8181C7C7FE12"; // SML range error
        public const string OBIS_SML_ERR_RANGEEMPTY = "0x8181C7C7FE13"; // SML range is outside available bounds
        public const string OBIS_SML_ERR_FILETERM = "0x8181C7C7FE14"; // SML file terminator is wrong

    }
    /// <summary>
    /// Each target protocol differs only in the fifth byte (0x21, 0x22, 0x23), all ending in FF.
    /// </summary>
    public static class PushService
    {
        //Strings für die Installationsparameter Liste der PushService-Container
        public const string IPT = "0x8181C78A21FF"; //PushService Zielprotokoll IP-Technology
        public const string SML = "0x8181C78A22FF"; //PushService Zielprotokoll SML
        public const string KNX = "0x8181C78A23FF"; //PushService Zielprotokoll KNX
    }
    /// <summary>
    /// These source codes continue the same layout with fifth bytes 0x42 to 0x46, so they never
    /// collide with the protocol codes above.
    /// </summary>
    public static class PushSources
    {
        //Strings für die Installationsparameter Liste der ParameterSets
        public const string AdressiertesProfil = "0x8181C78A42FF"; //Adressiertes Profil
        public const string Installationsparameter = "0x8181C78A43FF"; //Installationsparameter
        public const string SichtbareSensoren = "0x8181C78A44FF"; //Sichtbare Sensoren
        public const string AktiveSensoren = "0x8181C78A45FF"; //Aktive Sensoren
        public const string DeviceInformations = "0x8181C78A46FF"; //DeviceInformations


    }
}
