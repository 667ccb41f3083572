/*
 * Reads the access CSV file, which maps server IDs to login data and connection details. The
 * constructor registers six column descriptors in the inherited columHeaderControllItems
 * dictionary. Once a header row containing Server_ID is found, setColumnIndex writes each
 * descriptor's position. That row comes from the file, or from HEADER_STRING when the static
 * IGNORE_HEADER_FROM_FILE is set. checkCSVSyntax uses these positions to count empty required
 * cells, and createDataMember uses them to copy a matching row's values into each job. Both
 * methods read the file at filePath themselves, and the inherited header field keeps the column
 * positions between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CommonData;
using MUCcontrol.Remoting;

namespace MUCcontrol.Remoting.FileHandler
{
    /// <summary>
    /// <p>Beschreibung:
    /// Allgemeine Eigenschaften der FSC-Dateien.
    /// </p>
    /// </summary>
    public class Access : CommonFileProperties
    {
        /// <summary>
        /// Typ.
        /// </summary>
        public const FileType fileType = FileType.access;
        /// <summary>
        /// Globale Überschrift.
        /// </summary>
        public const string HEADER_STRING = "Hersteller_Kennung;Produktions_Losnummer;Typenbezeichnung;Geräteklasse;Eigentumsnummer;Seriennummer;nicht spezifiziert;Produktionsdatum;nicht spezifiziert;Firmwareversion;nicht spezifiziert;nicht spezifiziert;MAC I3;Server_ID;DSN / IMEI;IMSI;MAC;Default_Passwort;Root_Passwort;User_Name;User_Passwort;WMBUS-ServerID";
        /// <summary>
        /// Überschrift der ServerID
        /// </summary>
        public const string HEADER_ID = "Server_ID";
        /// <summary>
        /// FSC-Datei.
        /// </summary>
        public const string FILEID = "FILEID";
        /// <summary>
        /// Flag wird im Konstruktor gesetzt von form_MSCfg für das temporäre Ignorieren der Datei.
        /// </summary>
        public static Boolean IGNORE_HEADER_FROM_FILE;

        /// <summary>
        /// Server-ID der Task-Datei.
        /// </summary>
        private ColumHeaderControllItem serverID;
        /// <summary>
        /// Web Interface Username.
        /// </summary>
        private ColumHeaderControllItem username;
        /// <summary>
        /// Web Interface Passwort.
        /// </summary>
        private ColumHeaderControllItem password;
        /// <summary>
        /// IPT Rufnummer.
        /// </summary>
        private ColumHeaderControllItem iptCallingId;
        /// <summary>
        /// LAN-IP-Adresse.
        /// </summary>
        private ColumHeaderControllItem lanIP;
        /// <summary>
        /// Modemrufnummer.
        /// </summary>
        private ColumHeaderControllItem modemCallnumber;
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public Access()
        {
            // Server_ID, User_Name and User_Passwort are created with allowedToBeEmpty false, so
            // an empty cell in them counts as an error in checkCSVSyntax. Each item is keyed by
            // its header name, and Dictionary.Add throws if the same name is added twice.
            serverID = new ColumHeaderControllItem(HEADER_ID, false);
            this.columHeaderControllItems.Add(serverID.CSVHeaderName, serverID);

            username = new ColumHeaderControllItem("User_Name", false);
            this.columHeaderControllItems.Add(username.CSVHeaderName, username);

            password = new ColumHeaderControllItem("User_Passwort", false);
            this.columHeaderControllItems.Add(password.CSVHeaderName, password);

            // IPTCallingID, LanIP and ModemCallnumber may be left empty; createDataMember then
            // leaves the job's connection values as they are.
            iptCallingId = new ColumHeaderControllItem("IPTCallingID", true);
            this.columHeaderControllItems.Add(iptCallingId.CSVHeaderName, iptCallingId);

            lanIP = new ColumHeaderControllItem("LanIP", true);
            this.columHeaderControllItems.Add(lanIP.CSVHeaderName, lanIP);

            modemCallnumber = new ColumHeaderControllItem("ModemCallnumber", true);
            this.columHeaderControllItems.Add(modemCallnumber.CSVHeaderName, modemCallnumber);
        }

        /// <summary>
        /// Überprüft den syntax eines Datenstrings auf seine Gültigkeit.
        /// </summary>
        /// <param name="cResult">Fehlerbehandlung.</param>
        /// <returns>Gültiger Syntax.</returns>
        public override Boolean checkCSVSyntax(ref CommonResult cResult)
        {    
            //check spaltenbezeichnung und anzahl syntax

            StreamReader srFileContent = null;
            String[] parts;
            String[] header = null;

            int linenumber = 0;

            try
            {
                // cResult is passed by ref, so a result created here is handed back to the caller.
                if (cResult == null) cResult = new CommonResult();

                // Encoding.Default reads the file in the system's ANSI code page.
                srFileContent = new StreamReader(filePath, Encoding.Default);

                while (srFileContent.Peek() >= 0)
                {
                    // With a header in the file, the first line holds the file type and is
                    // skipped, so the next read yields the column header. When
                    // IGNORE_HEADER_FROM_FILE is set, every line is data.
                    if (linenumber == 0 && IGNORE_HEADER_FROM_FILE == false)
                    {
                        srFileContent.ReadLine();    //die zeile mit dem typ 
                        linenumber++;
                    }

                    // Text from "//" onward is dropped, so "a;b//note" becomes "a;b". If the file
                    // holds only the type line, ReadLine returns null here and the resulting
                    // exception ends in the outer catch with success set to false.
                    string line = subStringIgnoreComment(srFileContent.ReadLine());
                    linenumber++;

                    // Until a header is found, each line is tested. getHeaderIndex returns the
                    // split line only if one of its fields equals Server_ID, and setColumnIndex
                    // then stores each known column's index. Because header is a field, positions
                    // found once stay set for later calls.
                    if (header == null)
                    {
                        String headerString;
                        if (IGNORE_HEADER_FROM_FILE == false)
                        {
                            headerString = line;
                        }
                        else
                        {
                            headerString = HEADER_STRING;
                        }
                        if ((header = getHeaderIndex(headerString, HEADER_ID)) != null)
                        {
                            setColumnIndex(header);
                        }
                    }
                    if (linenumber > 2 || IGNORE_HEADER_FROM_FILE == true)
                    {
                        if (line != null && line.Length > 0)
                        {
                            parts = Parser.CSV.getCSVPartsTrimed(line);
                            try
                            {
                                if (parts.Length > 0)
                                {
                                    // Every registered column is checked against this row. An
                                    // exception during the checks marks the result failed, and
                                    // reading goes on with the next line.
                                    foreach (ColumHeaderControllItem chci in columHeaderControllItems.Values)
                                    {
                                        checkCSVSyntax_helper(cResult, chci, parts, linenumber);
                                    }
                                }
                            }
                            catch { cResult.success = false; }
                        }
                    }
                }
            }
            catch { cResult.success = false; }
            // The reader is closed in its own try, so a failure while closing does not change the
            // result.
            try
            {
                if (srFileContent != null)
                {
                    srFileContent.Close();
                }
            }
            catch { }

            // success is cleared here only by exceptions. Empty cells show up in errorCount, which
            // callers such as FileImport.checkFiles turn into a failed result.
            return cResult.success;
        }

        /// <summary>
        /// Überprüft den syntax eines Datenstrings auf seine Gültigkeit.
        /// </summary>
        /// <param name="cResult">Ergebnis</param>
        /// <param name="chci">Controllitem</param>
        /// <param name="parts">String mit Syntax prüfen</param>
        /// <param name="linenumber">Zeilennummer</param>
        /// <returns>Ergebnis</returns>
        private Boolean checkCSVSyntax_helper(CommonResult cResult, ColumHeaderControllItem chci, String[] parts, int linenumber)
        {
            Boolean success = true;
            // A cell counts as missing only if its column was found at index 1 or higher, lies
            // inside this row, is empty, and must be filled. Example: with HEADER_STRING,
            // User_Name is at index 19, so a 22-field row whose field 19 is "" adds one notice and
            // one error, while a 15-field row is not checked for that column.
            if (chci.pos > 0 && chci.pos < parts.Length && parts[chci.pos].Length == 0 && chci.allowedToBeEmpty == false)
            {
                cResult.noticeEmptyColumn(linenumber, chci.CSVHeaderName);
                cResult.errorCount++;
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Lädt die Datei neu, verproben auf ISO-Format, Anzahl der Spalten, etc.
        /// </summary>
        /// <param name="cResult">Ergebnis.</param>
        /// <param name="jobs">Jobliste</param>
        /// <returns>true bei Erfolg.</returns>
        public Boolean createDataMember(ref CommonResult cResult, Dictionary<string, Job> jobs)
        {
            StreamReaderDerived srdFileContent = null;
            String[] parts;
            long linenumber = 0;
            long textlength = 0;
            try
            {
                if (cResult == null) cResult = new CommonResult();

                linenumber = cResult.currentLinenumber;
                textlength = cResult.currentTextLength;

                // Each job with a non-empty serverId gets its own pass over the file from the
                // start, so the file is read once per such job. Jobs without a serverId keep their
                // values.
                foreach (Job job in jobs.Values)
                {
                    if (job.serverId != null && job.serverId.Length > 0)
                    {
                        srdFileContent = new StreamReaderDerived(filePath, Encoding.Default);
                        srdFileContent.BaseStream.Seek(0, SeekOrigin.Current);

                        string tmp;
                        linenumber = 0;
                        while (srdFileContent.Peek() >= 0)
                        {
                            if (linenumber == 0 && IGNORE_HEADER_FROM_FILE == false)
                            {
                                tmp = srdFileContent.ReadLine();    //die zeile mit dem typ 
                                linenumber++;
                            }

                            string line = subStringIgnoreComment(srdFileContent.ReadLine());
                            linenumber++;
                            textlength += srdFileContent.Pos;


                            // The header is looked up as in checkCSVSyntax. Once found during the
                            // first job's pass, it stays set, so later passes keep the same column
                            // positions.
                            if (header == null)
                            {
                                String headerString;
                                if (IGNORE_HEADER_FROM_FILE == false)
                                {
                                    headerString = line;
                                }
                                else
                                {
                                    headerString = HEADER_STRING;
                                }
                                if ((header = getHeaderIndex(headerString, HEADER_ID)) != null)
                                {
                                    setColumnIndex(header);
                                }
                            }
                            if (linenumber > 2 || IGNORE_HEADER_FROM_FILE == true)
                            {
                                if (line != null && line.Length > 0)
                                {
                                    parts = Parser.CSV.getCSVPartsTrimed(line);
                                    try
                                    {
                                        // The Server_ID cell is compared after
                                        // removeAdditionalChars drops '-', '_', '.' and spaces, so
                                        // a cell "12-AB.C 3" matches a job whose serverId is
                                        // "12ABC3". The job's own serverId is compared unchanged.
                                        if (parts.Length > 0 && serverID.pos > -1 && serverID.pos < parts.Length)
                                        {
                                            string key = removeAdditionalChars(parts[serverID.pos]);
                                            if (job.serverId.Equals(key))
                                            {
                                                // Only non-empty cells overwrite the job's values,
                                                // so an empty User_Name keeps whatever the task file
                                                // gave.
                                                if (username.pos >= 0 && username.pos < parts.Length && parts[username.pos].Length > 0)
                                                {
                                                    job.username = parts[username.pos];
                                                }
                                                if (password.pos >= 0 && password.pos < parts.Length && parts[password.pos].Length > 0)
                                                {
                                                    job.password = parts[password.pos];
                                                }
                                                if (iptCallingId.pos >= 0 && iptCallingId.pos < parts.Length && parts[iptCallingId.pos].Length > 0)
                                                {
                                                    // The calling ID, LAN IP and modem number are
                                                    // applied only when job.ComPar is of the matching
                                                    // type; for example, a LanIP value is ignored for a
                                                    // job whose ComPar is ComParIPT.
                                                    ComParIPT comParIPT = null;
                                                    if (job.ComPar != null && job.ComPar is ComParIPT)
                                                    {
                                                        comParIPT = (ComParIPT)job.ComPar;
                                                        comParIPT.callingid = parts[iptCallingId.pos];
                                                    }
                                                }
                                                if (lanIP.pos >= 0 && lanIP.pos < parts.Length && parts[lanIP.pos].Length > 0)
                                                {
                                                    ComParLAN comParLAN = null;
                                                    if (job.ComPar != null && job.ComPar is ComParLAN)
                                                    {
                                                        comParLAN = (ComParLAN)job.ComPar;
                                                        comParLAN.ip = parts[lanIP.pos];
                                                    }
                                                }
                                                if (modemCallnumber.pos >= 0 && modemCallnumber.pos < parts.Length && parts[modemCallnumber.pos].Length > 0)
                                                {
                                                    ComParModem comParModem = null;
                                                    if (job.ComPar != null && job.ComPar is ComParModem)
                                                    {
                                                        comParModem = (ComParModem)job.ComPar;
                                                        comParModem.modem_callnumber = parts[modemCallnumber.pos];
                                                    }
                                                }

                                                // The first matching row wins: break leaves the read
                                                // loop, so later rows with the same server ID are
                                                // not read for this job.
                                                break;
                                            }
                                        }
                                    }
                                    catch { cResult.success = false; }
                                }
                            }
                        }
                        // Each pass closes its reader before the next job opens a new one.
                        srdFileContent.Close();
                    }
                }
            }
            catch { cResult.success = false; }
            try
            {
                // Closes a reader left open when an exception ended a pass early.
                if (srdFileContent != null)
                {
                    srdFileContent.Close();
                }
            }
            catch { }
            // As in checkCSVSyntax, success is cleared only by exceptions; a job with no matching
            // row is not reported.
            return cResult.success;
        }
    }
}
