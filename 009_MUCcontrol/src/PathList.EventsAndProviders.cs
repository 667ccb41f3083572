/*
 * Loads lookup tables from two text files into static dictionaries and keeps one of those files
 * editable. InitEventlist reads semicolon-separated event definitions from events.csv into
 * LogDefinitions. Header lines in that file choose whether entries go to one device type, to all
 * device types or to the peer address table. ProviderList reads provider entries from Operator.INI
 * into Providers; addProviderInfo and deleteProviderInfo rewrite single lines of that file through
 * CommonData.FileEditor and then reload the whole list, which raises OnRefreshed. File and parse
 * errors are swallowed, so failures leave partly or wholly empty tables instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonData;

namespace MUCcontrol
{
    //
    // enthaelt Pfade, Pfad-Praefixe, Parameter-Definitionen, Obis-Definitionen, etc.
    //
    public static partial class PathList
    {


        public static Dictionary<string, SearchPath> Path = new Dictionary<string, SearchPath>();

        public static Dictionary<string, string> ObisDict = new Dictionary<string, string>();
        public static Dictionary<string, CommonData.MeterValueText> MeterValueDict = new Dictionary<string, MeterValueText>();
        public static Dictionary<string, CommonData.MeterValueText> CollectorValueDict = new Dictionary<string, MeterValueText>();

        /// <summary>
        /// Filled by InitEventlist; its LogDefByType tables and its PeerAddress table map event
        /// codes to LogEventText objects carrying "EN" and "DE" descriptions.
        /// </summary>
        public static LoggingMessages LogDefinitions = new LoggingMessages();


        // hier die reinen streings aus events.csv in LogDefinitions erfassen

        /// <summary>
        /// Liest Definitionen für das Logbuch einlesen.
        /// </summary>
        public static void InitEventlist()
        {
            // Section state, changed only by header lines: peerAddress sends entries to
            // PeerAddress, eHz copies them into all four device tables, otherwise they go to the
            // table for aktDevTyp. Data lines before any header use default(eDeviceType).
            CommonData.eDeviceType aktDevTyp = default(CommonData.eDeviceType);
            bool peerAddress = false;
            bool eHz = false;
            // the file has to be found 
            try
            {
                // Relative path, so the file is looked up in the process's current directory.
                string filename = "events.csv";
                // If events.csv cannot be opened, the outer catch ends the method here, before the
                // four device tables below are added to LogDefByType.
                System.IO.StreamReader file = new System.IO.StreamReader(filename, System.Text.Encoding.Default);

                string line = "";
                char[] separator = { ';' };
                string sText = "";
                string[] values;

                // The four tables must exist before the loop, because data lines index
                // LogDefByType directly by device type.
                LogDefinitions.LogDefByType.Add(eDeviceType.DC_GPRS, new Dictionary<ulong, CommonData.LogEventText>());
                LogDefinitions.LogDefByType.Add(eDeviceType.GPRS, new Dictionary<ulong, CommonData.LogEventText>());
                LogDefinitions.LogDefByType.Add(eDeviceType.PLC, new Dictionary<ulong, CommonData.LogEventText>());
                LogDefinitions.LogDefByType.Add(eDeviceType.LANDSL, new Dictionary<ulong, CommonData.LogEventText>());
                while ((line = file.ReadLine()) != null)
                {
                    try
                    {
                        CommonData.LogEventText let;
                        string name;
                        ulong code;
                        // A data line is "code;English text;optional German text"; a line whose
                        // first field is "---" is a section header with its name in the second
                        // field.
                        values = line.Split(separator);
                        // Lines with fewer than two fields, such as empty lines (Split gives one
                        // empty field), are skipped.
                        if (values.Length >= 2)
                        {
                            if (values[0] != "---")
                            {
                                let = new CommonData.LogEventText();
                                // LogEventText erzeugen
                                if (values.Length >= 2)
                                {
                                    let.Description.Add("EN", values[1]);
                                }

                                // German text falls back to the English one when the third field
                                // is missing or empty, e.g. "A1;Reset;" gives DE "Reset".
                                if (values.Length >= 3)
                                {
                                    name = values[2];
                                    if (name == "") name = values[1];
                                    let.Description.Add("DE", name);
                                }
                                else
                                {
                                    let.Description.Add("DE", values[1]);
                                }

                                // An exception from this conversion or from a duplicate Add below
                                // drops only the current line, through the per-line catch.
                                code = CommonData.Converter.HexStringToULong(values[0]);

                                if (peerAddress)
                                {
                                    // Dictionary.Add throws on a repeated code, so a later
                                    // duplicate peer address is dropped.
                                    LogDefinitions.PeerAddress.Add(code, let);
                                }
                                else
                                {
                                    if (!eHz)
                                    {
                                        // Within a device table the first definition of a code
                                        // wins; later duplicates are ignored without an exception.
                                        if (!LogDefinitions.LogDefByType[aktDevTyp].ContainsKey(code))
                                        {
                                            LogDefinitions.LogDefByType[aktDevTyp].Add(code, let);
                                        }
                                    }
                                    else
                                    {
                                        // Counter events are shared: the same LogEventText
                                        // instance goes into every device table that lacks the
                                        // code, so a device-specific text read earlier is kept.
                                        if (!LogDefinitions.LogDefByType[CommonData.eDeviceType.GPRS].ContainsKey(code))
                                        {
                                            LogDefinitions.LogDefByType[CommonData.eDeviceType.GPRS].Add(code, let);
                                        }

                                        if (!LogDefinitions.LogDefByType[CommonData.eDeviceType.DC_GPRS].ContainsKey(code))
                                        {
                                            LogDefinitions.LogDefByType[CommonData.eDeviceType.DC_GPRS].Add(code, let);
                                        }

                                        if (!LogDefinitions.LogDefByType[CommonData.eDeviceType.LANDSL].ContainsKey(code))
                                        {
                                            LogDefinitions.LogDefByType[CommonData.eDeviceType.LANDSL].Add(code, let);
                                        }

                                        if (!LogDefinitions.LogDefByType[CommonData.eDeviceType.PLC].ContainsKey(code))
                                        {
                                            LogDefinitions.LogDefByType[CommonData.eDeviceType.PLC].Add(code, let);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                sText = values[1];
                                // Header names must match exactly; an unknown header leaves the
                                // previous section in effect because the switch has no default
                                // case.
                                switch (sText)
                                {
                                    case "PeerAdressen":
                                        peerAddress = true;
                                        aktDevTyp = default(CommonData.eDeviceType);
                                        eHz = false;
                                        break;
                                    case "Events MUC-GPRS":
                                        peerAddress = false;
                                        aktDevTyp = CommonData.eDeviceType.GPRS;
                                        eHz = false;
                                        break;
                                    case "Events MUC-PLC":
                                        peerAddress = false;
                                        aktDevTyp = CommonData.eDeviceType.PLC;
                                        eHz = false;
                                        break;
                                    case "Events MUC-LAN-DSL":
                                        peerAddress = false;
                                        aktDevTyp = CommonData.eDeviceType.LANDSL;
                                        eHz = false;
                                        break;
                                    case "Events MUC-DC":
                                        peerAddress = false;
                                        aktDevTyp = CommonData.eDeviceType.DC_GPRS;
                                        eHz = false;
                                        break;
                                    case "Events eHZ-Counter":
                                    case "Events WMBUS-Counter":
                                        peerAddress = false;
                                        aktDevTyp = default(CommonData.eDeviceType);
                                        eHz = true;
                                        break;
                                }
                            }
                        }
                    }
                    catch
                    { //catch exception if any
                    }
                }
                file.Close();
            }
            catch
            {
                //catch exception if any
            }
        }

    }

    /// <summary>
    /// One provider entry of Operator.INI; Operator is the name left of "=", the other fields are
    /// the semicolon-separated columns of that line.
    /// </summary>
    public class ProviderInfo
    {
        public string Operator = "";
        public string ID = "";
        public string Name = "";
        public string APN = "";
        public string User = "";
        public string Password = "";
        public string DNS1 = "";
        public string DNS2 = "";
        public string DNS3 = "";
        public string DialStr = "";

        /// <summary>
        /// A provider is shown by its Name wherever it is converted to text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public static class ProviderList
    {
        /// <summary>
        /// Keyed by "ID;APN", or "ID;Name" when the entry has no APN; cleared and rebuilt by
        /// InitProviderList.
        /// </summary>
        static public Dictionary<string, ProviderInfo> Providers = new Dictionary<string, ProviderInfo>();

        /// <summary>
        /// Relative path, resolved against the process's current directory like events.csv.
        /// </summary>
        private const string path = "Operator.INI";

        public const char Delimiter = ';';

        public delegate void OnRefreshedDelegate();

        /// <summary>
        /// Backing field for OnRefreshed; the explicit accessors combine and remove handlers on it,
        /// and InitProviderList invokes it after a complete reload.
        /// </summary>
        static OnRefreshedDelegate onRefreshed;

        public static event OnRefreshedDelegate OnRefreshed
        {
            add { onRefreshed = (OnRefreshedDelegate)Delegate.Combine(onRefreshed, value); }
            remove { onRefreshed = (OnRefreshedDelegate)Delegate.Remove(onRefreshed, value); }
        }

        /// <summary>
        /// Builds the same key as InitProviderList, e.g. ID "26201" with APN "internet" gives
        /// "26201;internet". An entry stored without APN is found only when apn equals its Name;
        /// null means no match.
        /// </summary>
        public static ProviderInfo getProviderInfo(string providerId, string apn)
        {
            ProviderInfo pi;
            string key = providerId + Delimiter + apn;

            //Id + APN;

            if (Providers.TryGetValue(key, out pi))
            {
                return pi;
            }

            return null;
        }

        /// <summary>
        /// Removes the file line of pi, lowers Operator_Count by one and reloads Providers. Returns
        /// true only when a line was removed and no exception occurred.
        /// </summary>
        public static bool deleteProviderInfo(ProviderInfo pi)
        {
            System.IO.StreamReader file = null;
            bool isDeleted = false;
            int lineNo = 0, opCountLineNo = -1;
            try
            {
                string line;
                string[] values;
                string[] valueLeft;
                ProviderInfo akt = null;

                file = System.IO.File.OpenText(path);
                bool match = false;
                line = "";
                int oString = -1;
                int oCount = -1;

                // lineNo is 1-based and, after the break, still points at the matching line, which
                // is the number passed to FileEditor.
                while ((line = file.ReadLine()) != null)
                {

                    lineNo++;
                    akt = new ProviderInfo();
                    values = line.Split(Delimiter);
                    try
                    {
                        // The Operator_Count line holds the entry count; other lines begin
                        // "Operator_k=ID". A line without "=" leaves ID empty through the
                        // swallowed exception.
                        valueLeft = values[0].Split('=');
                        if (valueLeft[0] == "Operator_Count")
                        {
                            opCountLineNo = lineNo;
                            oCount = Convert.ToInt16(valueLeft[1]);
                        }
                        else
                        {
                            akt.Operator = valueLeft[0];
                            akt.ID = valueLeft[1];
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        akt.Name = values[1];
                    }
                    catch
                    {
                    }

                    try
                    {
                        akt.APN = values[2];
                    }
                    catch
                    {
                    }


                    // An exact match needs the same non-empty ID and the same non-empty APN.
                    if (pi.ID == akt.ID && pi.ID.Length > 0 && pi.APN == akt.APN && pi.APN.Length > 0)
                    {
                        match = true;

                        break;
                    }
                    else
                    {
                        // Without an exact match, an APN-less entry is chosen when pi also has no
                        // APN and both ID and Name agree; only the first such line is remembered.
                        if ((oString < 0) && (akt.APN != null) && (akt.APN.Length == 0) && (pi.APN != null) && (pi.APN.Length == 0)) //Provider id match and no apn
                            if ((pi.ID == akt.ID) && (pi.Name == akt.Name))//name is the same; Provider found => remove it
                            {
                                oString = lineNo;
                            }
                    }

                }
                file.Close();

                if (match) //desired provider was found => remove it
                {
                    // Remaining Operator_k names are not renumbered, which is why addProviderInfo
                    // searches for the lowest free number.
                    CommonData.FileEditor.RemoveLine(path, lineNo);
                    oCount--;
                    CommonData.FileEditor.WriteLine(path, opCountLineNo, "Operator_Count=" + oCount, true);
                    // Reloading makes Providers reflect the edited file and raises OnRefreshed.
                    InitProviderList();
                    isDeleted = true;

                }
                else
                {
                    if (oString >= 0)
                    {
                        CommonData.FileEditor.RemoveLine(path, oString);
                        oCount--;
                        CommonData.FileEditor.WriteLine(path, opCountLineNo, "Operator_Count=" + oCount, true);
                        InitProviderList();
                        isDeleted = true;
                    }
                }
            }
            catch
            {
                if (file != null) file.Close();

            }
            return isDeleted;
        }

        /// <summary>
        /// Writes pi into the file: overwrites an exact ID/APN match, else overwrites the first
        /// APN-less entry with the same ID and Name, else appends a new Operator entry, then
        /// reloads. Returns false if any step throws.
        /// </summary>
        public static bool addProviderInfo(ProviderInfo pi)
        {
            System.IO.StreamReader file = null;
            bool isAdded = false;

            int lineNo = 0, opCountLineNo = -1;

            try
            {
                string line;
                string[] values;
                string[] valueLeft;
                ProviderInfo akt = null;

                file = System.IO.File.OpenText(path);
                bool match = false;
                line = "";

                int oString = -1;
                string oOperator = "";
                HashSet<string> usedOperators = new HashSet<string>();
                int oCount = -1;

                while ((line = file.ReadLine()) != null)
                {

                    lineNo++;
                    akt = new ProviderInfo();
                    values = line.Split(Delimiter);
                    try
                    {
                        valueLeft = values[0].Split('=');
                        if (valueLeft[0] == "Operator_Count")
                        {
                            opCountLineNo = lineNo;
                            oCount = Convert.ToInt16(valueLeft[1]);
                        }
                        else
                        {
                            akt.Operator = valueLeft[0];
                            // Every operator name seen is recorded so that a new entry can take a
                            // free number; the scan stops early only on an exact match, when the
                            // set is not used.
                            usedOperators.Add(akt.Operator);
                            akt.ID = valueLeft[1];
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        akt.Name = values[1];
                    }
                    catch
                    {
                    }
                    try
                    {
                        akt.APN = values[2];
                    }
                    catch
                    {
                    }

                    if (pi.ID == akt.ID && pi.ID.Length > 0 && pi.APN == akt.APN && pi.APN.Length > 0)
                    {
                        match = true;
                        break;
                    }
                    else
                    {
                        // Unlike deleteProviderInfo, pi's own APN is not checked, so giving an APN
                        // to an entry that had none replaces its line instead of adding a second
                        // one.
                        if ((oString < 0) && (akt.APN != null) && (akt.APN.Length == 0) && (pi.ID == akt.ID) && (pi.Name == akt.Name)) //Provider id match and no apn
                        //name is the same; Provider found => replace it, no apn matching APN
                        {
                            oString = lineNo;
                            oOperator = akt.Operator;
                        }
                    }

                }
                file.Close();

                // Column order matches what InitProviderList reads:
                // ID;Name;APN;User;Password;DNS1;DNS2;DialStr; DNS3 is not part of the line.
                string s = pi.ID + ";" + pi.Name + ";" + pi.APN + ";" + pi.User + ";" + pi.Password + ";" + pi.DNS1 + ";" + pi.DNS2 + ";" + pi.DialStr;
                if (match) //desired provider was found => replace it
                {
                    // The existing operator name is kept, so the entry keeps its Operator_k
                    // number.
                    CommonData.FileEditor.WriteLine(path, lineNo, akt.Operator + "=" + s, true);
                }
                else
                {
                    if (oString >= 0)
                    {
                        CommonData.FileEditor.WriteLine(path, oString, oOperator + "=" + s, true);
                    }
                    else
                    {
                        // A new entry is appended after the last line read and named with the
                        // lowest operator number not yet in use. Example: with Operator_Count=5
                        // and Operator_1..5 present, the count becomes 6 and "Operator_6=..." is
                        // written.
                        oCount++;
                        int newNo = 1;
                        while (usedOperators.Contains("Operator_" + newNo)) newNo++;
                        CommonData.FileEditor.WriteLine(path, opCountLineNo, "Operator_Count=" + oCount, true);
                        CommonData.FileEditor.WriteLine(path, (lineNo + 1), "Operator_" + newNo + "=" + s, true);
                    }
                }
                InitProviderList();
                isAdded = true;

            }
            catch
            {
                if (file != null) file.Close();
            }
            return isAdded;
        }

        /// <summary>
        /// Rebuilds Providers from the file and raises OnRefreshed once the whole file has been
        /// read; if opening fails, Providers stays empty and no handler is called.
        /// </summary>
        public static void InitProviderList()
        {
            System.IO.StreamReader file = null;

            try
            {
                Providers.Clear();

                string line;
                string[] values;
                string key;
                ProviderInfo akt;

                file = System.IO.File.OpenText(path);

                line = "";
                // The first two lines are skipped, so entries are expected from the third line on
                // and the Operator_Count line is not parsed here.
                line = file.ReadLine(); //skip first line
                line = file.ReadLine();
                while ((line = file.ReadLine()) != null)
                {

                    try
                    {
                        akt = new ProviderInfo();
                        values = line.Split(Delimiter);
                        string[] valueLeft;
                        try
                        {
                            valueLeft = values[0].Split('=');
                            akt.Operator = valueLeft[0];
                            akt.ID = valueLeft[1];
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Missing trailing columns keep the field's default empty string.
                            if (values.Length >= 2)
                            {
                                akt.Name = values[1];
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (values.Length >= 3)
                            {
                                akt.APN = values[2];
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (values.Length >= 4)
                            {
                                akt.User = values[3];
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (values.Length >= 5)
                            {
                                akt.Password = values[4];
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (values.Length >= 6)
                            {
                                akt.DNS1 = values[5];
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (values.Length >= 7)
                            {
                                akt.DNS2 = values[6];
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (values.Length >= 8)
                            {
                                akt.DialStr = values[7];
                            }
                        }
                        catch
                        {
                        }
                        // Entries without APN are keyed by Name instead, so several APN-less
                        // entries with one ID can coexist.
                        if (akt.APN != null && akt.APN.Length > 0)
                        {
                            key = akt.ID + Delimiter + akt.APN;
                        }
                        else
                        {
                            key = akt.ID + Delimiter + akt.Name;
                        }


                        // A repeated key makes Add throw; the per-line catch drops the later
                        // entry, so the first one in the file wins.
                        Providers.Add(key, akt);
                    }
                    catch { }
                }

                file.Close();

                if (onRefreshed != null)
                {
                    onRefreshed();
                }


            }
            catch
            {
                if (file != null) file.Close();

            }




        }
    }


    // Klasse fuer die zentrale Initialisierung
    public class GlobalInit
    {
        /// <summary>
        /// Construction loads the path list, then Providers from Operator.INI, then the event
        /// definitions from events.csv.
        /// </summary>
        public GlobalInit()
        {
            PathList.InitPathList();
            ProviderList.InitProviderList();
            PathList.InitEventlist();        
        }

    }
}
