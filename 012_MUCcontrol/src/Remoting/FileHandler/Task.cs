/*
 * Reads a task file in two ways. checkCSVSyntax treats it as CSV: it finds a header row by the JOB
 * id and reports every row whose required columns are empty. createDataMember reads a
 * brace-delimited block format and builds one Job with its communication parameters, actions and
 * start times. createDataMember stops after the first JOB block it finishes and saves the line
 * number and reader position in the shared CommonResult, so calling it again with the same result
 * object continues after that block. Both methods create the CommonResult when given null, assign
 * its success flag only the value false, and return that flag.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using CommonData;
using Parser;


namespace MUCcontrol.Remoting.FileHandler
{
    /// <summary>
    /// Inherits filePath and the column bookkeeping (getHeaderIndex, setColumnIndex,
    /// columHeaderControllItems) that checkCSVSyntax relies on.
    /// </summary>
    public class Task : CommonFileProperties
    {
        /// <summary>
        /// Hides the base constant with the task type; because constants are bound at compile time
        /// by declared type, code that reads it through a CommonFileProperties reference still gets
        /// the base value.
        /// </summary>
        public new const CommonFileProperties.FileType fileType = CommonFileProperties.FileType.task;
        /// <summary>
        /// Marks both the CSV header row searched for in checkCSVSyntax and the block tag in
        /// createDataMember, where it is compared with the upper-cased property name.
        /// </summary>
        new public const string HEADER_ID = "JOB";

        /// <summary>
        /// Key names compared with the upper-cased property of each line in createDataMember's
        /// job-level switch; ID is also read inside an action body, where it becomes the key under
        /// which the action is stored in job.actions.
        /// </summary>
        public const string ID = "ID";
        
        /// <summary>
        /// Repeated SERVERID lines are not overwritten but joined with ';'.
        /// </summary>
        public const string ID_SERVERID = "SERVERID";
        public const string ID_USERNAME = "USERNAME";
        public const string ID_PASSWORD = "PASSWORD";
        public const string ID_COMMENT = "COMMENT";
        /// <summary>
        /// TIMEOUT is read at job level, inside a communication block and inside an action; the
        /// job-level value takes precedence over the communication one.
        /// </summary>
        public const string ID_TIMEOUT = "TIMEOUT";
        public const string ID_STARTTIME = "STARTTIME";
        public const string ID_ACTION = "ACTION";


        /// <summary>
        /// Three variables of this type track the job block, the communication block and the
        /// current action separately. Each one moves from None to its _Tag state on the keyword
        /// line, then to _Body on the next line that contains '{', and to _End once its count of
        /// lines with '{' equals its count of lines with '}'.
        /// </summary>
        private enum ParsingState
        {
            None,
            Job_Tag,
            Job_Body,
            Job_End,
            Com_Tag,
            Com_Body,
            Com_End,
            Action_Tag,
            Action_Body,
            Action_End
        }

        /// <summary>
        /// Sets nothing; both parsing methods open this.filePath, so it must be set on the instance
        /// before either is called.
        /// </summary>
        public Task()
        {

        }



        // check all existing columns are filled, when task-header exists
        public override bool checkCSVSyntax(ref CommonResult cResult)
        {
            StreamReader sReader = null;
            string[] parts;
            string line;
            string[] headerIndex = null;
            int linenumber = 0;


            try
            {
                // Because cResult is passed by ref, the caller receives this new instance when it
                // passed null.
                if (cResult == null)
                {
                    cResult = new CommonResult();
                }

                sReader = new StreamReader(this.filePath, Encoding.Default);

                while (sReader.Peek() >= 0)
                {
                    // drop first line
                    if (linenumber == 0)
                    {
                        sReader.ReadLine();
                        linenumber++;
                    }

                    // get next Line
                    line = subStringIgnoreComment(sReader.ReadLine());
                    // linenumber is now the 1-based file line of 'line', e.g. 2 on the first pass;
                    // this is the value passed on to noticeEmptyColumn.
                    linenumber++;

                    // get Header and set ColumnIndex for its properties
                    if (headerIndex == null)
                    {
                        // Every line before the header row is ignored. The first line for which
                        // getHeaderIndex returns non-null fixes the column positions for all later
                        // rows, and the header is not searched for again.
                        if ((headerIndex = base.getHeaderIndex(line, Task.HEADER_ID)) != null)
                        {
                            base.setColumnIndex(headerIndex);
                        }
                    }
                    else
                    {
                        // Null or empty lines left after comment stripping are skipped once the
                        // header is known.
                        if (line != null && line.Length > 0)
                        {
                            // The indexes into this array line up with the column positions that
                            // setColumnIndex stored for the header; each chci.pos points into it.
                            parts = CSV.getCSVPartsTrimed(line);
                            try
                            {
                                // check syntax
                                if (parts.Length > 0)
                                {
                                    // Every column item is checked rather than stopping at the
                                    // first failure, so a row with three empty required columns
                                    // produces three notices.
                                    foreach (ColumHeaderControllItem chci in base.columHeaderControllItems.Values)
                                    {
                                        if (!this.checkCSVSyntax_helper(cResult, chci, parts, linenumber))
                                        {
                                            // The flag is only ever cleared. One bad row therefore
                                            // fails the whole file, while scanning goes on to
                                            // report later rows.
                                            cResult.success = false;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // if wrong syntax break;
                                cResult.success = false;
                            }
                        }
                    }
                }
            }
            catch
            {
                // A failure to open or read the file also marks the result failed; the reader is
                // still closed below.
                cResult.success = false;
            }

            // close fileStream and StreamReader
            try
            {
                // Closing is kept outside the main try so it runs on both paths; errors while
                // closing are ignored.
                if (sReader != null)
                {
                    sReader.Close();
                }
            }
            catch
            {
            }
            // success is not set to true here, so the return value is whatever the caller's result
            // held unless a check or a read cleared it.
            return cResult.success;
        }


        /// <summary>
        /// Returns false, and records one empty-column notice plus one error, when the row has an
        /// empty cell in a column that is not allowed to be empty.
        /// </summary>
        private bool checkCSVSyntax_helper(CommonData.CommonResult cResult, ColumHeaderControllItem chci, string[] parts, int linenumber)
        {
            bool out_bool = true;

            // check properties empty
            // name--x if (pos==0) then <not in this header>
            if (chci.pos > 0 && chci.pos < parts.Length)     // x is number of columns in the taskFile
            {
                // A column whose position lies beyond the row is not checked at all: pos 4 on a
                // row of 4 parts passes. Only a cell of length zero counts as empty.
                if (parts[chci.pos].Length == 0 && chci.allowedToBeEmpty == false)
                {
                    cResult.noticeEmptyColumn(linenumber, chci.CSVHeaderName);
                    cResult.errorCount++;
                    out_bool = false;
                }
            }

            return out_bool;
        }


        /// <summary>
        /// Reads at most one line, because the loop leaves through break on its first pass. Returns
        /// null when the reader is null or already at the end, and leaves linenumber unchanged in
        /// that case. The returned line has comments stripped by subStringIgnoreComment.
        /// </summary>
        private string getNextLine(StreamReaderDerived sReader, ref long linenumber)
        {
            string line = null;

            if (sReader != null)
            {
                while (sReader.Peek() >= 0)
                {
                    // get next line 
                    line = subStringIgnoreComment(sReader.ReadNoChangeLine());
                    linenumber += 1;

                    break;
                }
            }
            return line;
        }

        /// <summary>
        /// Removes every space, tab, carriage return and line feed anywhere in the text, not only
        /// at the ends: 'JOB {' becomes 'JOB{'. A null argument returns null.
        /// </summary>
        private string removeCtrlChars(string line)
        {
            if (line != null)
            {
                return line.Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("\n", "");
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Parses the next JOB block of the file into job and returns the result's success flag.
        /// job stays null when no JOB tag appears before the end of the file, so callers must check
        /// job and not only the return value. Only a failure outside the per-line handling, such as
        /// being unable to open the file, clears success.
        /// </summary>
        public bool createDataMember(ref CommonResult cResult, out Job job)
        {
            StreamReaderDerived sReader = null;
            job = null;
            long linenumber = 0;
            // Receives the reader position saved by a previous call; zero means the file is read
            // from its start.
            long startOfLine = 0;
            long fileSize = 0;

            // parsing line data
            string cLine = null;
            string cProp = null;
            string cValue = null;

            // brakets
            ParsingState jobState = ParsingState.None;
            // Each pair counts the lines that contain '{' and the lines that contain '}' while the
            // matching state is active. Only the presence of a brace is tested, so a line adds at
            // most one to each counter: '{ {' counts once.
            int jobBraketOpenCounter = 0;
            int jobBraketCloseCounter = 0;

            ParsingState comState = ParsingState.None;
            int comBraketOpenCounter = 0;
            int comBraketCloseCounter = 0;

            ParsingState actionState = ParsingState.None;
            int actionBraketOpenCounter = 0;
            int actionBraketCloseCounter = 0;

            try
            {
                if (cResult == null)
                {
                    cResult = new CommonResult();
                }

                sReader = new StreamReaderDerived(this.filePath, Encoding.Default);
                // The file length limits the resume position: a saved offset larger than the file
                // is ignored and reading starts at the beginning.
                fileSize = sReader.BaseStream.Length;

                // Wichtig - wieder an ordentliche Stelle in Datei springen {{{
                linenumber = cResult.currentLinenumber;
                // Together with currentLinenumber this continues where the previous call stopped,
                // because both values are written back after every line read below.
                startOfLine = cResult.currentTextLength;

                // A zero offset, as on a first call with a fresh result, leaves the reader at the
                // start of the file.
                if (startOfLine > 0 && startOfLine <= fileSize)
                {
                    sReader.Seek(startOfLine, SeekOrigin.Current);
                }

                
                bool whileIsNotAborted = true;

                // Despite its name, this becomes true when a job-level TIMEOUT line is read. From
                // then on, a TIMEOUT inside a communication block no longer overwrites
                // job.timeout. It is reset when the JOB tag is found.
                bool timeoutSetInAction = false;

                // The action being filled. It is created on an ACTION line and added to
                // job.actions when its braces balance.
                Job.Action action = null;

                // Stops at end of file, or as soon as the line with the job's closing brace sets
                // Job_End.
                while (sReader.Peek() >= 0 && whileIsNotAborted != false)
                {
                    try
                    {
                        // get next line 
                        cLine = this.getNextLine(sReader, ref linenumber);

                        // update actual Status infos
                        cResult.currentLinenumber = linenumber;
                        // The position is saved right after reading and before parsing. A later
                        // call therefore resumes after this line even if parsing it throws.
                        cResult.currentTextLength = sReader.Pos;


                        // parse line {{{
                        string cLineNormalized = removeCtrlChars(cLine);
                        // Cleared on every line so that a value from the previous line cannot be
                        // applied to a line without braces.
                        cProp = null;
                        cValue = null;

                        // Only the first '{' and the first '}' are located; they decide both the
                        // name/value split and the brace counting further down.
                        int index1 = cLine.IndexOf("{");
                        int index2 = cLine.IndexOf("}");

                        if (index1 >= 0 && index2 >= 0 && index1 < index2)
                        {
                            cProp = removeCtrlChars(cLine.Substring(0, index1)).Trim();
                            cValue = cLine.Substring(index1 + 1, index2 - (index1+1)).Trim();
                        }
                        else
                        {
                            // A line without a complete '{...}' pair, such as a bare keyword or a
                            // lone '{' or '}', becomes a property with a null value.
                            cProp = cLineNormalized.Trim();
                        }
                        // parse line }}}
    
                        // [JOB] tag was found  {{{
                        if (job == null)
                        {
                            // The tag matches only when the whole line without whitespace is JOB
                            // in any case. 'JOB {' on one line becomes 'JOB{' and does not match,
                            // so the opening brace has to follow on a later line. Lines before the
                            // tag are ignored.
                            if (cProp.ToUpper() == Task.HEADER_ID)
                            {
                                // Starting a job resets all three state machines and their
                                // counters; the loop ends with this job, so this happens once per
                                // call.
                                job = new Job();

                                timeoutSetInAction = false;

                                jobState = ParsingState.Job_Tag;
                                jobBraketOpenCounter = 0;
                                jobBraketCloseCounter = 0;

                                comState = ParsingState.None;
                                comBraketOpenCounter = 0;
                                comBraketCloseCounter = 0;

                                actionState = ParsingState.None;
                                actionBraketOpenCounter = 0;
                                actionBraketCloseCounter = 0;
                            }
                        }
                        else
                        {
                            // Keys are read only after the job's opening brace has been seen;
                            // while the job is still in Job_Tag, key lines are ignored.
                            if (jobState == ParsingState.Job_Body)
                            {
                                switch (cProp.ToUpper())
                                {
                                    // A transport keyword replaces any existing job.ComPar and
                                    // opens a communication block. Its properties are read by the
                                    // ComPar section below until its braces balance.
                                    case "IPT":
                                        job.ComPar = new ComParIPT();
                                        comState = ParsingState.Com_Tag;
                                        break;
                                    case "LAN":
                                        job.ComPar = new ComParLAN();
                                        comState = ParsingState.Com_Tag;
                                        break;
                                    case "MODEM":
                                        job.ComPar = new ComParModem();
                                        comState = ParsingState.Com_Tag;
                                        break;
                                    // ID goes to the job when no communication block is open and
                                    // no action has started, or once the last action has ended. It
                                    // goes to the action while an action body is open. Inside a
                                    // communication block before any action it is ignored.
                                    case Task.ID:
                                        //- job "packet"
                                        if (((comState == ParsingState.None || comState == ParsingState.Com_End) && actionState == ParsingState.None) || actionState == ParsingState.Action_End)
                                        {
                                            job.id = cValue;
                                        }
                                        //- Action "packet"
                                        else if (actionState == ParsingState.Action_Body && action != null)
                                        {
                                            action.id = cValue;
                                        }
                                        break;
                                    case Task.ID_SERVERID:
                                        // Job-level keys are skipped while a communication block
                                        // is open, so a PASSWORD or TIMEOUT inside an IPT block
                                        // reaches only the ComPar. Values 'A' and then 'B' give
                                        // serverId 'A;B'.
                                        if (comState == ParsingState.None || comState == ParsingState.Com_End)
                                        {
                                            if (job.serverId != null && job.serverId.Length > 0)
                                            {
                                                job.serverId += ";" + cValue;
                                            }
                                            else
                                            {
                                                job.serverId = cValue;
                                            }
                                        }
                                        break;
                                    case ID_USERNAME:
                                        if (comState == ParsingState.None || comState == ParsingState.Com_End)
                                        {
                                            job.username = cValue;
                                        }
                                        break;
                                    case ID_PASSWORD:
                                        if (comState == ParsingState.None || comState == ParsingState.Com_End)
                                        {
                                            job.password = cValue;
                                        }
                                        break;
                                    case ID_COMMENT:
                                        if (comState == ParsingState.None || comState == ParsingState.Com_End)
                                        {
                                            job.comment = cValue;
                                        }
                                        break;
                                    case ID_TIMEOUT:
                                        // A TIMEOUT inside an action body is left to the action
                                        // section. A non-numeric value throws here; the per-line
                                        // catch then skips the rest of this line, including its
                                        // brace counting, and since such a line holds one '{' and
                                        // one '}' the balance is kept.
                                        if ((comState == ParsingState.None || comState == ParsingState.Com_End) && actionState != ParsingState.Action_Body)
                                        {
                                            job.timeout = Convert.ToInt32(cValue);
                                            timeoutSetInAction = true;
                                        }
                                        break;
                                    case ID_STARTTIME:
                                        DateTime startTime;
                                        Job.TimePoint tp;
                                        // A value that DateTime.TryParse rejects is dropped
                                        // without error. A STARTTIME line without braces has a
                                        // null value, throws on ToString, and is absorbed by the
                                        // per-line catch.
                                        if ((comState == ParsingState.None || comState == ParsingState.Com_End) && DateTime.TryParse(cValue.ToString(), out startTime))
                                        {
                                            //- add TimePoint with starttime and keep list sorted
                                            tp = new Job.TimePoint(job);
                                            tp.startTime = startTime;
                                            job.starttimes.Add(tp);
                                            // Sorting after each insert keeps starttimes in the
                                            // order given by TimePoint's comparison, whatever
                                            // order the lines have in the file.
                                            job.starttimes.Sort();
                                        }
                                        break;
                                    case ID_ACTION:
                                        // Only the object is created here. Its properties are
                                        // collected once the next line with '{' puts actionState
                                        // into Action_Body.
                                        if (comState == ParsingState.None || comState == ParsingState.Com_End)
                                        {
                                            action = new Job.Action(job);
                                            actionState = ParsingState.Action_Tag;
                                        }
                                        break;
                                }
                            }

                            // create Action {{{
                            if (actionState == ParsingState.Action_Body)
                            {
                                try
                                {
                                    if (action != null)
                                    {
                                        if (cProp != null && cValue != null)
                                        {
                                            switch (cProp.ToUpper())
                                            {
                                                case ID_TIMEOUT:
                                                    // Conversion failures anywhere in this block are
                                                    // caught by the local catch. A bad value loses only
                                                    // that property, and brace counting for the line
                                                    // still takes place.
                                                    action.timeout = Convert.ToInt32(cValue);
                                                    break;
                                                case "DISCONNECT":
                                                    if (CommonData.CommonResources.isANumber(cValue))
                                                    {
                                                        // A plain number is multiplied by 1000, so '5' gives
                                                        // 5000. Otherwise the value is split on ':': '5:3'
                                                        // gives disconnect 5000 and disconnectOnTimes 3. A
                                                        // value that is neither a number nor contains ':'
                                                        // changes nothing.
                                                        action.disconnect = Convert.ToInt32(cValue) * 1000;
                                                    }
                                                    else
                                                    {
                                                        string[] seperator = new string[] { ":" };
                                                        string[] values = cValue.Split(seperator, StringSplitOptions.None);
                                                        if (values.Length >= 2)
                                                        {
                                                            action.disconnect = Convert.ToInt32(values[0]) * 1000;
                                                            action.disconnectOnTimes = Convert.ToInt32(values[1]);
                                                        }
                                                    }
                                                    break;
                                                case "RETRIES":
                                                    action.maxRetries = Convert.ToInt32(cValue);
                                                    break;
                                                case "DIRECTORYPATH":
                                                    action.directorypath = cValue;
                                                    break;
                                                case "TIMEOPTION":
                                                    action.timeoption = cValue;
                                                    break;
                                                case "FW_FILEPATH_DC":
                                                    action.fw_filepath_dc = cValue;
                                                    break;
                                                case "FW_FILEPATH_PLC":
                                                    action.fw_filepath_plc = cValue;
                                                    break;
                                                case "FW_FILEPATH_GPRS":
                                                    action.fw_filepath_gprs = cValue;
                                                    break;
                                                case "FW_FILEPATH_DSL":
                                                    action.fw_filepath_dsl = cValue;
                                                    break;
                                                case "FW_NAME":
                                                    action.fw_name = cValue;
                                                    break;
                                                case "FW_INDEX":
                                                    action.fw_index = Convert.ToInt32(cValue);
                                                    break;
                                                case "FW_ACTION":
                                                    action.fw_action = Convert.ToInt32(cValue);
                                                    break;
                                                case "FW_ACTION_TIME":
                                                    action.fw_activation_time = cValue;
                                                    break;
                                                case "LOG_PERIOD_RECORD":
                                                    action.log_period_record = Convert.ToInt32(cValue);
                                                    break;
                                                case "WAN_IF_REBOOT":
                                                    action.wan_if_reboot = Convert.ToInt32(cValue);
                                                    break;

                                            }

                                        }
                                    }

                                }
                                catch
                                {
                                }
                                // }}}
                            }

                            // create ComPar {{{
                            // ///////
                            // set ComPar-Params
                            if (comState == ParsingState.Com_Body)
                            {
                                // Like the action section, this runs before this line's counters
                                // are updated, so the line that opens the block with '{' is not
                                // read as a property.
                                try
                                {
                                    if (job.ComPar != null)
                                    {
                                        // Dispatches on the ComPar's own HEADER_ID, which has to
                                        // equal the transport keyword for the cast in each branch
                                        // to fit. Keys not listed for a transport are ignored.
                                        switch (job.ComPar.HEADER_ID)
                                        {
                                            case "IPT":
                                                if (cProp != null && cValue != null)
                                                {
                                                    switch (cProp.ToUpper())
                                                    {
                                                        case "IP":
                                                            ((ComParIPT)job.ComPar).ip = cValue;
                                                            break;
                                                        case "PORT":
                                                            ((ComParIPT)job.ComPar).port = Convert.ToInt32(cValue);
                                                            break;
                                                        case "CALLINGID":
                                                            ((ComParIPT)job.ComPar).callingid = cValue;
                                                            break;
                                                        case "GATENAME":
                                                            ((ComParIPT)job.ComPar).gatename = cValue;
                                                            break;
                                                        case "PASSWORD":
                                                            ((ComParIPT)job.ComPar).password = cValue;
                                                            break;
                                                        case "TIMEOUT":
                                                            ((ComParIPT)job.ComPar).timeout = Convert.ToInt32(cValue);
                                                            // IPT TIMEOUT 20 followed by job TIMEOUT 60 leaves
                                                            // job.timeout 60 through the later overwrite. Job
                                                            // TIMEOUT 60 followed by IPT TIMEOUT 20 also leaves
                                                            // 60, because of this check.
                                                            if (!timeoutSetInAction)
                                                            {
                                                                job.timeout = Convert.ToInt32(cValue);
                                                            }
                                                            break;
                                                    }
                                                }
                                                break;
                                            case "LAN":
                                                if (cProp != null && cValue != null)
                                                {
                                                    switch (cProp.ToUpper())
                                                    {
                                                        case "IP":
                                                            ((ComParLAN)job.ComPar).ip = cValue;
                                                            break;
                                                        case "TIMEOUT":
                                                            ((ComParLAN)job.ComPar).timeout = Convert.ToInt32(cValue);
                                                            // Same rule as for IPT: the job timeout is taken
                                                            // from here only until a job-level TIMEOUT has been
                                                            // read.
                                                            if (!timeoutSetInAction)
                                                            {
                                                                job.timeout = Convert.ToInt32(cValue);
                                                            }
                                                            break;
                                                    }
                                                }
                                                break;
                                            case "MODEM":
                                                if (cProp != null && cValue != null)
                                                {
                                                    switch (cProp.ToUpper())
                                                    {
                                                        case "MODEM_BAUDRATE":
                                                            ((ComParModem)job.ComPar).modem_baudrate = Convert.ToInt32(cValue);
                                                            break;
                                                        case "MODEM_CALLNUMBER":
                                                            ((ComParModem)job.ComPar).modem_callnumber = cValue;
                                                            break;
                                                        case "MODEM_CALLNUMBER_PREFIX":
                                                            ((ComParModem)job.ComPar).modem_callnumber_prefix = cValue;
                                                            break;
                                                        case "MODEM_COMPORT":
                                                            ((ComParModem)job.ComPar).modem_comport = cValue;
                                                            break;
                                                        case "MODEM_DATABITS":
                                                            ((ComParModem)job.ComPar).modem_databits = Convert.ToInt32(cValue);
                                                            break;
                                                        case "MODEM_FLOWCONTROL":
                                                            ((ComParModem)job.ComPar).modem_flowcontrol = cValue;
                                                            break;
                                                        case "MODEM_INITSTRING":
                                                            ((ComParModem)job.ComPar).modem_initstring = cValue;
                                                            break;
                                                        case "MODEM_PARITY":
                                                            ((ComParModem)job.ComPar).modem_parity = cValue;
                                                            break;
                                                        case "MODEM_STOPBITS":
                                                            ((ComParModem)job.ComPar).modem_stopbits = cValue;
                                                            break;
                                                        case "TIMEOUT":
                                                            ((ComParModem)job.ComPar).timeout = Convert.ToInt32(cValue);
                                                            // Same rule as for the other transports.
                                                            if (!timeoutSetInAction)
                                                            {
                                                                job.timeout = Convert.ToInt32(cValue);
                                                            }
                                                            break;
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // create ComPar }}}

                        }

                        if (jobState == ParsingState.Job_Tag)
                        {
                            if (comState == ParsingState.None || comState == ParsingState.Com_End)     // first detect comState - than jobState can change
                            {
                                if (actionState == ParsingState.None || actionState == ParsingState.Action_End)
                                {
                                    // The line that carries the job's first '{' moves it to
                                    // Job_Body; a '}' on the same line is counted as well.
                                    if (index1 >= 0)
                                    {
                                        jobState = ParsingState.Job_Body;
                                        jobBraketOpenCounter++;
                                    }
                                    if (index2 >= 0)
                                    {
                                        jobBraketCloseCounter++;
                                    }
                                }
                            }
                        }
                        else if (jobState == ParsingState.Job_Body)
                        {
                            // Inside the job, every line with a brace counts toward the job's
                            // balance, including the braces of communication and action blocks.
                            // The job can therefore end only after those blocks have closed.
                            if (index1 >= 0)
                            {
                                jobBraketOpenCounter++;
                            }
                            if (index2 >= 0)
                            {
                                jobBraketCloseCounter++;
                            }
                        }


                        // create ComPar {{{
                        // check if com-Tag   [COM] 

                        if (jobState == ParsingState.Job_Body && comState == ParsingState.Com_Tag)
                        {
                            // Communication braces are counted only while no action body is open.
                            if (actionState == ParsingState.None || actionState == ParsingState.Action_End)
                            {
                                if (index1 >= 0)
                                {
                                    comState = ParsingState.Com_Body;
                                    comBraketOpenCounter++;
                                }
                                if (index2 >= 0)
                                {
                                    comBraketCloseCounter++;
                                }
                            }
                        }
                        else if (jobState == ParsingState.Job_Body && comState == ParsingState.Com_Body)
                        {
                            if (actionState == ParsingState.None || actionState == ParsingState.Action_End)
                            {
                                if (index1 >= 0)
                                {
                                    comBraketOpenCounter++;
                                }
                                if (index2 >= 0)
                                {
                                    comBraketCloseCounter++;
                                }
                            }
                        }
                        // create ComPar }}}







                        // create Action {{{
                        // check if action-Tag
                        if (jobState == ParsingState.Job_Body)
                        {
                            // Action braces are counted only while no communication block is open,
                            // the same condition under which the switch accepts ACTION.
                            if (comState == ParsingState.None || comState == ParsingState.Com_End)
                            {
                                if (actionState == ParsingState.Action_Tag)
                                {
                                    if (index1 >= 0)
                                    {
                                        actionState = ParsingState.Action_Body;
                                        actionBraketOpenCounter++;
                                    }
                                    if (index2 >= 0)
                                    {
                                        actionBraketCloseCounter++;
                                    }
                                }
                                else if (actionState == ParsingState.Action_Body)
                                {
                                    if (index1 >= 0)
                                    {
                                        actionBraketOpenCounter++;
                                    }
                                    if (index2 >= 0)
                                    {
                                        actionBraketCloseCounter++;
                                    }
                                }
                            }
                        }
                        // create Action }}}


                        // set ComState to End
                        if (jobState == ParsingState.Job_Body && comState == ParsingState.Com_Body && comBraketOpenCounter == comBraketCloseCounter)
                        {
                            comState = ParsingState.Com_End;
                        }


                        if (jobState == ParsingState.Job_Body && actionState == ParsingState.Action_Body && actionBraketOpenCounter == actionBraketCloseCounter)
                        {
                            // After checkImportStatus, only an action in Ready status whose id is
                            // not yet a key is added. A later action with the same id is dropped.
                            action.checkImportStatus();

                            // add Action to job
                            if (action.Status == Job.eStatus.Ready && !job.actions.ContainsKey(action.id))
                            {
                                job.actions.Add(action.id, action);
                            }

                            // Action_End makes the ID key apply to the job again. A later ACTION
                            // line starts the next action.
                            actionState = ParsingState.Action_End;
                        }



                        // end of job reached - set Job-State ended
                        if (jobState == ParsingState.Job_Body && jobBraketOpenCounter == jobBraketCloseCounter)
                        {
                            // The job's timeout is final at this point, because no further lines
                            // are read in this call.
                            jobState = ParsingState.Job_End;

                            // Set Timeout for all actions
                            if (job != null)
                            {
                                foreach (Job.Action action2 in job.actions.Values)
                                {
                                    // Actions without a positive timeout of their own take
                                    // job.timeout as it stands when the job closes, so a job
                                    // TIMEOUT placed after the actions still applies to them.
                                    if (action2.timeout <= 0)
                                    {
                                        action2.timeout = job.timeout;
                                    }
                                }
                            }



                        }

                        // end of job reached - break while(true)
                        if (jobState == ParsingState.Job_End)
                        {
                            // Ending the loop here leaves the saved position just after the job's
                            // closing line, where the next call begins.
                            whileIsNotAborted = false;
                        }

                        // Job jobtagREgion }}}


                    }
                    catch
                    {

                    }
                }
            }
            catch
            {
                // Reached only by failures outside the per-line handler, such as opening the file;
                // exceptions on single lines are swallowed and parsing continues with the next
                // line.
                cResult.success = false;
            }

            // close fileStream and StreamReader
            try
            {
                // Closing is kept outside the main try so the file is released whether or not
                // parsing failed; errors while closing are ignored.
                if (sReader != null)
                {
                    sReader.Close();
                }
            }
            catch
            {
            }

            // job may be non-null but incomplete if the file ended before its braces balanced,
            // because the loop also stops at end of file.
            return cResult.success;
        }



    }
}
