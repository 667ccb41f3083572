using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol.Remoting.FileHandler
{
    /// <summary>
    /// <p>Beschreibung:
    /// Allgemeine Eigenschaften, welche alle Dateitypen teilen.
    /// </p>
    /// </summary>
    public abstract class CommonFileProperties
    {
        /// <summary>
        /// Enumerationstyp für die Dateitypen.
        /// </summary>
        public enum FileType { access, task, unknown };
        
        /// <summary>
        /// Überschrift der speziellen 0 Zeile.
        /// </summary>
        public const string FILETYPE_ID = "FILEID";

        /// <summary>
        /// Benötigter Inhalt der Datei FILEID;access-file.
        /// </summary>
        public const string FILETYPE_ACCESS = "access-file";
        /// <summary>
        /// Benötigter Inhalt der Datei FILEID;task-file.
        /// </summary>
        public const string FILETYPE_TASK = "task-file";
        /// <summary>
        /// Gültige Version vom Sternchen.
        /// </summary>
        public const string DEFAULT_HEADER_VALUE = "*";
        /// <summary>
        /// Gültige Version von DC.
        /// </summary>
        public const string DEFAULT_HEADER_VALUE_DC = "DC";
        /// <summary>
        /// Gültige Version von GPRS.
        /// </summary>
        public const string DEFAULT_HEADER_VALUE_GPRS = "GPRS";
        /// <summary>
        /// Gültige Version von PLC.
        /// </summary>
        public const string DEFAULT_HEADER_VALUE_PLC = "PLC";
        /// <summary>
        /// Gültige Version von SYM2.
        /// </summary>
        public const string DEFAULT_HEADER_VALUE_SYM2 = "SYM2";
        /// <summary>
        /// CSV-Dateiüberschrift.
        /// </summary>
        public string[] header;

        /// <summary>
        /// Dateipfad.
        /// </summary>
        public string filePath;
        /// <summary>
        /// Dateiname.
        /// </summary>
        public string fileName;
        /// <summary>
        /// Pfad.
        /// </summary>
        public string path;
        /// <summary>
        /// Flag für gültige Syntax.
        /// </summary>
        public Boolean validSyntax;
        /// <summary>
        /// Flag für korrekte Syntax.
        /// </summary>
        public Boolean syntaxChecked;
        /// <summary>
        /// Liste der Fehler.
        /// </summary>
        public ArrayList failerList;
        /// <summary>
        /// Liste aller Überschriften mit Eigenschaften.
        /// </summary>
        public Dictionary<string, ColumHeaderControllItem> columHeaderControllItems;
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public CommonFileProperties()
        {
            columHeaderControllItems = new Dictionary<string, ColumHeaderControllItem>();
        }
        
        /// <summary>
        /// Schneidet den Rest des Strings im vorhandenen Format ab und gibt ihn zurück.
        /// </summary>
        /// <param name="str">String zum Ändern.</param>
        /// <returns>Modifizierter String.</returns>
        public static string subStringIgnoreComment(string str)
        {
            // A comment starts at the first "//"; a line that begins with one becomes empty, one
            // without stays unchanged.
            int tmp = str.IndexOf("//");
            // A null string throws here, so callers must pass a line that is known to exist.
            if (tmp > 0)
            {
                return str.Substring(0, tmp);
            }
            else if (tmp == 0) return "";
            return str;
        }

        /// <summary>
        /// Ermittelt den Dateityp
        /// </summary>
        /// <param name="filePath">Quelldatei</param>
        /// <param name="ignoreFileHeader">true für das Ignorieren</param>
        /// <returns>Erkannter Dateityp.</returns>
        public static FileType determineFileType(string filePath, out Boolean ignoreFileHeader)
        {
            StreamReader srFileContent = null;
            String[] parts;
            string line;
            FileType type = FileType.unknown;
            ignoreFileHeader = false;
            try
            {
                srFileContent = new StreamReader(filePath, Encoding.Default);
                while (type == FileType.unknown && srFileContent.Peek() >= 0)
                {
                    line = srFileContent.ReadLine();
                    parts = Parser.CSV.getCSVParts(line);
                    // A line such as "FILEID;task-file" sets the type; other FILEID values leave
                    // the type unknown and reading goes on.
                    if (parts != null && parts.Length >= 2 && parts[0].Contains(FILETYPE_ID))
                    {
                        switch (parts[1])
                        {
                            case FILETYPE_ACCESS:
                                type = FileType.access;
                                break;
                            case FILETYPE_TASK:
                                type = FileType.task;
                                break;
                            default:
                                break;
                        }
                    }
                    else if (parts.Length >= 20)
                    {
                        type = FileType.access;
                        ignoreFileHeader = true;

                    }
                }
                srFileContent.Close();
            }
            catch { }
            return type;
        }

        /// <summary>
        /// Gibt ein Array mit den Überschriften zurück.
        /// </summary>
        /// <param name="line">line string der Datei der jeweiligen Klasse in der Datei Task steht es zb. in der Tabelle EXE</param>
        /// <param name="headerID">Starter string der Datei der jeweiligen Klasse in der Datei Task steht es zb. in der Tabelle*EXE*;*Action*</param>
        /// <returns>Arrayspalten für die CSV-Datenspalten.</returns>
        public string[] getHeaderIndex(string line, string headerID)
        {
            int found = 0;
            string[] lineParts = Parser.CSV.getCSVPartsTrimed(line);
            string[] headerParts = Parser.CSV.getCSVPartsTrimed(headerID);

            // Each header name is counted once for every column that matches it, so a duplicate
            // column can make the count reach the total with a name missing.
            for (int fIndex = 0; fIndex < headerParts.Length; fIndex++)
            {
                for (int lineIndex = 0; lineIndex < lineParts.Length; lineIndex++)
                {
                    if (lineParts[lineIndex].Equals(headerParts[fIndex]))
                    {
                        found++;
                    }
                }
            }
            // Every expected name must be found; otherwise null means this line is not the header.
            if (found == headerParts.Length)
            {
                return lineParts;
            }
            return null;
        }

        /// <summary>
        /// Überpürft Anzahl vergleicht gefundene CSV-Spalten und mit der Liste für die internen Spalten
        /// </summary>
        /// <param name="header">Header</param>
        public void setColumnIndex(string[] header)
        {
            if (header != null)
            {
                // Columns are matched by exact, case-sensitive name; columns not in the list are
                // ignored and unmatched items keep pos -1.
                for (int hIndex = 0; hIndex < header.Length; hIndex++)
                {
                    foreach (ColumHeaderControllItem chci in columHeaderControllItems.Values)
                    {
                        if (header[hIndex].Equals(chci.CSVHeaderName))
                        {
                            chci.pos = hIndex;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entfernt Sonderzeichen.
        /// </summary>
        /// <param name="str">Quellstring</param>
        /// <returns>Modifiziertet string mit entfernten Sonderzeichen.</returns>
        public static string removeAdditionalChars(string str)
        {
            if (str != null)
            {
                // Example: "12-34_56.78 9" becomes "123456789".
                if (str.Contains("-"))
                {
                    str = str.Replace("-", "");
                }
                if (str.Contains("_"))
                {
                    str = str.Replace("_", "");
                }
                if (str.Contains("."))
                {
                    str = str.Replace(".", "");
                }
                if (str.Contains(" "))
                {
                    str = str.Replace(" ", "");
                }

            }
            return str;
        }

        /// <summary>
        /// Prüft den Wert auf magische Zahl.
        /// </summary>
        /// <param name="str">Prüfstring, welches die Bedinungen auf eine Magische Zahl erfüllen muss, damit die Funktion false zurück gibt.</param>
        /// <returns>Ungültige magische Zahl.</returns>
        public bool checkValidParameter(string str)
        {
            bool returnBool = true;
            string magicNumber = "xxxxxxx";

            if (str != null)
            {
                // Empty, null and every string other than the magic value give false; only a
                // case-insensitive match gives true.
                if (str.Length == 0)
                {
                    returnBool = false;
                }
                else if (String.Compare(str, magicNumber, true) != 0)
                {
                    returnBool = false;
                }
            }
            else
            {
                returnBool = false;
            }
            return returnBool;
        }
        /// <summary>
        /// Saveabstrakt CSVHeaderName verifizieren.
        /// </summary>
        /// <param name="cResult">Fehlerbehandlung.</param>
        /// <returns>true falls gültig.</returns>
        public abstract Boolean checkCSVSyntax(ref CommonResult cResult);
    }
}
