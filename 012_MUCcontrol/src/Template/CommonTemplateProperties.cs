/*
 * Defines the status codes a template run can report, and turns them and meter types into German
 * or English display text. Both translators choose German only for the exact id "DE" and English
 * for any other non-null id. Both return an empty string when the id is null. Status codes are
 * stored upper-case so that ToStatusText can match any input casing after upper-casing it, and
 * unknown codes pass through unchanged. Static fields hold process-wide state: the access and XML
 * template file paths, the current device and a pause flag.
 */
using System;
using CommonData;

namespace MUCcontrol.Template
{
    /// <summary>
    /// Holds only constants and static members, reached through the type name.
    /// </summary>
    public abstract class CommonTemplateProperties
    {
        /// <summary>
        /// Every code is upper-case because ToStatusText upper-cases its input before matching; a
        /// new code written in lower or mixed case would never match.
        /// </summary>
        public const string STATUS_OK = "ALL OK";
        public const string STATUS_INITIALISED = "INITIALISED";
        public const string STATUS_STARTED = "STARTED";
        public const string STATUS_TEMPLATEFILEERROR = "TEMPLATE FILE ERROR";
        public const string STATUS_NOTEMPLATEFILE = "NO TEMPLATE FILE";
        public const string STATUS_ACTIVATION_ERROR = "ACTIVATION ERROR";
        public const string STATUS_RIGHTS_ERROR = "RIGHTS ERROR";
        public const string STATUS_DATACOL_ERROR = "DATACOL ERROR";
        public const string STATUS_PUSH_ERROR = "PUSH ERROR";
        public const string STATUS_SWITCHINGPRG_ERROR = "SWITCHINGPRG ERROR";
        public const string STATUS_NOACCESS = "NO ACCESS";
        public const string STATUS_TIMEOUT = "TIMEOUT";
        public const string STATUS_TIMEOUT_ACTIVATION = "TIMEOUT ACTIVATION";
        public const string STATUS_TIMEOUT_RIGHTS = "TIMEOUT RIGHTS";
        public const string STATUS_TIMEOUT_MIRROR = "TIMEOUT MIRROR";
        public const string STATUS_TIMEOUT_PUSH = "TIMEOUT PUSH";
        public const string STATUS_TIMEOUT_SWITCHING_PRG = "TIMEOUT SWITCHING PRG";

        /// <summary>
        /// Static fields hold one value per process, shared by every caller; only PAUSE gets an
        /// initial value here, and the others stay null until assigned.
        /// </summary>
        public static string AccessFilepath;
        public static CommonData.Device CurrentDevice;
        public static string XMLTemplateFilepath;
        public static bool PAUSE = false;

        /// <summary>
        /// Returns the display name of a meter type. The exact id "DE" gives German, and any other
        /// non-null id, lower-case "de" included, gives English. A null id gives an empty string,
        /// and an enum value with no case gives "?". Example: ("FR", HotWater) falls to the English
        /// branch and returns "Hot water".
        /// </summary>
        public static string ToMeterTypeText(string languageID, CommonData.Device.eMeterType type)
        { 
            string returnText = ""; 

            if (languageID != null)
            {
                switch (languageID)
                {
                    case "DE": 
                        switch (type)
                        {
                            case CommonData.Device.eMeterType.Electric: returnText = "Elektrisch"; break;
                            case CommonData.Device.eMeterType.Gas: returnText = "Gas"; break;
                            case CommonData.Device.eMeterType.Water: returnText = "Wasser"; break;
                            case CommonData.Device.eMeterType.HotWater: returnText = "Warmwasser"; break;
                            case CommonData.Device.eMeterType.HeatMeter: returnText = "Wärme"; break;
                            case CommonData.Device.eMeterType.Default: returnText = "Default"; break;
                            default: returnText = "?"; break;
                        }
                        break;
                    default: //EN
                        switch (type)
                        { 
                            case CommonData.Device.eMeterType.Electric: returnText = "Electric"; break;
                            case CommonData.Device.eMeterType.Gas: returnText = "Gas"; break;
                            case CommonData.Device.eMeterType.Water: returnText = "Water"; break;
                            case CommonData.Device.eMeterType.HotWater: returnText = "Hot water"; break;
                            case CommonData.Device.eMeterType.HeatMeter: returnText = "Heat meter"; break;
                            case CommonData.Device.eMeterType.Default: returnText = "Default"; break;
                            default: returnText = "?"; break;
                        }
                        break;
                }
            }

            return returnText; 
        }

