using System.Linq;

namespace TSC3.Device
{
    /// <summary>
    /// Wire values of the IP protocol: one nested class per response or request field, a default
    /// timeout, and the command codes. In the codes, 0xC0xx covers login, maintenance and
    /// push-target registration, 0xA0xx covers status and information requests, and 0x90xx covers
    /// push and exchange channels.
    /// </summary>
    public class IPT_Value
    {
        /// <summary>
        /// Result codes for a login, compared directly with the value received from the device.
        /// </summary>
        public class Login_Response
        {
            /// <summary>
            /// 16777215 equals 0xFFFFFF, which lies outside the codes 0 to 14, so a socket failure
            /// cannot be confused with a protocol answer.
            /// </summary>
            public const int SocketError = 16777215;
            /// <summary>
            /// In all of these response classes, 0 means failure or an unspecified error, and 1
            /// means success.
            /// </summary>
            public const int Nicht_zuzuordnender_Anmeldefehler = 0;
            public const int Login_erfolgreich = 1;
            public const int Account_unbekannt = 2;
            public const int Passwort_fehlerhaft = 3;
            public const int Login_unzulässig_Link_bereits_aktiv = 4;
            /// <summary>
            /// Values 6 to 12 have no constant here. A received value in that range will match none
            /// of these names.
            /// </summary>
            public const int Anmeldung_abgelehnt_newAddress = 5;

            public const int Account_gesperrt = 13;
            public const int Master_gestört = 14;
        }

        /// <summary>
        /// The reason sent with a logout: 0 means a logout after an error, and 1 means a normal
        /// logout by the slave.
        /// </summary>
        public class Logout_Reason
        {
            public const int Abmeldung_aufgrund_eines_Fehlers = 0;
            public const int Normale_Abmeldung_des_Slaves = 1;
        }

        /// <summary>
        /// Codes 0 and 2 both reject the registration. Code 2 says the target is already defined.
        /// </summary>
        public class Push_Target_Register_Response
        {
            public const int Fehler_Registrierung_abgelehnt = 0;
            public const int Ok_Taget_registriert = 1;
            public const int Fehler_Registrierung_abgelehnt_Target_schon_definiert = 2;
        }
        public class Push_Target_DeRegister_Response
        {
            public const int Fehler_DeRegistrierung_abgelehnt = 0;
            public const int Ok_Taget_deregistriert = 1;
        }

        public class Logout_Response
        {
            public const int Fehler_bei_Abmeldung = 0;
            public const int Abmeldung_erfolgreich = 1;
        }

        public class Maintenance_Response
        {
            public const int Fehler = 0;
            public const int Abmeldung_bestätigt = 1;
        }

        /// <summary>
        /// In the push-channel classes, 2 means the push target is not defined, and 3 means the
        /// link to the push target was lost.
        /// </summary>
        public class Push_Channel_Open_Response
        {
            public const int Fehler_Push_Target_nicht_erreichbar = 0;
            public const int Uebertragungskanal_erfolgreich_installiert = 1;
            public const int Fehler_Push_Target_nicht_definiert = 2;
        }

        public class Push_Channel_Close_Response
        {
            public const int Fehler_Push_Target_nicht_erreichbar = 0;
            public const int Uebertragungskanal_erfolgreich_geschlossen = 1;
            public const int Fehler_Push_Target_nicht_definiert = 2;
            public const int Fehler_Verbindung_zum_Push_Target_unterbrochen = 3;
        }

        public class Push_Data_Transfer_Response
        {
            public const int Fehler_Push_Data_Transport_nicht_möglich = 0;
            public const int Datentransport_erfolgreich_geschlossen = 1;
            public const int Fehler_Push_Target_nicht_definiert = 2;
            public const int Fehler_Verbindung_zum_Push_Target_unterbrochen = 3;
        }

        /// <summary>
        /// Codes 2 to 4 give the reason a connection could not be set up.
        /// </summary>
        public class Connection_Open_Response
        {
            public const int Verbindungsaufbau_fehlgeschlagen = 0;
            public const int Verbindungsaufbau_erfolgreich = 1;
            public const int Verbindungspartner_ist_besetzt = 2;
            public const int Keine_Verbindung_zum_Master = 3;
            public const int Verbindungspartner_nicht_erreichbar = 4;
        }

