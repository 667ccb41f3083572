using System.Collections.Generic;

namespace CommonData
{
    /// <summary>
    /// The outcome of checking or reading an import file: success, the number of errors found, the
    /// notices about them, and where reading stands (line number and characters read) so that the
    /// next call goes on from there.
    /// </summary>
    public class CommonResult
    {
        public bool success;
        public int errorCount;
        public long currentLinenumber;
        public long currentTextLength;
        public List<string> notices = new List<string>();

        /// <summary>
        /// Notes that column columnName of line linenumber is empty where a value is needed.
        /// </summary>
        public void noticeEmptyColumn(long linenumber, string columnName)
        {
            notices.Add("Line " + linenumber + ": column \"" + columnName + "\" is empty");
        }

        /// <summary>
        /// Starts the notices of the syntax check of file fileName.
        /// </summary>
        public void noticeSyntaxCheckTitle(string fileName)
        {
            notices.Add("Syntax check of \"" + fileName + "\"");
        }

        /// <summary>
        /// Ends the notices of a syntax check with its outcome.
        /// </summary>
        public void noticeSyntaxCheckResult(bool ok)
        {
            notices.Add(ok ? "Syntax check passed" : "Syntax check failed: " + errorCount + " error(s)");
        }
    }
}
