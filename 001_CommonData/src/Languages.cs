/*
 * Holds the program's current interface language as static state and returns German or English
 * text for file dialogs, status notices, device state names and device response codes.
 * SwitchGlobalLanguage is the entry point for a change: it normalizes the requested id, calls
 * setGlobalLanguage to set the shared `language` field and raise a CultureInfo event, stores the
 * short id here and in CommonResources, and then raises a second event carrying that id. Every
 * text method reads `language` at the moment it is called, so strings built before a switch keep
 * the old language until they are requested again. Most methods return null when `language` holds
 * a value that none of their branches handles.
 */
using System;
using System.Globalization;

namespace CommonData {
	/// <summary>
	/// Static-only text provider: no instance state is used, and all members are reached through
	/// the type name.
	/// </summary>
	public class Languages {
		/// <summary>
		/// Only German and English have text branches. With `unknown`, methods that have no default
		/// branch return null, bSQIMeterType returns the empty string, and registerOnOffType falls
		/// through to its English text.
		/// </summary>
		public enum eLanguages { German, English, unknown }

		// Check also eLanguages
		public const string Deutsch  = "Deutsch";
		public const string English  = "English";
		/// <summary>
		/// Short ids that SwitchGlobalLanguage stores in CurrentLanguageID after it normalizes a
		/// full name, so "Deutsch" ends up stored as DE.
		/// </summary>
		public const string DE       = "DE";
		public const string EN       = "EN";
		/// <summary>
		/// Starts as DE to agree with the German default of `language`. Within this class, only
		/// SwitchGlobalLanguage changes it.
		/// </summary>
		public static string CurrentLanguageID = DE;

		/// <summary>
		/// Shared selector read by every text method at call time. Within this class only
		/// setGlobalLanguage writes it, so an id that SwitchGlobalLanguage does not recognize
		/// leaves it unchanged.
		/// </summary>
		public static eLanguages language = eLanguages.German;

		// a possibility in to call a method that registered (+=) on this delegate
		public delegate void                   OnSetGlobalLanguageDelegate(CultureInfo cultureInfo);
		/// <summary>
		/// Raised synchronously by setGlobalLanguage with a neutral culture, "de" or "en", so
		/// subscribers can reapply culture-dependent resources. With no subscribers the null check
		/// skips it.
		/// </summary>
		public static event OnSetGlobalLanguageDelegate delONSetGlobalLanguage;
		
		public delegate void                   OnSwitchGlobalLanguageDelegate(string languageId);
		/// <summary>
		/// Raised last in SwitchGlobalLanguage with the normalized id. By then `language` and both
		/// CurrentLanguageID fields already hold the new values, so handlers can call the text
		/// methods directly.
		/// </summary>
		public static event OnSwitchGlobalLanguageDelegate onSwitchGlobalLanguageDelegate;

		/// <summary>
		/// Remembers the raw argument of the last accepted SwitchGlobalLanguage call. It is stored
		/// before normalization, so "Deutsch" followed by "DE" counts as a change and runs the
		/// switch again.
		/// </summary>
		private static      string                      prevLanguageId;

		// Switches all necessities like GUI, Objects, resources according to the new language settings
		public static void SwitchGlobalLanguage(string languageId) {
			// Runs on the first call, or when a non-null id differs from the previous one.
			// Example: "EN" runs, a second "EN" is skipped, "Deutsch" runs. Once a previous id
			// exists, a null argument is ignored.
			if ((prevLanguageId != null && languageId != null && prevLanguageId != languageId) 
				|| prevLanguageId == null
			) {
				prevLanguageId = languageId;
				// Accepts either the short id or the full name and rewrites it to the short id. An
				// id matching neither skips setGlobalLanguage but still reaches the assignments
				// and the event below unchanged.
				if (languageId == DE || languageId == Deutsch) {
					languageId = DE;
					setGlobalLanguage(Languages.Deutsch);
				}
				else if (languageId == EN || languageId == English) {
					languageId = EN;
					setGlobalLanguage(Languages.English);
				}
				
				// Both copies of the id are updated together so the two classes agree. This
				// happens after setGlobalLanguage, so the first event's handlers still see the old
				// CurrentLanguageID.
				CurrentLanguageID = languageId; CommonResources.CurrentLanguageID = languageId;
				
				// let all known methods et know and make translations
				if (onSwitchGlobalLanguageDelegate != null)
				{
					// Listeners receive DE or EN for recognized input. Handlers run in
					// subscription order on the calling thread before SwitchGlobalLanguage
					// returns.
					onSwitchGlobalLanguageDelegate(languageId);
				}
			}
		}

		/// <summary>
		/// Expects a full name, Deutsch or English. Any other value matches no case, leaves
		/// `language` unchanged and raises no event.
		/// </summary>
		public static void setGlobalLanguage(string language) {
			switch (language) {
				case Languages.Deutsch:
					Languages.language = eLanguages.German;
					// Builds a fresh CultureInfo for each notification. The field update comes
					// first, so subscribers already see the new `language`.
					if (delONSetGlobalLanguage != null) delONSetGlobalLanguage(new CultureInfo("de"));
					break;

				case Languages.English:
					Languages.language = eLanguages.English;
					if (delONSetGlobalLanguage != null) delONSetGlobalLanguage(new CultureInfo("en"));
					break;
			}
		}

