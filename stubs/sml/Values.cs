// Stand-in for the value classes of the outside SML library (cios.Data, cios.Uuid, cios.Obis,
// cios.Time).
using System;
using System.Globalization;
using System.Text;

namespace cios
{
    /// <summary>Bytes given as hex text; dots, blanks and dashes between the bytes are allowed.</summary>
    public class Data
    {
        private readonly byte[] data;

        public Data(string hex)
        {
            string h = (hex ?? "").Replace(".", "").Replace(" ", "").Replace("-", "");
            if (h.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) h = h.Substring(2);
            if (h.Length % 2 == 1) h = "0" + h;
            data = new byte[h.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = byte.Parse(h.Substring(2 * i, 2), NumberStyles.HexNumber);
        }

        public byte[] GetData() { return (byte[])data.Clone(); }
    }

    /// <summary>A 16-byte unique id.</summary>
    public class Uuid
    {
        private byte[] buffer = new byte[16];

        public void Create() { buffer = Guid.NewGuid().ToByteArray(); }

        public void Create(byte[] source)
        {
            buffer = new byte[16];
            Buffer.BlockCopy(source, 0, buffer, 0, Math.Min(16, source.Length));
        }

        public byte[] GetBuffer() { return (byte[])buffer.Clone(); }

        public override string ToString() { return new Guid(buffer).ToString(); }
        public override bool Equals(object obj) { Uuid o = obj as Uuid; return o != null && ToString() == o.ToString(); }
        public override int GetHashCode() { return ToString().GetHashCode(); }
        public static bool operator ==(Uuid a, Uuid b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b)); }
        public static bool operator !=(Uuid a, Uuid b) { return !(a == b); }
    }

    /// <summary>An OBIS code (six value groups A-F) kept as one number, A in the highest byte.</summary>
    public class Obis
    {
        private ulong number;

        public Obis() { }

        /// <summary>"0x8181C7861801" is read as hex, other text as a decimal number.</summary>
        public Obis(string text)
        {
            text = text.Trim();
            number = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? Convert.ToUInt64(text.Substring(2), 16)
                : Convert.ToUInt64(text, CultureInfo.InvariantCulture);
        }

        internal void Set(ulong value) { number = value; }
        public ulong GetNumber() { return number; }

        /// <summary>The usual form A-B:C.D.E*F.</summary>
        public override string ToString()
        {
            byte[] g = new byte[6];
            for (int i = 0; i < 6; i++) g[i] = (byte)(number >> (8 * (5 - i)));
            return string.Format("{0}-{1}:{2}.{3}.{4}*{5}", g[0], g[1], g[2], g[3], g[4], g[5]);
        }

        public override bool Equals(object obj) { Obis o = obj as Obis; return o != null && o.number == number; }
        public override int GetHashCode() { return number.GetHashCode(); }
    }

    /// <summary>A point in time as seconds since 1970-01-01 UTC.</summary>
    public class Time
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        internal ulong Seconds;

        public Time() { }
        internal Time(ulong seconds) { Seconds = seconds; }

        public void Now() { Seconds = (ulong)(DateTime.UtcNow - Epoch).TotalSeconds; }

        public string ToTimeString() { return Epoch.AddSeconds(Seconds).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
        public override string ToString() { return ToTimeString(); }
    }
}
