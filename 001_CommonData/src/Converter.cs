using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace CommonData
{
    /// <summary>
    /// Conversions between the hex, octet, byte and time forms in which the device's values travel.
    /// Hex strings may carry a leading "0x".
    /// </summary>
    public static class Converter
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private static string StripHex(string hex)
        {
            hex = (hex ?? "").Trim();
            return hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? hex.Substring(2) : hex;
        }

        public static byte[] HexStringToByteArray(string hex)
        {
            hex = StripHex(hex).Replace(".", "").Replace(" ", "");
            if (hex.Length % 2 == 1)
                hex = "0" + hex;
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            return bytes;
        }

        public static string UnsignedByteArrayToHexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes ?? new byte[0])
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        public static ulong UnsignedByteArrayToToULong(byte[] bytes)
        {
            ulong value = 0;
            foreach (byte b in bytes)
                value = (value << 8) | b;
            return value;
        }

        /// <summary>Each byte becomes the character of the same code.</summary>
        public static string ByteArrayToString(byte[] bytes)
        {
            return new string(bytes.Select(b => (char)b).ToArray());
        }

        /// <summary>Text starting with "0x" is read as hex ("0x1A2B" gives 1A 2B), other text as its characters; null gives no bytes.</summary>
        public static byte[] StringToByteArray(string text)
        {
            if (text == null)
                return new byte[0];
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return HexStringToByteArray(text);
            return StringToByteArray(text, Encoding.Default);
        }

        public static byte[] StringToByteArray(string text, Encoding encoding)
        {
            return encoding.GetBytes(text);
        }

        /// <summary>The byte arrays of the list (an ArrayList or a List of byte[]) one after the other.</summary>
        /// <summary>The arrays (and single bytes) of the list, one after the other.</summary>
        public static byte[] ConcateByteArrays(System.Collections.IEnumerable arrays)
        {
            return arrays.Cast<object>().SelectMany(a => a is byte ? new[] { (byte)a } : (byte[])a).ToArray();
        }

        /// <summary>Position of pattern in data at or after start, or -1.</summary>
        public static int IndexOf(byte[] data, byte[] pattern, int start)
        {
            for (int i = Math.Max(start, 0); i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        public static int HexStringToSInt(string hex)
        {
            return Convert.ToInt32(StripHex(hex), 16);
        }

        public static uint HexStringToUInt(string hex)
        {
            return Convert.ToUInt32(StripHex(hex), 16);
        }

        public static long HexStringToSLong(string hex)
        {
            return Convert.ToInt64(StripHex(hex), 16);
        }

        public static ulong HexStringToULong(string hex)
        {
            return Convert.ToUInt64(StripHex(hex), 16);
        }

        /// <summary>Hex digits of the value without leading zeros, 0x010000090B00 gives "10000090B00".</summary>
        public static string ULongToHexString(ulong value)
        {
            return value.ToString("X");
        }

        public static string SLongToHexString(long value)
        {
            return ULongToHexString((ulong)value);
        }

        /// <summary>"0500604C" becomes "05.00.60.4C".</summary>
        public static string HexStringToHexStringDotNotation(string hex)
        {
            return string.Join(".", HexStringToByteArray(hex).Select(b => b.ToString("X2")));
        }

        /// <summary>An address in hex ("0xC0A80001", dots allowed) as the decimal text of its number.</summary>
        public static string HexStrDotNotationToUlongStrIPAdress(string hex)
        {
            return UnsignedByteArrayToToULong(HexStringToByteArray(hex)).ToString();
        }

        /// <summary>
        /// An address ("127.0.0.1", or one number as IPAddress.Parse reads it) as one number with the
        /// first part in the lowest byte (16777343), the way SML.checkXsml reads it back.
        /// </summary>
        public static uint IpStringToUint(string ip)
        {
            return BitConverter.ToUInt32(System.Net.IPAddress.Parse(ip.Trim()).GetAddressBytes(), 0);
        }

        /// <summary>The hex digits of this machine's first network address, or of the named one.</summary>
        public static string MACAddress(string interfaceName)
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                if (mac.Length > 0 && (interfaceName == null || nic.Name == interfaceName))
                    return UnsignedByteArrayToHexString(mac);
            }
            return "000000000000";
        }

        /// <summary>Hex text read as octets, each the code of one character; null when it is no hex.</summary>
        public static string HexStr2OctetStr(string hex)
        {
            try
            {
                return ByteArrayToString(HexStringToByteArray(hex));
            }
            catch (FormatException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static string OctetStr2HexStr(string text)
        {
            return UnsignedByteArrayToHexString(text.Select(c => (byte)c).ToArray());
        }

        /// <summary>True when every character is printable ASCII.</summary>
        public static bool IsASCIIQualified(string text)
        {
            return text != null && text.All(c => c >= 0x20 && c < 0x7F);
        }

        public static string StringReverse(string text)
        {
            char[] chars = text.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }

        /// <summary>Seconds since 1970-01-01 UTC.</summary>
        public static uint DateTimeUintUTC(DateTime time)
        {
            return (uint)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        /// <summary>A time in the text form "dd.MM.yyyy HH:mm:ss" (or any the culture reads); 0 when it is none.</summary>
        public static uint DateTimeUintUTC(string time)
        {
            DateTime parsed;
            if (DateTime.TryParseExact(time, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)
                || DateTime.TryParse(time, out parsed))
                return DateTimeUintUTC(parsed);
            return 0;
        }

        public static DateTime UintUTCToDateTime(uint seconds)
        {
            return Epoch.AddSeconds(seconds).ToLocalTime();
        }

        public static string UintUTCToTimeString(uint seconds)
        {
            return UintUTCToDateTime(seconds).ToString("dd.MM.yyyy HH:mm:ss");
        }
    }
}