		/// <summary>
		/// Returns a filter string made of description|pattern pairs for a file dialog. CSV comes
		/// first so it is the default filter, followed by text files and all files. Returns null
		/// for `unknown`.
		/// </summary>
		public static string FileDialogFilterCSV() {
			string r = null;

			switch (language) {
				case eLanguages.German:
					r =   "Comma-Separated Values (.csv)|*.csv" +
					      "|Textdatei (.txt)|*.txt" +
					      "|Alle Dateien (*.*)|*.*";
					break;
				case eLanguages.English:
					r =    "Comma-Separated Values (.csv)|*.csv" +
						   "|Textfile (.txt)|*.txt" +
						   "|All files (*.*)|*.*";
					break;
			}
			return r;
		}

		/// <summary>
		/// Same pair layout as the CSV filter, with only the archive pattern and an all-files
		/// fallback.
		/// </summary>
		public static string FileDialogFilterTGZ() {
			string r = null;

			switch (language) {
				case eLanguages.German:
					r =   "Tape ARchive-GZIP (.tgz)|*.tgz" +
					      "|Alle Dateien (*.*)|*.*";
					break;
				case eLanguages.English:
					r =    "Tape ARchive-GZIP (.tgz)|*.tgz" +
						   "|All files (*.*)|*.*";
					break;
			}
			return r;
		}

		/// <summary>
		/// Same pair layout, with the XML pattern first and an all-files fallback.
		/// </summary>
		public static string FileDialogFilterXML() {
			string r = null;
			switch (language) {
				case eLanguages.German:
					r =   "Extensible Markup Language (.xml)|*.xml" +
					      "|Alle Dateien (*.*)|*.*";
					break;
				case eLanguages.English:
					r =    "Extensible Markup Language (.xml)|*.xml" +
						   "|All files (*.*)|*.*";
					break;
			}
			return r;
		}
		
		/// <summary>
		/// Caption for a save dialog in the current language.
		/// </summary>
		public static string FileDialogTitle_Save()
		{
			string    r = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte Speicherort auswaehlen";
					break;
				case eLanguages.English:
					r = "Please select a location";
					break;
			}
			return r;
		}
		