        public class Push_Target_NameList_Response
        {
            public const int Fehler_Ergebnisliste_kann_nicht_erzeugt_werden = 0;
            public const int Erfolgreich = 1;
        }

        public class Connection_Close_Response
        {
            public const int Verbindungsabbau_fehlgeschlagen = 0;
            public const int Verbindungsabbau_erfolgreich = 1;
        }

        /// <summary>
        /// Tells whether the slave reaches the network over GPRS or over LAN.
        /// </summary>
        public class deviceType
        {
            public const int GPRS_Slave = 0;
            public const int LAN_Slave = 1;
        }

        public class IP_Statistic_Response
        {
            public const int ERROR = 0;
            public const int OK = 1;
        }

        public class MsgTracerouteRequest
        {
            public const int SlaveMasterLink = 0;
            public const int SlaveSlaveLink = 1;
            public const int SlavePushTarget = 2;
        }

        public class IP_Response
        {
            public const int ERROR = 0;
            public const int OK = 1;
        }

        /// <summary>
        /// Code 2 is a rejection on top of the plain ERROR and OK.
        /// </summary>
        public class IP_PT_RegisterResponse
        {
            public const int ERROR = 0;
            public const int OK = 1;
            public const int Registrierung_abgelehnt = 2;
        }


        /// <summary>
        /// Standard value of TscSystem.TimeoutIPResponseInSeconds.
        /// </summary>
        public const int DefaultResponseTimeout = 30;
        /// <summary>Login with public tsc3 (not implemented, no use)</summary>
        public const int IptPublicLogin = 0xC001; //0xC001
        /// <summary>Login with scrambled tsc3 (the only command the slave uses)</summary>
        public const int IptScrambledLogin = 0xC002; //0xC002
        /// <summary>Master maintenance request.</summary>
        public const int IptMaintenanceRequest = 0xC003; //0xC003
        /// <summary>A node checks the current status of a connection on an outgoing IP port.</summary>
        public const int IptNetworkStatusRequest = 0xA004; //0xA004
        /// <summary>A node checks the current protocol version.</summary>
        public const int IptProtocolVersionRequest = 0xA000; //0xA000
        /// <summary>A node checks the current firmware version.</summary>
        public const int IptDeviceFirmwareRequest = 0xA001; //0xA001
        /// <summary>The requesting node requests the identification code of the IPT target device.</summary>
        public const int IptDeviceIdentifierRequest = 0xA003; //0xA003
        /// <summary>RX and TX counter of the device are returned.</summary>
        public const int IptIPStatisticRequest = 0xA005; //0xA005
        /// <summary>The requesting node initiates a Traceroute request.</summary>
        public const int IptTracerouteRequest = 0xA00A; //0xA00A
        /// <summary>The requestion instance returns information about its process ID. 
        /// The IP-Manager of a PD manages several different processes, which are created by different system processes, 
        /// user processes or other applications (for example Firmware download). For internal use the IP Manager distinguishes 
        /// requests from different processes to enables process-related responses.</summary>
        public const int IptDeviceAuthenticationRequest = 0xA006; //0xA006
        /// <summary>The requesting node requests the current device time.</summary>
        public const int IptDeviceTimeRequest = 0xA007;
        /// <summary>Retister Push Target (incoming GDRS)</summary>
        public const int IptPushTargetRegisterRequest = 0xC005;
        /// <summary>Deregister Push Target (incoming GDRS)</summary>
        public const int IptPushTargetDeregisterRequest = 0xC006;
        /// <summary>Request Push Target NameList (incoming GDRS)</summary>
        public const int IptPushTargetNamelistRequest = 0xA008;
        /// <summary>PushChannelOpenRequest (incoming GDRS)</summary>
        public const int IptPushChannelOpenRequest = 0x9000;
        /// <summary>PushDataTransferRequest (incoming GDRS)</summary>
        public const int IptPushDataTransferRequest = 0x9002;
        /// <summary>PushChannelCloseRequest (incoming GDRS)</summary>
        public const int IptPushChannelCloseRequest = 0x9001; //0x9001
        /// <summary>Open exchange channel</summary>
        public const int IptConnectionOpenRequest = 0x9003;
        /// <summary>Close exchange channel</summary>
        public const int IptConnectionCloseRequest = 0x9004;
        /// <summary>Wtg Grund</summary>
        public const int IptWtgRequest = 0xC008; //0xC008
    }
}
