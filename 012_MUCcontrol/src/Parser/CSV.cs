using System.Collections.Generic;
using System.Text;

namespace Parser
{
    /// <summary>
    /// Splits one line of the program's CSV files (fields separated by ';'; a field that starts
    /// with a double quote may hold ';', and "" stands for one quote in it; a quote inside a
    /// field is kept, as in '<Template Type="GAS_METER">').
    /// </summary>
    public static class CSV
    {
        public const char Separator = ';';

        /// <summary>
        /// The fields of line, null for a null line.
        /// </summary>
        public static string[] getCSVParts(string line)
        {
            if (line == null) return null;
            List<string> parts = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                        else quoted = false;
                    }
                    else field.Append(c);
                }
                else if (c == '"' && field.Length == 0) quoted = true;
                else if (c == Separator) { parts.Add(field.ToString()); field.Length = 0; }
                else field.Append(c);
            }
            parts.Add(field.ToString());
            return parts.ToArray();
        }

        /// <summary>
        /// Like getCSVParts, with the white space around each field removed.
        /// </summary>
        public static string[] getCSVPartsTrimed(string line)
        {
            string[] parts = getCSVParts(line);
            if (parts != null)
                for (int i = 0; i < parts.Length; i++) parts[i] = parts[i].Trim();
            return parts;
        }
    }
}