		public static string FileDialogTitle_Open()
		{
			string    r = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte Datei auswaehlen";
					break;
				case eLanguages.English:
					r = "Please select a file";
					break;
			}
			return r;
		}
		
		/// <summary>
		/// The flag adds a leading "initialised" sentence and a "for DC" qualifier around the same
		/// core phrase. For example, English with true gives "Initialised. No parameter data for DC
		/// …", and with false gives "No parameter data …". noticeDeviceJobState(eStatusId) reuses
		/// this method for both parameter-data states.
		/// </summary>
		public static string FileExportNoParData(bool differFromMUCDC)
		{
			string    r   = null;
			switch(language)
			{
				case eLanguages.German:
					r = (differFromMUCDC ? "Initialisiert. " : "") + "Keine Parameterdaten" + (differFromMUCDC ? " fuer DC" : "") + " verfuegbar";
					break;
				case eLanguages.English:
					r = (differFromMUCDC ? "Initialised. " : "") + "No parameter data" + (differFromMUCDC ? " for DC" : "") + " avaiable";
					break;
			}
			return r;
		}
		
		/// <summary>
		/// Suggested base file name without an extension. The extension is left to the dialog
		/// filter.
		/// </summary>
		public static string FileDialogFilename()
		{
			string    r     = null;
			switch(language)
			{
				case eLanguages.German:
					r = "MUCCollectConfig_Ergebnis";
					break;
				case eLanguages.English:
					r = "MUCCollectConfig_Result";
					break;
			}
			return r;
		}
		

		public static string Info(string version) {
			string r = null;
			switch(language)
			{
				case eLanguages.German:
					r = "MUC Sammel Konfigurationswerkzeug\n\n" +
						"© 2010 Dr.Privolix Telekommunikation GmbH\n\n" +
							  "Version: " + version;
					break;
				case eLanguages.English:
					r = "MUC Collect Configuration Tool\n\n" +
						"© 2010 Dr.Privolix Telekommunikation Ltd.\n\n" +
							  "Version: " + version;
					break;
			}
			return r;
		}

		/// <summary>
		/// One button serves two roles; isResume picks the resume wording instead of "Start".
		/// </summary>
		public static string StartButtonText(bool isResume)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = isResume ? "Fortsetzen" : "Start";
					break;
				case eLanguages.English:
					r = isResume ? "Resume" : "Start";
					break;
			}
			return r;
		}

		/// <summary>
		/// isRelease true reports resuming and false reports pausing.
		/// </summary>
		public static string noticePausedReleased(bool isRelease)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = isRelease ? "Prozess fortgesetzt." : "Prozess angehalten.";
					break;
				case eLanguages.English:
					r = isRelease ? "Process resumed."     : "Process paused.";
					break;
			}
			return r;
		}

		/// <summary>
		/// The quoted address is added only when iptMasterIP is non-null and non-empty. For
		/// example, English with "x" yields `… on "x"...`, and with null or "" the text ends right
		/// after the master name with "...".
		/// </summary>
		public static string noticeIPTMasterConnect(string iptMasterIP)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r =  "Stelle Verbindung zum IPT- Master"
						 + (iptMasterIP != null && iptMasterIP.Length > 0 ? " auf \"" + iptMasterIP + "\" her..." : " her...");
					break;
				case eLanguages.English:
					r = "Conneting to the IPT- Master"
						 + (iptMasterIP != null && iptMasterIP.Length > 0 ? " on \"" + iptMasterIP + "\"..." : "...");
					break;
			}
			return r;
		}

		/// <summary>
		/// Modem counterpart of the connect notice; it takes no address argument.
		/// </summary>
		public static string noticeCSDConnect()
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Stelle Verbindung zum Modem her...";
					break;
				case eLanguages.English:
					r =  "Conneting to the modem...";
					break;
			}
			return r;
		}

		/// <summary>
		/// success false inserts the negation word before the final verb, so one string covers both
		/// outcomes.
		/// </summary>
		public static string noticeIPTMasterConnected(bool success)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Verbindung zum IPT- Master wurde" + (success ? "" : " nicht") + " hergestellt.";
					break;
				case eLanguages.English:
					r = "The connection to the IPT- Master is" + (success ? "" : " not") + " established.";
					break;
			}
			return r;
		}

		/// <summary>
		/// Same success and negation pattern as the IPT master connected notice, for the modem
		/// link.
		/// </summary>
		public static string noticeCSDConnected(bool success)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Modem-Verbindung wurde" + (success ? "" : " nicht") + " hergestellt.";
					break;
				case eLanguages.English:
					r =  "The modem connection is" + (success ? "" : " not") + " established.";
					break;
			}
			return r;
		}

		/// <summary>
		/// Same optional quoted-address rule as the connect notice: the address is shown only for
		/// non-null, non-empty input.
		/// </summary>
		public static string noticeIPTMasterDisconnect(string iptMasterIP)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r =  "Schliesse Verbindung zum IPT- Master"
					   + (iptMasterIP != null && iptMasterIP.Length > 0 ? " auf \"" + iptMasterIP + "\"..." : "...");
					break;
				case eLanguages.English:
					r = "Disconneting from the IPT- Master"
						 + (iptMasterIP != null && iptMasterIP.Length > 0 ? " on \"" + iptMasterIP + "\"..." : "...");
					break;
			}
			return r;
		}

		/// <summary>
		/// Modem counterpart of the disconnect notice, with no address.
		/// </summary>
		public static string noticeCSDDisconnect()
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Schliesse Modem-Verbindung...";
					break;
				case eLanguages.English:
					r =  "Disconneting the modem connection...";
					break;
			}
			return r;
		}

		/// <summary>
		/// Reports a connection that was dropped rather than one closed on request. The address is
		/// again included only when non-null and non-empty.
		/// </summary>
		public static string noticeIPTMasterDisconnectBySocket(string iptMasterIP)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r =  "Die Verbindung zum IPT- Master"
						 + (iptMasterIP != null && iptMasterIP.Length > 0 ? " auf \"" + iptMasterIP + "\" " : "") 
					   + " wurde unterbrochen.";
					break;
				case eLanguages.English:
					r = "The line to the IPT- Master" 
						 + (iptMasterIP != null && iptMasterIP.Length > 0 ? " on \"" + iptMasterIP + "\"" : "") 
					   + " has been disconnected.";
					break;
			}
			return r;
		}

		/// <summary>
		/// Modem counterpart of the dropped-connection notice.
		/// </summary>
		public static string noticeCSDDisconnectBySocket()
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Die Modem-Verbindung wurde unterbrochen.";
					break;
				case eLanguages.English:
					r = "The modem connection has been disconnected.";
					break;
			}
			return r;
		}

		/// <summary>
		/// Convenience overload that passes the current `language` to the two-argument version.
		/// </summary>
		public static string noticeDeviceJobAttentionResponseNo(ulong attentionResponseNo)
		{
			return noticeDeviceJobAttentionResponseNo(attentionResponseNo, language);
		}

		/// <summary>
		/// The explicit language lets a caller build text in a language other than the current one.
		/// A known code with `unknown` language returns null, while an unlisted code always takes
		/// the default branch, whatever the language.
		/// </summary>
		public static string noticeDeviceJobAttentionResponseNo(ulong attentionResponseNo, eLanguages language)
		{
			string   r      = null;
			// Codes are compared as whole 64-bit values, so each case matches exactly one number.
			// The order of the cases does not affect the result.
			switch(attentionResponseNo)
			{
				case 0x8181C7C7E000: // Begin specific application failure no.
					switch(language)
					{
						case eLanguages.German:
							r = "Beginn applikationsspezifischer Fehlernummern";
							break;
						case eLanguages.English:
							r = "Begin of specific application failure no.";
							break;
					}
					break;
				case 0x8181C7C7FCFF: // End specific application failure no.
					switch(language)
					{
						case eLanguages.German:
							r = "Ende applikationsspezifischer Fehlernummern";
							break;
						case eLanguages.English:
							r = "End of specific application failure no.";
							break;
					}
					break;
				case 0x8181C7C7FE00: // No classifiable failure
					switch(language)
					{
						case eLanguages.German:
							r = "Attentionresp: Nicht zuordenbarer Fehler";
							break;
						case eLanguages.English:
							r = "Attentionresp: No classifiable failure";
							break;
					}
					break;
				case 0x8181C7C7FE01: // Unknown SML-Identifier.
					switch(language)
					{
						case eLanguages.German:
							r = "Unbekannter SML-Bezeichner";
							break;
						case eLanguages.English:
							r = "Unknow SML-Identifier.";
							break;
					}
					break;
				case 0x8181C7C7FE02: // Insufficient authentication.
					switch(language)
					{
						case eLanguages.German:
							r = "Unzureichende Authentifizierung.";
							break;
						case eLanguages.English:
							r = "Insufficient authentication.";
							break;
					}
					break;
				case 0x8181C7C7FE03: // target adress (serverId) not available
					switch(language)
					{
						case eLanguages.German:
							r = "Zieladresse (serverId) nicht verfuegbar";
							break;
						case eLanguages.English:
							r = "Targetadress (serverId) not available";
							break;
					}
					break;
				case 0x8181C7C7FE04: // task (reqFileId) not available.
					switch(language)
					{
						case eLanguages.German:
							r = "Auftrag (reqFileId) nicht verfuegbar";
							break;
						case eLanguages.English:
							r = "Task (reqFileId) not available";
							break;
					}
					break;
				case 0x8181C7C7FE05: // At least one target attribut is not writable.
					switch(language)
					{
						case eLanguages.German:
							r = "Ein oder mehrere Zielattribut(e) nicht zu beschreiben";
							break;
						case eLanguages.English:
							r = "At least one target attribut is not writable";
							break;
					}
					break;
				case 0x8181C7C7FE06: // At least one target attribut is not readable.
					switch(language)
					{
						case eLanguages.German:
							r = "Ein oder mehrere Zielattribut(e) nicht zu lesen.";
							break;
						case eLanguages.English:
							r = "At least one target attribut is not readable";
							break;
					}
					break;
				case 0x8181C7C7FE07: // Communication to measuring point is disturbed
					switch(language)
					{
						case eLanguages.German:
							r = "Kommunikation mit Messstelle gestoert";
							break;
						case eLanguages.English:
							r = "Communication to measuring point is \tdisturbed";
							break;
					}
					break;
				case 0x8181C7C7FE08: // Rawdata not interpretable
					switch(language)
					{
						case eLanguages.German:
							r = "Rohdaten nicht zu interpretieren";
							break;
						case eLanguages.English:
							r = "Rawdata not interpretable";
							break;
					}
					break;
				case 0x8181C7C7FE09: // value out of range
					switch(language)
					{
						case eLanguages.German:
							r = "Gelieferter Wert ausserhalb des zulaessigen Wertebereichs";
							break;
						case eLanguages.English:
							r = "Value is out of range";
							break;
					}
					break;
				case 0x8181C7C7FE0A:
					switch(language)
					{
						case eLanguages.German:
							r = "Auftrag nicht ausgefuehrt:\r\nTreePath zeigt eventuell auf ein nicht vorhandenes Element.";
							break;
						case eLanguages.English:
							r = "Task is not accomplished:\r\nTreePath points to an inexistent element.";
							break;
					}
					break;
				case 0x8181C7C7FE0B: // Checksume fault
					switch(language)
					{
						case eLanguages.German:
							r = "Pruefsumme fehlerhaft";
							break;
						case eLanguages.English:
							r = "Checksume is not correct";
							break;
					}
					break;
				case 0x8181C7C7FE0C: // No Broadcast supported.
					switch(language)
					{
						case eLanguages.German:
							r = "Broadcast nicht unterstuetzt";
							break;
						case eLanguages.English:
							r = "Broadcast is not supported";
							break;
					}
					break;
				case 0x8181C7C7FE0D: // Unexpected SML-Message (e.g. Insufficient authentication or wrong SML-Message).
					switch(language)
					{
						case eLanguages.German:
							r = "Unerwartete SML-Nachricht (z.B. unzureichende Authentifizierung oder falsche SML-Nachricht)";
							break;
						case eLanguages.English:
							r = "unexpected SML-Message (e.g. Insufficient authentication or wrong SML-Message)";
							break;
					}
					break;
				case 0x8181C7C7FE0E: // Unknown object
					switch(language)
					{
						case eLanguages.German:
							r = "Unbekanntes Objekt im Lastgang";
							break;
						case eLanguages.English:
							r = "Unknow metering-objekt";
							break;
					}
					break;
				case 0x8181C7C7FE0F: // Unknown dataType (SetProcPar.Req).
					switch(language)
					{
						case eLanguages.German:
							r = "Nicht unterstuetzter Datentyp (SetProcPar.Req)";
							break;
						case eLanguages.English:
							r = "Not supported data type (SetProcPar.Req)";
							break;
					}
					break;
				case 0x8181C7C7FE10: // Optional element not supported (SML as OPTIONAL)
					switch(language)
					{
						case eLanguages.German:
							r = "Optionales Element nicht unterstuetzt (SML als OPTIONAL)";
							break;
						case eLanguages.English:
							r = "Optional element is not supported (SML OPTIONAL)";
							break;
					}
					break;
				case 0x8181C7C7FE11: // demanded profil has no entry
					switch(language)
					{
						case eLanguages.German:
							r = "Angefragtes Profil hat keinen einzigen Eintrag";
							break;
						case eLanguages.English:
							r = "Demanded profil has no entry";
							break;
					}
					break;
				case 0x8181C7C7FE12: // beginlimit is ahead of endlimit
					switch(language)
					{
						case eLanguages.German:
							r = "Bei Profilanfragen: Endegrenze liegt vor Beginngrenze";
							break;
						case eLanguages.English:
							r = "On profil demand: endlimit is ahead beginlimit";
							break;
					}
					break;
				case 0x8181C7C7FE13: // no entries
					switch(language)
					{
						case eLanguages.German:
							r = "Bei Profilanfragen: Im angefragten Bereich liegen keine Eintraege vor";
							break;
						case eLanguages.English:
							r = "On profil demand: no entries";
							break;
					}
					break;
				case 0x8181C7C7FE14: // file was closed without SML-Close
					switch(language)
					{
						case eLanguages.German:
							r = "SML-Datei wurde ohne SML-Close beendet";
							break;
						case eLanguages.English:
							r = "SML-File is closed without SML-Close";
							break;
					}
					break;
				// This code is listed after the larger values above, which is harmless because
				// switch cases are matched by value, not by position.
				case 0x8181C7C7FD01: // task waits for execution
					switch(language)
					{
						case eLanguages.German:
							r = "Auftrag wird spaeter ausgefuehrt";
							break;
						case eLanguages.English:
							r = "Task will be executed later";
							break;
					}
					break;
				default:
					// Fallback for codes with no text: the value is cast to long and printed as
					// uppercase hex. For example, 255 gives "Attentionresp: FF". Values above
					// long.MaxValue become negative after the cast, and base-16 output then shows
					// their two's-complement form with 16 hex digits.
					r = "Attentionresp: " + Convert.ToString((long)attentionResponseNo, 16).ToUpper();
					break;
			}
			return r;
		}
		
		
		/// <summary>
		/// Maps a DeviceStatusId to a short display label. Members not listed here hit the empty
		/// default and return null, as does `unknown` language.
		/// </summary>
		public static string noticeDeviceJobState(DeviceStatusId status)
		{
			string    r      = null;
			switch (status) {
				case DeviceStatusId.Idle:
					switch(language)
					{
						case eLanguages.German:
							r = "Leerlauf";
							break;
						case eLanguages.English:
							r = "Idle";
							break;
					}
					break;
				case DeviceStatusId.Initialized:
					switch(language)
					{
						case eLanguages.German:
							r = "Initialisiert";
							break;
						case eLanguages.English:
							r = "Initialised";
							break;
					}
					break;
				case DeviceStatusId.WaitingForRsp:
					switch(language)
					{
						case eLanguages.German:
							r = "Warte auf Antworten...";
							break;
						case eLanguages.English:
							r = "Waiting for rsp...";
							break;
					}
					break;
				case DeviceStatusId.Done:
					switch(language)
					{
						case eLanguages.German:
							r = "Job abgeschlossen";
							break;
						case eLanguages.English:
							r = "Job completed";
							break;
					}
					break;
				case DeviceStatusId.NoConnection:
					switch(language)
					{
						case eLanguages.German:
							r = "Keine Verbindung";
							break;
						case eLanguages.English:
							r = "No Connection";
							break;
					}
					break;
				case DeviceStatusId.ConnectionLost:
					switch(language)
					{
						case eLanguages.German:
							r = "Verbindung unterbrochen";
							break;
						case eLanguages.English:
							r = "Connection lost";
							break;
					}
					break;
				case DeviceStatusId.LoginRejected:
					switch(language)
					{
						case eLanguages.German:
							r = "Zugang verweigert";
							break;
						case eLanguages.English:
							r = "Login rejected";
							break;
					}
					break;
				case DeviceStatusId.Processing:
					switch(language)
					{
						case eLanguages.German:
							r = "In Bearbeitung";
							break;
						case eLanguages.English:
							r = "Processing";
							break;
					}
					break;
				case DeviceStatusId.ResponseTimeout:
					switch(language)
					{
						case eLanguages.German:
							r = "Abbruch: Antwortzeit ueberschritten";
							break;
						case eLanguages.English:
							r = "Abort: Response timeout";
							break;
					}
					break;
				case DeviceStatusId.Abbort:
					switch(language)
					{
						case eLanguages.German:
							r = "Abbruch";
							break;
						case eLanguages.English:
							r = "Abort";
							break;
					}
					break;
				default:
					break;
			}
			return r;
		}

		/// <summary>
		/// Overload for eStatusId with labels that mostly end in "!" or "...". NoParameterData and
		/// NoParameterDataForDC reuse FileExportNoParData, so those two follow its wording.
		/// Unlisted ids return null.
		/// </summary>
		public static string noticeDeviceJobState(eStatusId id)
		{
			string    r      = null;
			switch (id) {
				case eStatusId.NoLoginData:
					switch(language)
					{
						case eLanguages.German:
							r = "Keine Zugangsdaten verfuegbar!";
							break;
						case eLanguages.English:
							r = "No access data available!";
							break;
					}
					break;
				case eStatusId.NoParameterData:
					// Passing false omits both the "initialised" prefix and the "for DC"
					// qualifier.
					r = FileExportNoParData(false);
					break;
				case eStatusId.NoParameterDataForDC:
					// Passing true adds both the "initialised" prefix and the "for DC" qualifier.
					r = FileExportNoParData(true);
					break;
				case eStatusId.Initialized:
					switch(language)
					{
						case eLanguages.German:
							r = "Initialisiert";
							break;
						case eLanguages.English:
							r = "Initialised";
							break;
					}
					break;
				case eStatusId.Processing:
					switch(language)
					{
						case eLanguages.German:
							r = "Parametriere...";
							break;
						case eLanguages.English:
							r = "Processing...";
							break;
					}
					break;
				case eStatusId.Reading:
					switch(language)
					{
						case eLanguages.German:
							r = "Lese aus...";
							break;
						case eLanguages.English:
							r = "Reading out...";
							break;
					}
					break;
				case eStatusId.ProcessingCollectPLCs:
					switch(language)
					{
						case eLanguages.German:
							r = "Lese Geräteliste aus...";
							break;
						case eLanguages.English:
							r = "Reading device list...";
							break;
					}
					break;
				case eStatusId.ProcessingDC:
					switch(language)
					{
						case eLanguages.German:
							r = "Parametriere MUC-DC...";
							break;
						case eLanguages.English:
							r = "Processing MUC-DC...";
							break;
					}
					break;
				case eStatusId.ReadingDC:
					switch(language)
					{
						case eLanguages.German:
							r = "Lese MUC-DC aus...";
							break;
						case eLanguages.English:
							r = "Reading out MUC-DC...";
							break;
					}
					break;
				case eStatusId.ProcessCompleted:
					switch(language)
					{
						case eLanguages.German:
							r = "Bearbeitung abgeschlossen.";
							break;
						case eLanguages.English:
							r = "Process completed.";
							break;
					}
					break;
				case eStatusId.NotAllProcessCompleted:
					switch(language)
					{
						case eLanguages.German:
							r = "Nicht alle Teile abgeschlossen!";
							break;
						case eLanguages.English:
							r = "Not all part completed!";
							break;
					}
					break;
				case eStatusId.AttentionFalse:
					switch(language)
					{
						case eLanguages.German:
							r = "Aktion nicht erfolgreich!";
							break;
						case eLanguages.English:
							r = "Action not successful!";
							break;
					}
					break;
				case eStatusId.NoConnection:
					switch(language)
					{
						case eLanguages.German:
							r = "Keine Verbindung!";
							break;
						case eLanguages.English:
							r = "No Connection!";
							break;
					}
					break;
				case eStatusId.ConnectionLost:
					switch(language)
					{
						case eLanguages.German:
							r = "Verbindung unterbrochen!";
							break;
						case eLanguages.English:
							r = "Connection lost!";
							break;
					}
					break;
				case eStatusId.LoginRejected:
					switch(language)
					{
						case eLanguages.German:
							r = "Zugang verweigert!";
							break;
						case eLanguages.English:
							r = "Login rejected!";
							break;
					}
					break;
				case eStatusId.ProcessingManagedDevices:
					switch(language)
					{
						case eLanguages.German:
							r = "Bearbeite verw. Geräte...";
							break;
						case eLanguages.English:
							r = "Processing managed devices...";
							break;
					}
					break;
				case eStatusId.Connecting:
					switch(language)
					{
						case eLanguages.German:
							r = "Verbinde...";
							break;
						case eLanguages.English:
							r = "Connecting...";
							break;
					}
					break;
				case eStatusId.ResponseTimeout:
					switch(language)
					{
						case eLanguages.German:
							r = "Abbruch: Antwortzeit ueberschritten!";
							break;
						case eLanguages.English:
							r = "Abort: Response timeout!";
							break;
					}
					break;
				case eStatusId.Abbort:
					switch(language)
					{
						case eLanguages.German:
							r = "Abbruch!";
							break;
						case eLanguages.English:
							r = "Abort!";
							break;
					}
					break;
				case eStatusId.Ignored:
					switch(language)
					{
						case eLanguages.German:
							r = "Ignoriert, bereits ausgeführt.";
							break;
						case eLanguages.English:
							r = "Ignored, already executed.";
							break;
					}
					break;
				default:
					break;
			}
			return r;
		}

		/// <summary>
		/// Confirmation prompt shown before stored information is deleted.
		/// </summary>
		public static string noticeDeleteDB()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Wollen Sie die gespeicherten Informationen löschen?";
					break;
				case eLanguages.English:
					r = "Are you sure?";
					break;
			}
			return r;
		}

		public static string noticeInputAbort()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Eingabe verweigert!";
					break;
				case eLanguages.English:
					r = "Input rejected!";
					break;
			}
			return r;
		}

		/// <summary>
		/// Paired with noticeParameterizationStoped: one announces the start of a collect run, the
		/// other its end.
		/// </summary>
		public static string noticeParameterizationStarted()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "MUC- Sammel-Parametrierung gestartet...";
					break;
				case eLanguages.English:
					r = "MUC- collect parameterization has started...";
					break;
			}
			return r;
		}

		public static string noticeParameterizationStoped()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "MUC- Sammel-Parametrierung wurde beendet.";
					break;
				case eLanguages.English:
					r = "MUC- collect parameterization has finished.";
					break;
			}
			return r;
		}

		/// <summary>
		/// Validation messages for IP, port and numeric input; each returns a fixed prompt for the
		/// current language.
		/// </summary>
		public static string noticeInputInvalidIPAdress()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte geben Sie eine gueltige IP ein.";
					break;
				case eLanguages.English:
					r = "Please insert a valid IP address.";
					break;
			}
			return r;
		}

		public static string noticeInputInvalidPortNumber()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte geben Sie eine gueltige Portnummer ein.";
					break;
				case eLanguages.English:
					r = "Please insert a valid port number.";
					break;
			}
			return r;
		}

		/// <summary>
		/// The text asks for a number greater than zero, but no value is checked here; callers do
		/// the validation.
		/// </summary>
		public static string noticeInputInvalidNumber()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte geben Sie eine gueltige Zahl und groesser Null ein.";
					break;
				case eLanguages.English:
					r = "Please insert a valid number and which is greater than zero.";
					break;
			}
			return r;
		}

		public static string noticeImportFilesTitle()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Importiere Dateien.";
					break;
				case eLanguages.English:
					r = "Importing Files.";
					break;
			}
			return r;
		}

		public static string noticeCreatingParameterinzingObjects()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bereite Parametrierung vor.";
					break;
				case eLanguages.English:
					r = "Prepare for parameterising.";
					break;
			}
			return r;
		}

		/// <summary>
		/// success controls two parts. A negation word goes into the first sentence, and a second
		/// line either invites the user to press Start (true) or asks them to check the files
		/// (false).
		/// </summary>
		public static string noticeCreatingParameterinzingObjectsSuccess(bool success)
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Vorbereitung zur Parametrierung " + (success ? "" : "nicht") + " erfolgreich abgeschlossen.";
					r += success ? "\nDruecken Sie auf Start, um den Parametriervorgang zu starten."
						: "\nBitte ueberpruefen Sie die Datei!";
					break;
				case eLanguages.English:
					r = "Parameterising preparation has " + (success ? "" : "not") + " successfully completed.";
					r += success ? "\nPress Start to begin the parameterising process."
						: "\nPlease check the files!";
					break;
			}
			return r;
		}

		public static string noticeWrongState()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Die Aufgabe kann nicht durchgefuehrt werden, da bereits mit einer anderen Aufgabe begonnen wurde!";
					break;
				case eLanguages.English:
					r = "The task can not be proceed. Another task has been proceed already!";
					break;
			}
			return r;
		}

		public static string noticeProcessAlreadStarted()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Das Programm laeuft bereits!";
					break;
				case eLanguages.English:
					r = "The task can not be proceed. Another task has been proceed already!";
					break;
			}
			return r;
		}

		public static string noticeTaskAbort()
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Die Aufgabe wird abgebrochen!";
					break;
				case eLanguages.English:
					r = "The task has been aborted!";
					break;
			}
			return r;
		}
		/// <summary>
		/// isResponse true returns a bare label ending in ": " for the caller to append a result.
		/// False returns the full task heading.
		/// </summary>
		public static string noticeSyntaxCheckTitle(bool isResponse)
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = isResponse ? "Ergebnis: " : "Auftrag: CSV- Syntax ueberpruefen";
					break;
				case eLanguages.English:
					r = isResponse ? "Response: " : "Task: Checking CSV- syntax";
					break;
			}
			return r;
		}

		/// <summary>
		/// fileName is wrapped in quotes as given. Concatenating a null name yields empty quotes
		/// and no exception.
		/// </summary>
		public static string noticeSyntaxCheckFileTitle(string fileName)
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Pruefe Inhalt der Datei \"" + fileName + "\":";
					break;
				case eLanguages.English:
					r = "Analysing the content of the file \"" + fileName + "\":";
					break;
			}
			return r;
		}

		/// <summary>
		/// success true inserts the "no" word. False leaves the slot empty, so the sentence reports
		/// that errors were found.
		/// </summary>
		public static string noticeSyntaxCheckResult(bool success)
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Es wurde " + (success ? "keinen" : "") + " Fehler gefunden.";
					break;
				case eLanguages.English:
					r = "There was " + (success ? "no" : "") + " failure.";
					break;
			}
			return r;
		}

		/// <summary>
		/// lineNumber is concatenated as a decimal number. For example, 12 gives "Empty line at
		/// 12!".
		/// </summary>
		public static string noticeEmptyLine(long lineNumber)
		{
			string    r    = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Leere Zeile bei " + lineNumber + "!";
					break;
				case eLanguages.English:
					r = "Empty line at " + lineNumber + "!";
					break;
			}
			return r;
		}

		public static string noticeEmptyColumn(long lineNumber, string columName)
		{
			string    r = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Leerer Eintrag " + (columName != null ? "\"" + columName + "\"" : "") + " in Zeilennummer " + lineNumber + "!";
					break;
				case eLanguages.English:
					r = "Empty entry " + (columName != null ? "\"" + columName + "\"" : "") + " at line " + lineNumber + "!";
					break;
			}
			return r;
		}
		/// <summary>
		/// Used by noticeSelectFileDirectory(DirectoryType). Only Source and Destination have text
		/// there; UserSelection and IMPORTANT_DIRECTORY return null.
		/// </summary>
		public enum DirectoryType { Source, Destination, UserSelection, IMPORTANT_DIRECTORY }
		
		/// <summary>
		/// Parameterless overload with a fixed prompt for the parameter-file directory, independent
		/// of DirectoryType.
		/// </summary>
		public static string noticeSelectFileDirectory()
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte waehlen Sie das Verzeichnis der MUC- Parametrierdateien aus.";
					break;
				case eLanguages.English:
					r = "Please select the directory of the MUC parameter files";
					break;
			}
			return r;
		}
		
		/// <summary>
		/// Switches on the language first and then on directoryType. Any type other than Source or
		/// Destination, or `unknown` language, leaves r null.
		/// </summary>
		public static string noticeSelectFileDirectory(DirectoryType directoryType)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					switch(directoryType)
					{
						case DirectoryType.Destination:
							r = "Bitte geben Sie das Ziel-Verzeichnis für die Ergebnisse an.";
							break;
						case DirectoryType.Source:
							r = "Bitte geben Sie das Quell-Verzeichnis für die Auftragsdateien an.";
							break;
					}
					break;
				case eLanguages.English:
					switch(directoryType)
					{
						case DirectoryType.Destination:
							r = "Please set the destination directory for the results.";
							break;
						case DirectoryType.Source:
							r = "Please set the source directory for the tasks.";
							break;
					}
					break;
			}
			return r;
		}
		
		public static string noticeSelectFirmware() {
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte waehlen Sie die Firmware Datei aus.";
					break;
				case eLanguages.English:
					r = "Please select the firmware.";
					break;
			}
			return r;
		}

		/// <summary>
		/// directoryPath is quoted verbatim, and null concatenates as empty quotes.
		/// </summary>
		public static string noticeFileDirectorySelected(string directoryPath)
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Der Verzeichnispfad \"" + directoryPath + "\" wurde ausgewaehlt.";
					break;
				case eLanguages.English:
					r = "The directory \"" + directoryPath + "\" has been selected.";
					break;
			}
			return r;
		}

		/// <summary>
		/// Yes/no question whose answer selects between two upload methods. The version threshold
		/// appears only in the text; nothing is compared here.
		/// </summary>
		public static string noticeFirmwareVariant()
		{
			string    r      = null;
			switch(language)
			{
				case eLanguages.German:
					r = "Bitte waehlen Sie \"Ja\", wenn Ihre \"jetzt\" im MUC laufende Version kleiner als 1.300 ist, um die richtige Upload-Methode auszuwaehlen.";
					break;
				case eLanguages.English:
					r = "Please choose yes, if your \"current\" MUC version is less than 1.300, to select the correct upload method.";
					break;
			}
			return r;
		}

		/// <summary>
		/// Fills two out values, a dialog header and its body, instead of returning one string.
		/// Both stay null for `unknown` language. The window size of 5 is only mentioned in the
		/// text and is not set here.
		/// </summary>
		public static void noticeFirmwarePacketWindow(out string header, out string text)
		{
			header = null;
			text = null;
			switch(language)
			{
				case eLanguages.German:
					header = "Paketfenster";
					text = "Das Paketfenster ist per Default auf 5 gesetzt.\n" +
														  "Ein hoehrer Wert wuerde den Updatevorgang beschleunigen,\n" +
														  "aber andererseits den normalen Arbeitsprozess des MUCs stoeren.";
					break;
				case eLanguages.English:
					header = "Packet Window";
					text = "The window size is set by default to 5.\n" +
															   "A higher value would accelerate the upload process,\n" +
															   "but interfere with other normal working MUC processes.";
					break;
			}
		}
		
		/// <summary>
		/// Codes 0 to 5 map to named meter kinds. Any other value becomes its decimal string; for
		/// example, 7 gives "7". The text starts as "" so `unknown` language returns an empty
		/// string rather than null.
		/// </summary>
		public static void bSQIMeterType(uint type, out string text)
		{
			text = "";
			switch(language)
			{
				case eLanguages.German:
					switch(type)
					{
						case 0x00:
							text = "Stromzaehler";
							break;
						case 0x01:
							text = "Gaszaehler";
							break;
						case 0x02:
							text = "oelzaehler";
							break;
						case 0x03:
							text = "Waermezaehler";
							break;
						case 0x04:
							text = "Kaltwasserzaehler";
							break;
						case 0x05:
							text = "Warmwasserzaehler";
							break;
						default:
							text = type.ToString();
							break;
					}
					break;
				case eLanguages.English:
					switch(type)
					{
						case 0x00:
							text = "Electric meter";
							break;
						case 0x01:
							text = "Gas meter";
							break;
						case 0x02:
							text = "Oil meter";
							break;
						case 0x03:
							text = "Heat meter";
							break;
						case 0x04:
							text = "Cold water meter";
							break;
						case 0x05:
							text = "Warm water meter";
							break;
						default:
							text = type.ToString();
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Maps three register type codes to labels and returns "" for any other code. The English
		/// case shares its label with `default`, so `unknown` language gets English text. The EDL40
		/// label is identical in both languages.
		/// </summary>
		public static string registerOnOffType(ulong regType) {
			string text = "";
			switch(regType)
			{
				case 0x8181C7A01BFF: // intern
					switch(language)
					{
						case eLanguages.German:
							text = "Register OnOff Intern";
							break;
						case eLanguages.English:
						default:
							text = "Register OnOff internal";
							break;
					}
					break;
				case 0x8181C7A01CFF: // extern
					switch(language)
					{
						case eLanguages.German:
							text = "Register OnOff Extern";
							break;
						case eLanguages.English:
						default:
							text = "Register OnOff external";
							break;
					}
					break;
				case 0x8181C7A01DFF: // EDL40
					switch(language)
					{
						case eLanguages.German:
							text = "Register OnOff EDL40";
							break;
						case eLanguages.English:
						default:
							text = "Register OnOff EDL40";
							break;
					}
					break;
				default:
					break;
			}
			
			return text;
		}
	}
}
