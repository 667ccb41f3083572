/*
 * Abstract base whose subclasses supply checkCSVSyntax, holding the parsed header, file paths,
 * syntax flags and a dictionary of column-control items. determineFileType needs no instance and
 * classifies a file from its first ten lines as an access file or one of the meter templates.
 * getHeaderIndex returns a line's CSV parts once they contain the required header names. That
 * string[] has the shape setColumnIndex takes to give dictionary items their column positions.
 * Static helpers strip comments and separator characters, and checkValidParameter rejects null,
 * empty or the literal "xxxxxxx".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MUCcontrol.Template.FileHandler
{
    public abstract class CommonFileProperties
    {
        //constants
        public const string FILETYPE_ID = "FILEID";
        public const string FILETYPE_ACCESS = "meteraccess-file";
        public const string FILETYPE_TEMPLATE_ID = "Template";
        public const string FILETYPE_ELECTRIC = "ELECTRIC_METER";
        public const string FILETYPE_GAS = "GAS_METER";
        public const string FILETYPE_WATER = "WATER_METER";
        public const string FILETYPE_HOTWATER = "HOTWATER_METER";
        public const string FILETYPE_HEAT = "HEAT_METER";
        public const string FILETYPE_DEFAULT = "DEFAULT_METER";
        public const string DEFAULT_HEADER_VALUE = "*";
        public const string DEFAULT_HEADER_VALUE_DC = "DC";
        public const string DEFAULT_HEADER_VALUE_GPRS = "GPRS";
        public const string DEFAULT_HEADER_VALUE_PLC = "PLC";
        public const string DEFAULT_HEADER_VALUE_SYM2 = "SYM2";

        public enum FileType { Access,Electric,Gas,Water,HotWater,HeatMeter,Default,Unknown };

        public string[] header;
        public string filePath;
        public string fileName;
        public string path;
        public bool validSyntax;
        public bool syntaxChecked;
        public System.Collections.ArrayList failerList;
        /// <summary>
        /// Created empty by the constructor; setColumnIndex searches its values by CSVHeaderName
        /// and writes their pos.
        /// </summary>
        public Dictionary<string, ColumHeaderControllItem> columHeaderControllItems;

        public CommonFileProperties()
        {
            columHeaderControllItems = new Dictionary<string, ColumHeaderControllItem>();
        }

        /// <summary>
        /// Every non-abstract subclass must implement this; outcomes go through the CommonResult
        /// passed by ref.
        /// </summary>
        public abstract bool checkCSVSyntax(ref CommonData.CommonResult cResult);

        /// <summary>
        /// Cuts a line at its first "//": "A;B // note" gives "A;B ", a line starting with "//"
        /// gives "", and a line without "//" is returned as is.
        /// </summary>
        public static string subStringIgnoreComment(string str)
        { 
            int index = str.IndexOf("//");
            if (index > 0)
                return str.Substring(0, index);
            else if (index == 0)
                return "";
            else 
                return str;
        }

        /// <summary>
        /// Reads at most ten lines with the system default encoding, stopping at end of file or at
        /// the first line that settles the type. Any exception, a missing file included, is
        /// swallowed, and the type found so far is returned, so a failed open gives Unknown.
        /// </summary>
        public static FileType determineFileType(string filePath, out bool ignoreFileHeader)
        { 
            System.IO.StreamReader file = null;
            string tmpLine;
            string[] tmpArray;
            Int32 linecount = 0;
            FileType result = FileType.Unknown;
            ignoreFileHeader = false;
            try
            { 
                file = new StreamReader(filePath, System.Text.Encoding.Default);
                int count = 10;//max 10 lines

                // count-- > 0 tests the values 10 down to 1 before each decrement, allowing
                // exactly ten reads.
                while ((result == FileType.Unknown) && (count-- > 0) && (file.Peek() >= 0))
                {
                    tmpLine = file.ReadLine();
                    tmpArray = Parser.CSV.getCSVPartsTrimed(tmpLine);
                    if (tmpArray != null)
                    {
                        // A line qualifies if it has at least two parts and the first contains
                        // FILEID, or if its first part contains Template whatever the part count.
                        if (((tmpArray.Length >= 2) && tmpArray[0].Contains(FILETYPE_ID)) || tmpArray[0].Contains(FILETYPE_TEMPLATE_ID))
                        {
                            bool checkTemplate = true;
                            if (tmpArray.Length >= 2)
                            {
                                switch (tmpArray[1])
                                { 
                                    // An access marker in the second part settles the type
                                    // directly and skips the template-tag checks.
                                    case FILETYPE_ACCESS: 
                                        result = FileType.Access;
                                        checkTemplate = false;
                                        break;
                                }
                            }
                            if (checkTemplate)
                            {
                                // Removing spaces makes tag spacing irrelevant: a first part of
                                // <Template Type = "GAS_METER"> becomes <TemplateType="GAS_METER">
                                // and yields Gas.
                                string replaceLine = tmpArray[0].Replace(" ", "");
                                if(replaceLine.Contains("<TemplateType=\"" + FILETYPE_ELECTRIC + "\">"))
                                    result = FileType.Electric;
                                else if (replaceLine.Contains("<TemplateType=\"" + FILETYPE_GAS + "\">"))
                                    result = FileType.Gas;
                                else if (replaceLine.Contains("<TemplateType=\"" + FILETYPE_WATER + "\">"))
                                    result = FileType.Water;
                                else if (replaceLine.Contains("<TemplateType=\"" + FILETYPE_HOTWATER + "\">"))
                                    result = FileType.HotWater;
                                else if (replaceLine.Contains("<TemplateType=\"" + FILETYPE_HEAT + "\">"))
                                    result = FileType.HeatMeter;
                                else if (replaceLine.Contains("<TemplateType=\"" + FILETYPE_DEFAULT + "\">"))
                                    result = FileType.Default;
                            }
                        }
                    }
                    linecount++;
                }
                file.Close(); file = null;
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// Returns the line's parts when the number of matches equals the number of header parts,
        /// else null. Matches are counted per occurrence, not per distinct name. Example: header
        /// parts [A, B] against line parts [A, B, C] give two matches for two header parts, so the
        /// line parts are returned.
        /// </summary>
        public string[] getHeaderIndex(string line, string headerID)
        {
            int result = 0;
            string[] lineParts = Parser.CSV.getCSVPartsTrimed(line);
            string[] headerParts = Parser.CSV.getCSVPartsTrimed(headerID);
            for (int count1 = 0; count1 < headerParts.Length; count1++)
            {
                for (int count2 = 0; count2 < lineParts.Length; count2++)
                {
                    if (lineParts[count2].Equals(headerParts[count1]))
                    {
                        result++;
                    }
                }
            }
            if (result == headerParts.Length)
                return lineParts;
            else
                return null;
        }

        /// <summary>
        /// Rebuilds the list in header column order. For each column it takes the first dictionary
        /// item whose CSVHeaderName equals the column text, sets that item's pos to the column
        /// index and appends it. Columns without an item are skipped. A null header leaves the list
        /// as it was, not even cleared.
        /// </summary>
        public void setColumnIndex(string[] header, System.Collections.Generic.List<ColumHeaderControllItem> ColumHeaderControllItemList)
        {
            if (header != null)
            {
                if (ColumHeaderControllItemList != null)
                {
                    ColumHeaderControllItemList.Clear();
                }
                for (int count1 = 0; count1 < header.Length; count1++)
                {
                    foreach (ColumHeaderControllItem colItem in columHeaderControllItems.Values)
                    {
                        if (header[count1].Equals(colItem.CSVHeaderName))
                        {
                            // Setting a member through the foreach variable compiles only for a
                            // reference type, so this updates the dictionary's own item, which the
                            // list then shares.
                            colItem.pos = count1;
                            ColumHeaderControllItemList.Add(colItem);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Strips hyphens, underscores, dots and spaces: "1-AB_2.3 4" gives "1AB234", and null is
        /// returned as null.
        /// </summary>
        public static string removeAdditionalChars(string str)
        {
            if (str != null)
            {
                if (str.Contains("-"))
                    str = str.Replace("-", "");
                if (str.Contains("_"))
                    str = str.Replace("_", "");
                if (str.Contains("."))
                    str = str.Replace(".", "");
                if (str.Contains(" "))
                    str = str.Replace(" ", "");
            }
            return str;
        }

        /// <summary>
        /// Puts a "3" before every character: "12A" gives "31323A", null gives null and "" gives
        /// "".
        /// </summary>
        public static string get1107MeterServerId(string str) 
        { 
            string retVal = null;
            if (str != null)
            {
                retVal = "";
                foreach (char character in str)
                {
                    retVal += "3" + character;
                }
            }
            return retVal;       
        }

        /// <summary>
        /// False for null, for empty, or for the literal "xxxxxxx" in any casing, so "XXXXXXX" is
        /// rejected; anything else, a single space included, is valid.
        /// </summary>
        public bool checkValidParameter(string str) 
        {
            bool isValid = true;
            string defaultStr = "xxxxxxx";
            if (str != null)
            {
                if (str.Length == 0)
                {
                    isValid = false;
                }
                else if (String.Compare(str, defaultStr, true) == 0)
                {
                    isValid = false;
                }
            }
            else 
            {
                isValid = false;
            }
            return isValid;
        }

    }
}