        /// <summary>
        /// Turns a status code into German text for "DE" or English text otherwise, matching
        /// case-insensitively through ToUpper. A null status reads as initialised, an unrecognised
        /// status is returned unchanged in its original casing, and a null language id yields an
        /// empty string. Example: ("EN", "timeout push") upper-cases to "TIMEOUT PUSH" and returns
        /// "Timeout(Push) occured!", while ("EN", "Busy") returns "Busy".
        /// </summary>
        public static string ToStatusText(string languageID, string status)
        {
            string returnText = "";

            if (languageID != null)
            {
                switch (languageID)
                {
                    case "DE":
                        // Null is handled before ToUpper, which would throw on a null status.
                        if (status == null) 
                            returnText = "Initailisiert";
                        else 
                        switch (status.ToUpper())
                        {
                            case STATUS_OK: returnText = "Alles OK"; break;
                            case STATUS_INITIALISED: returnText = "Initialisiert"; break;
                            case STATUS_STARTED: returnText = "War gestartet?!"; break;
                            case STATUS_ACTIVATION_ERROR: returnText = "Aktivierung fehlgeschlagen!"; break;
                            case STATUS_RIGHTS_ERROR: returnText = "Rechte fehlgeschlagen!"; break;;
                            case STATUS_DATACOL_ERROR: returnText = "Datenspiegel fehlgeschlagen!"; break;
                            case STATUS_PUSH_ERROR: returnText = "Push fehlgeschlagen!"; break;
                            case STATUS_SWITCHINGPRG_ERROR: returnText = "Schalt-Programm fehlgeschlagen!"; break;
                            case STATUS_NOACCESS: returnText = "Keine Zugangsdaten gefunden!"; break;
                            case STATUS_NOTEMPLATEFILE: returnText = "Keine Template-Datei gefunden!"; break;
                            case STATUS_TEMPLATEFILEERROR: returnText = "Template-Datei war defekt!"; break;
                            case STATUS_TIMEOUT: returnText = "Timeout ausgelöst!"; break;
                            // The activation timeout shows the same text as the generic timeout,
                            // so the display cannot tell the two apart.
                            case STATUS_TIMEOUT_ACTIVATION: returnText = "Timeout ausgelöst!"; break;
                            case STATUS_TIMEOUT_RIGHTS: returnText = "Timeout(Rechte) ausgelöst!"; break;
                            case STATUS_TIMEOUT_MIRROR: returnText = "Timeout(Datenspiegel) ausgelöst!"; break;
                            case STATUS_TIMEOUT_PUSH: returnText = "Timeout(Push) ausgelöst!"; break;
                            case STATUS_TIMEOUT_SWITCHING_PRG: returnText = "Timeout(Schaltprg.) ausgelöst!"; break;
                            // Unknown codes are shown as given, not upper-cased.
                            default: returnText = status; break;
                        }
                        break;
                    // Any id other than "DE", such as "EN" or "FR", lands here.
                    default: //EN
                        if (status == null)
                            returnText = "Initialised";
                        else 
                        switch (status.ToUpper())
                        {
                            case STATUS_OK: returnText = "All OK"; break;
                            case STATUS_INITIALISED: returnText = "Initialised"; break;
                            case STATUS_STARTED: returnText = "Was started?!"; break;
                            case STATUS_ACTIVATION_ERROR: returnText = "Activation error!"; break;
                            case STATUS_RIGHTS_ERROR: returnText = "Rights error!"; break; ;
                            case STATUS_DATACOL_ERROR: returnText = "Data-mirror error!"; break;
                            case STATUS_PUSH_ERROR: returnText = "Push error!"; break;
                            case STATUS_SWITCHINGPRG_ERROR: returnText = "Switching-Prg. error!"; break;
                            case STATUS_NOACCESS: returnText = "No Accessdata found!"; break;
                            case STATUS_NOTEMPLATEFILE: returnText = "No template file found!"; break;
                            case STATUS_TEMPLATEFILEERROR: returnText = "Template file error!"; break;
                            case STATUS_TIMEOUT: returnText = "Timeout occured!"; break;
                            case STATUS_TIMEOUT_ACTIVATION: returnText = "Timeout occured!"; break;
                            case STATUS_TIMEOUT_RIGHTS: returnText = "Timeout(Rights) occured!"; break;
                            case STATUS_TIMEOUT_MIRROR: returnText = "Timeout(Mirror) occured!"; break;
                            case STATUS_TIMEOUT_PUSH: returnText = "Timeout(Push) occured!"; break;
                            case STATUS_TIMEOUT_SWITCHING_PRG: returnText = "Timeout(Switching prg.) occured!"; break;
                            default: returnText = status; break;
                        }
                        break;
                }
            }

            return returnText;
        }
    }
}
