using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CommonData
{
    /// <summary>
    /// Line-wise edits of a text file. Lines are numbered from 1, as the callers count them while
    /// reading the file.
    /// </summary>
    public static class FileEditor
    {
        static List<string> Read(string path)
        {
            return File.Exists(path) ? File.ReadAllLines(path, Encoding.Default).ToList() : new List<string>();
        }

        static void Write(string path, List<string> lines)
        {
            File.WriteAllLines(path, lines, Encoding.Default);
        }

        /// <summary>
        /// The text of line lineNo, or null when the file has no such line.
        /// </summary>
        public static string ReadLine(string path, int lineNo)
        {
            List<string> lines = Read(path);
            return lineNo >= 1 && lineNo <= lines.Count ? lines[lineNo - 1] : null;
        }

        /// <summary>
        /// Writes text at line lineNo: replaces that line when overwrite is set, else inserts it
        /// before it. A line number past the end appends the text.
        /// </summary>
        public static void WriteLine(string path, int lineNo, string text, bool overwrite)
        {
            List<string> lines = Read(path);
            if (lineNo < 1) lineNo = 1;
            if (lineNo > lines.Count)
                lines.Add(text);
            else if (overwrite)
                lines[lineNo - 1] = text;
            else
                lines.Insert(lineNo - 1, text);
            Write(path, lines);
        }

        public static void AppendLine(string path, string text)
        {
            List<string> lines = Read(path);
            lines.Add(text);
            Write(path, lines);
        }

        public static void RemoveLine(string path, int lineNo)
        {
            List<string> lines = Read(path);
            if (lineNo >= 1 && lineNo <= lines.Count)
            {
                lines.RemoveAt(lineNo - 1);
                Write(path, lines);
            }
        }
    }
}
