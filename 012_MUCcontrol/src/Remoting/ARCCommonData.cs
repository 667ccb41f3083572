/*
 * Holds shared static settings for the final report files and timestamp formats, plus two helpers:
 * one builds a report file name prefixed with the run's start time, the other turns a job status
 * into German display text. Every field is public, static and writable, so any component can
 * change them and all others see the new value.
 */
using System;
using System.Timers;

namespace MUCcontrol.Remoting
{
    /// <summary>
    /// Collect some parameters and methods to be used by all components in this PRIVAVIO system
    /// </summary>
    public class ARCCommonData
    {
        /// <summary>
        /// Base names for the report files; FinalReportFileName adds the timestamp prefix and
        /// DestFileNameExtention to whichever one a caller passes.
        /// </summary>
        public static string DestFileName = "Final_Report_All";
        public static string DestFileNameAllOk = "Final_Report_AllOK";
        public static string DestFileNameAllNotOk = "Final_Report_AllNotOK";
        public static string DestFileNameSomeOk = "Final_Report_SomeOK";
        public static string DestFileNameExtention = ".csv";
        /// <summary>
        /// Both paths start as null, so code that reads them has to cope with null until something
        /// assigns them.
        /// </summary>
        public static string DestFilePath = null;
        public static string SourceFilePath = null;
        /// <summary>
        /// Same pattern as DateTimeFormatLog except for one extra leading space.
        /// </summary>
        public static string DateTimeFormat = " ddd'  'dd'- 'MMM' -'yyyy' / 'HH:mm:ss";
        public static string DateTimeFormatLog = "ddd' 'dd'- 'MMM' -'yyyy' / 'HH:mm:ss";

        /// <summary>
        /// The result is year-month-day_hour-minute-second, an underscore, the name and ".csv", for
        /// example "&lt;timestamp&gt;_Final_Report_All.csv"; the prefix contains no colons and
        /// sorts by time when sorted as text.
        /// </summary>
        public static string FinalReportFileName(string destFileName, DateTime startTime)
        {
            return startTime.ToString("yyyy-MM-dd_HH-mm-ss") + "_" + destFileName + DestFileNameExtention;
        }
        public static string StatusToPlaintext(Job.eStatus status)
        {
            string plainText = "";
            switch (status)
            {
                case Job.eStatus.Idle: plainText = "Initialisiert"; break;
                case Job.eStatus.Ready: plainText = "Bereit"; break;
                case Job.eStatus.SettingConnectParameters: plainText = "Verbindungsdaten setzen"; break;
                case Job.eStatus.Connecting: plainText = "Verbinde..."; break;
                case Job.eStatus.Working: plainText = "Bearbeite Aktion"; break;
                case Job.eStatus.Disconnecting: plainText = "Verbindung abbauen"; break;
                case Job.eStatus.Finished: plainText = "Fertig"; break;
                case Job.eStatus.AbortedByNoConnection: plainText = "Keine Verbindung"; break;
                case Job.eStatus.AbortedByNoConnectionWhileWaitingForAnswer: plainText = "Befehl abgesetzt, aber Verbindungsabbruch!"; break;
                case Job.eStatus.AbortedByTimeout: plainText = "Timeout"; break;
                case Job.eStatus.AbortedByUser: plainText = "Manuell beendet"; break;
                case Job.eStatus.ErrorByImport: plainText = "Import-Fehler"; break;
                case Job.eStatus.ErrorByInit: plainText = "Init-Fehler"; break;
                case Job.eStatus.ErrorByProcessing: plainText = "Prozess-Fehler"; break;
                case Job.eStatus.ErrorByFileParsing: plainText = "Prozess-Fehler (Dateibehandlung)"; break;
                case Job.eStatus.IgnoredTimepast: plainText = "Ignoriert, Zeit bereits abgelaufen"; break;
                case Job.eStatus.Impracticable: plainText = "Aktion nicht ausführbar"; break;
                // A status with no case here still gets readable text: its enum member name.
                default: plainText = status.ToString(); break;
            }
            return plainText;
        }
    }
}
