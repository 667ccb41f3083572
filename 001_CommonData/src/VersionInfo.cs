/*
 * Decides which edition the tool runs as and derives from it the version string, product name and
 * owner shown to the user. ToolType is recomputed on every get: a set forcing flag wins, and
 * otherwise the edition comes from a registry value, so each read of Version, Name or Company
 * reads the registry again. All setters are empty, so assignments are ignored; change the flags or
 * the registry value instead.
 */
using System;

namespace CommonData
{
	/// <summary>
	/// VersionInfo の概要の説明です。
	/// </summary>
	public class VersionInfo
	{
		public static bool DEBUG_MODE=false;
        public static bool DEBUG_MODE_SAVETOFILE = false;

		/// <summary>
		/// Only the first set flag in ToolType's test order counts. Setting the NORMAL flag matters
		/// only because it skips the registry lookup.
		/// </summary>
		public static bool FORCING_TOOLTYPE_JALBETIX=false;
        public static bool FORCING_TOOLTYPE_NORSANO = false;
        public static bool FORCING_TOOLTYPE_BELVERIX = false;
        public static bool FORCING_TOOLTYPE_NORMAL = false;
        public static bool FORCING_TOOLTYPE_EXTENDED = false;

        /// <summary>
        /// Toolタイプ
        /// </summary>
        public static eToolType ToolType
        {
            get
            {
                eToolType type = eToolType.NORMAL;

                if (VersionInfo.FORCING_TOOLTYPE_NORSANO)
                {
                    type = eToolType.NORSANO;
                }
                else if (VersionInfo.FORCING_TOOLTYPE_BELVERIX)
                {
                    type = eToolType.BELVERIX;
                }
                else if (VersionInfo.FORCING_TOOLTYPE_JALBETIX)
                {
                    type = eToolType.JALBETIX;
                }
                else if (VersionInfo.FORCING_TOOLTYPE_NORMAL)
                {
                    type = eToolType.NORMAL;
                }
                else if (VersionInfo.FORCING_TOOLTYPE_EXTENDED)
                {
                    type = eToolType.EXTENDED;
                }
                else
                {
                    //get registory value
                    string nvalue = CommonResources.getLMRegistryKey("SOFTWARE\\Dr. Privolix Telekommunikation\\MUCset\\Version", "Behaviour");
                    // If the value is missing, the edition stays NORMAL.
                    if (nvalue != null)
                    {
                        //sample of normal string value
                        switch(nvalue.ToUpper() )
                        {
                            case "NORSANO":
                            type = eToolType.NORSANO;
                                break;
                            case "BELVERIX":
                            type = eToolType.BELVERIX;
                                break;
                            case "EXTENDED":
                            type = eToolType.EXTENDED;
                                break;

                            // Any other text matching an eToolType name, ignoring case, is parsed
                            // to that member, so "normal" gives NORMAL. Failing that, a value that
                            // passes both hex checks is converted to text and compared with one
                            // edition name. Anything else, such as "xyz", stays NORMAL.
                            default:
                                {
                                    // every other edition by its name, as the cases above
                                    if (Array.Exists(Enum.GetNames(typeof(eToolType)), n => n.ToUpper() == nvalue.ToUpper()))
                                        type = (eToolType)Enum.Parse(typeof(eToolType), nvalue, true);
                                    // sample of binary value 0x524557 (is JALBETIX ascii hex.)
                                    //or string value
                                    else if (CommonResources.isAHexNumber(nvalue) &&
                                        Converter.IsASCIIQualified(nvalue))
                                    {
                                        // If the conversion returns null or an unmatched name,
                                        // NORMAL is kept.
                                        string ascii = Converter.HexStr2OctetStr(nvalue);
                                        if (ascii != null)
                                            switch (ascii.ToUpper())
                                            {
                                                case "JALBETIX":
                                                    type = eToolType.JALBETIX;
                                                    break;
                                                default:
                                                    break;
                                            }
                                    }
                                }
                                break;
                        }
                    }
                }
                return type;
            }
            set
            {
                
            }
        }
        /// <summary>
        /// バージョン文字列
        /// </summary>
        public static string Version
        {
            get 
            {
                string ver = "V2.530";

                //JALBETIX...
                switch (ToolType)
                {
                    case eToolType.JALBETIX:
                        ver += " (JALBETIX V1.005)";
                        break;
                    case eToolType.NORSANO:
                        ver += " (NorsaNo V1.008)";
                        break;
                    case eToolType.EXTENDED:
                        ver += " (EXTENDED V1.000)";
                        break;
                    case eToolType.NORMAL:
                        break;
                    case eToolType.BELVERIX:
                        break;
                }

                // The debug markers are appended in a fixed order after any edition suffix; with
                // both flags set the string ends in "Debug" "-F" in quotes.
                if (VersionInfo.DEBUG_MODE)
                {
                    ver += " \"Debug\"";
                }
                if (VersionInfo.DEBUG_MODE_SAVETOFILE)
                {
                    ver += " \"-F\"";
                }

                return ver;
            }
            set
            {
                                
            }
        }
        /// <summary>
        /// ソフトウェア名
        /// </summary>
        public static string Name
        {
            get 
            {
                string nm = "";

                // All editions but one share the same name; any eToolType value not listed here
                // returns an empty string.
                switch (ToolType)
                {
                    case eToolType.NORMAL:
                    case eToolType.NORSANO:
                    case eToolType.JALBETIX:
                    case eToolType.EXTENDED:
                        nm = "SMARTY MUCcontrol";
                        break;
                    case eToolType.BELVERIX:
                        nm = "SMARTY MUCcontrol (BJE)";
                        break;
                }
                return nm; 
            }
            set
            {
                
            }
        }
        /// <summary>
        /// 会社名（所有者）
        /// </summary>
        public static string Company
        {
            get 
            {
                string comp = "";

                // Both branches give the same owner string; any eToolType value not listed returns
                // an empty string.
                switch (ToolType)
                {
                    case eToolType.NORMAL:
                    case eToolType.NORSANO:
                    case eToolType.JALBETIX:
                    case eToolType.EXTENDED:
                        comp = "Dr. Privolix Telekommunikation GmbH";
                        break;
                    case eToolType.BELVERIX:
                        comp = "Dr. Privolix Telekommunikation GmbH";
                        break;
                }

                return comp; 
            }
            set
            {

            }

        }

        
	}
}
