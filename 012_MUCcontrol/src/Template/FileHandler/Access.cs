/*
 * Reads a CSV access file whose columns are named in HEADER_STRING, and copies per-device login
 * data from it into the devices of a DeviceList. The constructor registers seven column items. The
 * header text then goes through getHeaderIndex and setColumnIndex, after which each item's pos is
 * read as that column's index in a parsed row. checkCSVSyntax walks the file once and counts empty
 * required cells in cResult. createDataMember reopens the file for each device, finds that
 * device's row by server ID and fills Username, Password, AES_KEY, Status, MeterType and
 * PushTarget. filePath must be set before either scan; FileTypeList may stay null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using CommonData;
using MUCcontrol.Template.FileHandler;
using Parser;

namespace MUCcontrol.Template.FileHandler
{
    public class Access : CommonFileProperties
    {
        public const FileType fileType = FileType.Access;

        /// <summary>
        /// Used in place of the file's own header row when IGNORE_HEADER_FROM_FILE is true, so the
        /// column order is then fixed to this sequence.
        /// </summary>
        public const string HEADER_STRING = "Server_ID;User_Name;User_Password;AES_Key;Meter_Type;Push_Target;Status";
        public const string HEADER_ID = "Server_ID";
        public const string FILEID = "FILEID";

        /// <summary>
        /// Static, so it switches header handling for every Access instance: false means the first
        /// physical line is discarded and the second is the header; true means every line is data.
        /// </summary>
        public static bool IGNORE_HEADER_FROM_FILE = false;

        /// <summary>
        /// Static list shared by all instances and passed to setColumnIndex by both scans together
        /// with the header.
        /// </summary>
        public static List<ColumHeaderControllItem> ColumHeaderControllItemList = new List<ColumHeaderControllItem>();


        /// <summary>
        /// Types of the files found beside the access file; the Default meter type is applied only
        /// when this list is non-null and contains FileType.Default.
        /// </summary>
        public List<FileType> FileTypeList;

        private ColumHeaderControllItem serverID;
        private ColumHeaderControllItem username;
        private ColumHeaderControllItem password;
        private ColumHeaderControllItem aesKey;
        private ColumHeaderControllItem meterType;
        private ColumHeaderControllItem pushTarget;
        private ColumHeaderControllItem status;

        public Access()
        {
            // The first three columns are registered as not allowed to be empty, the other four as
            // allowed, so checkCSVSyntax reports blank cells only for server ID, user name and
            // password.
            serverID = new ColumHeaderControllItem(HEADER_ID,
                false);
            username = new ColumHeaderControllItem("User_Name",
                false);
            password = new ColumHeaderControllItem("User_Password",
                false);
            aesKey = new ColumHeaderControllItem("AES_Key",
                true);
            meterType = new ColumHeaderControllItem("Meter_Type",
                true);
            pushTarget = new ColumHeaderControllItem("Push_Target",
                true);
            status = new ColumHeaderControllItem("Status",
                true);

            // Each item is stored under its header name; checkCSVSyntax iterates these items,
            // while createDataMember reads their pos through the private fields that point to the
            // same objects.
            columHeaderControllItems.Add(serverID.CSVHeaderName, serverID);
            columHeaderControllItems.Add(username.CSVHeaderName, username);
            columHeaderControllItems.Add(password.CSVHeaderName, password);
            columHeaderControllItems.Add(aesKey.CSVHeaderName, aesKey);
            columHeaderControllItems.Add(meterType.CSVHeaderName, meterType);
            columHeaderControllItems.Add(pushTarget.CSVHeaderName, pushTarget);
            columHeaderControllItems.Add(status.CSVHeaderName, status);

        }


        /// <summary>
        /// Scans the whole file once and calls checkCSVSyntax_helper for every column on every data
        /// row, so each blank required cell adds one error to cResult. An exception while opening
        /// or reading sets success false and ends the scan. The return value is cResult.success,
        /// which this method never sets to true, so its starting value comes from the caller.
        /// </summary>
        public override bool checkCSVSyntax(ref CommonResult cResult)
        {
            StreamReader f = null;
            string[]result;
            string[] header = null;
            int linenumber = 0;
            try
            {
                // A null argument is replaced, and because cResult is passed by ref the caller
                // receives the new instance.
                if (cResult == null)
                    cResult = new CommonResult();

                using(f = new StreamReader(filePath, Encoding.Default)){

                while (f.Peek() >= 0)
                {
                    if (linenumber == 0 && !IGNORE_HEADER_FROM_FILE)
                    {
                        f.ReadLine();
                        linenumber++;
                    }


                    string line = subStringIgnoreComment(f.ReadLine());
                    linenumber++;
                    // header is local here, so it is parsed from the first line read after the
                    // skip and then kept for the rest of the file; if getHeaderIndex returns null,
                    // the next line is tried as a header.
                    if (header == null)
                    {
                        string ht;
                        if (!IGNORE_HEADER_FROM_FILE)
                            ht = line;
                        else
                            ht = HEADER_STRING;
                        if((header = getHeaderIndex(ht,
                            HEADER_ID
                            ))
                            != null)
                        {
                            setColumnIndex(header, ColumHeaderControllItemList);
                        }

                    }
                    // Skips the header row; with IGNORE_HEADER_FROM_FILE set, every line from
                    // linenumber 1 on is data.
                    if (linenumber > 2 || IGNORE_HEADER_FROM_FILE)
                    {
                        // Null or empty lines left after comment stripping are passed over without
                        // any check.
                        if (line != null && line.Length > 0)
                        {
                            result = Parser.CSV.getCSVPartsTrimed(line);
                            try
                            {
                                if (result.Length > 0)
                                {

                                    foreach (ColumHeaderControllItem item in columHeaderControllItems.Values)
                                    {
                                        // Check for empty fields
                                        checkCSVSyntax_helper(cResult, item, result, linenumber);

                                    }

                                }
                            }
                            catch
                            {
                                // A failure on one row marks the whole check failed, but reading
                                // continues with the next line.
                                cResult.success = false;
                            }
                        }
                    }
                    
                }

                }

            }
            catch
            {
                cResult.success = false;
            }
            try
            {
                if (f != null)
                {
                    f.Close();
                }
            }
            catch
            {
            }
            return cResult.success;
        }

        /// <summary>
        /// Flags a single cell. It counts only when the item's position is above zero and inside
        /// this row, the cell is an empty string, and the column is not allowed to be empty.
        /// Example: pos 2 with parts A, B and an empty third cell, and allowedToBeEmpty false,
        /// records an empty column for that line and raises errorCount by one. A row with only two
        /// parts is skipped for that column.
        /// </summary>
        private bool checkCSVSyntax_helper(CommonResult cResult, ColumHeaderControllItem chci, string[] parts, int linenumber)
        {
            bool success = true;
            if (     chci.pos > 0
                &&  chci.pos < parts.Length
                &&  parts[chci.pos].Length == 0
                &&  !chci.allowedToBeEmpty)
            {
                cResult.noticeEmptyColumn(linenumber, chci.CSVHeaderName);
                cResult.errorCount++;
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Takes a 20-character server ID starting with 0x01, splits characters 8 to 15 into four
        /// two-character pairs and returns them in reverse pair order. Example:
        /// 0x010203123456784666 has middle part 12345678, which gives 78563412 if isANumber accepts
        /// it. Any other ID gives null, including one so short that Substring throws, since the
        /// exception is swallowed.
        /// </summary>
        private string GetWMBusServerIDRotededPart(string serverId)
        {
            string result = null;
            try
            {
                if(    serverId != null
                    && serverId.Substring(0,4) == "0x01"
                    && serverId.Length == 20)
                {
                    string idPre = serverId.Substring(0, 8);// e.g. 0x01020304
                    string idPost_rot = serverId.Substring(8, 8);// rotated server id
                    string idPost = serverId.Substring(16, 4);// e.g. 4666

                    if(CommonResources.isANumber(idPost_rot))
                        result = idPost_rot.Substring(6,2) + idPost_rot.Substring(4,2) + idPost_rot.Substring(2,2) + idPost_rot.Substring(0,2);
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Fill the data of all devices from the access file
        /// </summary>
        /// <param name="cResult"></param>
        /// <param name="devices"></param>
        /// <returns></returns>
        public bool createDataMember(ref CommonResult cResult, DeviceList devices)
        {
            // For each device the file is opened again and read from the top until the first row
            // whose server ID matches. That row's values overwrite the device's cleared fields,
            // and a device with no match may fall back to the Default meter type. Row-level
            // exceptions set success false and the scan moves on; any other exception stops work
            // on the remaining devices.
            StreamReaderDerived f = null;
            string[] result;
            long linenumber = 0;
            long currentTextLength = 0;

            try
            {
                if (cResult == null)
                    cResult = new CommonResult();

                ///////////////////////////////////////////////////////////////////
                // reset error cases
                linenumber = cResult.currentLinenumber;
                currentTextLength = cResult.currentTextLength;



                ///////////////////////////////////////////////////////////////////
                // Iterate all devices
                foreach (Device d in devices.Values)
                {

                    // Devices without a server ID are skipped and keep their data. Every other
                    // device has its fields cleared before the scan, so a missing row or empty
                    // cells leave nulls and Unknown rather than values from an earlier call.
                    if (d.ServerId == null || d.ServerId.Length <= 0)
                        continue;

                    //////////////
                    // set data to default
                    d.Username = null;
                    d.Password = null;
                    d.AES_KEY = null;
                    d.Status = null;
                    d.PushTarget = null;
                    d.MeterType = Device.eMeterType.Unknown;

                    ///////////////
                    // reset file reader
                    using(f = new StreamReaderDerived(filePath, Encoding.Default)){
                    
                    f.BaseStream.Seek(0, SeekOrigin.Current);

                    // Line counting restarts for each device, so SourceFileLineNumber is the line
                    // within the file.
                    linenumber = 0;
                    while (f.Peek() >= 0)
                    {
                        // As in checkCSVSyntax, the first physical line is discarded and the
                        // second line supplies the header text.
                        if (linenumber == 0 && !IGNORE_HEADER_FROM_FILE)
                        {
                            string headerString = f.ReadNoChangeLine();
                            linenumber++;
                        }

                        string line = subStringIgnoreComment(f.ReadNoChangeLine());
                        linenumber++;
                        currentTextLength += f.Pos;

                        // header is not declared in this method, so once it is set it persists:
                        // later devices, and later calls on this instance, skip header parsing and
                        // reuse the stored column positions.
                        if (header == null)
                        {
                            string ht;
                            if (!IGNORE_HEADER_FROM_FILE)
                                ht = line;
                            else
                                ht = HEADER_STRING;
                            if((header = getHeaderIndex(ht, 
                                HEADER_ID
                                )) != null)
                            {
                                setColumnIndex(header, ColumHeaderControllItemList);
                            }

                        }

                        // Row 2 is the header and is never matched against a device.
                        if (linenumber > 2 || IGNORE_HEADER_FROM_FILE)
                        {
                            if (line != null && line.Length > 0)
                            {
                                result = Parser.CSV.getCSVPartsTrimed(line);

                                try
                                {
                                    // A row is ignored if it has no server ID cell, or if that
                                    // column was not found in the header and its pos is still -1.
                                    if (result.Length > 0 && this.serverID.pos > -1 && this.serverID.pos < result.Length)
                                    {

                                        // Stores the Status column index, not a value from the
                                        // row, and this happens for every row examined, matching
                                        // or not.
                                        d.SourceFileStatusNumber = status.pos;

                                        string compString = removeAdditionalChars(result[serverID.pos]);
                                        bool found = false;

                                        // Three tests are tried in order. The first is that the
                                        // row ID and the device ID are equal after both pass
                                        // through get0xHexNumber. The second compares the device
                                        // ID with the row ID after 0x is removed and
                                        // get1107MeterServerId is applied. The third compares the
                                        // row ID with the rotated part that
                                        // GetWMBusServerIDRotededPart takes from the device ID.
                                        if (CommonResources.get0xHexNumber(d.ServerId).Equals(CommonResources.get0xHexNumber(compString)))
                                        {
                                            found = true;
                                        }
                                        else if (CommonResources.get0xHexNumber(d.ServerId).Equals(
                                            CommonResources.get0xHexNumber(get1107MeterServerId(compString.Replace("0x", "")))))
                                        {
                                            found = true;
                                        }
                                        else if (CommonResources.get0xHexNumber(compString).Equals(
                                            CommonResources.get0xHexNumber(GetWMBusServerIDRotededPart(CommonResources.get0xHexNumber(d.ServerId)))))
                                        {
                                            found = true;
                                        }
                                        if (found)
                                        {
                                                // Records the matching line; being at least 1, it
                                                // also keeps the Default fallback after the scan
                                                // from applying.
                                                d.SourceFileLineNumber = (int)linenumber;
                                                // A column missing from the header leaves pos at
                                                // -1, and these checks then skip that column.
                                                if (username.pos >= 0 && username.pos < result.Length)
                                                {
                                                    if (result[username.pos].Length > 0)
                                                        d.Username = result[username.pos];
                                                    else
                                                        d.Username = null;
                                                }
                                                if (password.pos >= 0 && password.pos < result.Length)
                                                {
                                                    if (result[password.pos].Length > 0)
                                                        d.Password = result[password.pos];
                                                    else
                                                        d.Password = null;
                                                }

                                                // The AES key is stored in the form get0xHexNumber
                                                // returns, not as it is written in the file.
                                                if (aesKey.pos >= 0 && aesKey.pos < result.Length)
                                                {
                                                    if (result[aesKey.pos].Length > 0)
                                                        d.AES_KEY = CommonResources.get0xHexNumber(result[aesKey.pos]);
                                                    else
                                                        d.AES_KEY = null;
                                                }
                                                if (status.pos >= 0 && status.pos < result.Length)
                                                {
                                                    if (result[status.pos].Length > 0)
                                                        d.Status = result[status.pos];
                                                    else
                                                        d.Status = null;
                                                }

                                                if (meterType.pos >= 0 && meterType.pos < result.Length)
                                                {
                                                    if (result[meterType.pos].Length > 0)
                                                    {

                                                        // Matching is exact and case-sensitive. An unlisted
                                                        // value leaves Unknown from the reset, and Default
                                                        // is accepted only when FileTypeList contains
                                                        // FileType.Default.
                                                        switch (result[meterType.pos])
                                                        {
                                                            case "Electric": d.MeterType = Device.eMeterType.Electric;
                                                                break;
                                                            case "Gas": d.MeterType = Device.eMeterType.Gas;
                                                                break;
                                                            case "Water": d.MeterType = Device.eMeterType.Water;
                                                                break;
                                                            case "HotWater": d.MeterType = Device.eMeterType.HotWater;
                                                                break;
                                                            case "HeatMeter": d.MeterType = Device.eMeterType.HeatMeter;
                                                                break;
                                                            case "Default":
                                                                if (FileTypeList != null
                                                                && FileTypeList.Contains(FileType.Default))
                                                                {
                                                                    d.MeterType = Device.eMeterType.Default;
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }

                                                if (pushTarget.pos >= 0 && pushTarget.pos < result.Length
                                                    && result[pushTarget.pos].Length > 0)
                                                    d.PushTarget = result[pushTarget.pos];

                                                // Leaves the read loop at the first matching row, so
                                                // later rows with the same ID are never used.
                                                break;
                                        }
                                    }
                                }
                                catch
                                {
                                    // A bad row marks the result failed, but the scan goes on with
                                    // the next line for the same device.
                                    cResult.success = false;
                                }
                            }
                        }
                    }

                    f.Close();

                    }
                    // Fallback for devices that found no row. Only a match sets
                    // SourceFileLineNumber, always to at least 1, so a negative value means no
                    // match has ever stored a line on this device. IDs starting with 0x05 are
                    // excluded; the rest become Default meters with no credentials when a
                    // Default-type file is present.
                    if (    
                        d.SourceFileLineNumber < 0
                        &&  !d.ServerId.StartsWith("0x05")
                        && FileTypeList != null
                        && FileTypeList.Contains(FileType.Default))
                    {
                        d.MeterType = Device.eMeterType.Default;
                           
                        d.Username = null;
                        d.Password = null;
                        d.AES_KEY = null;
                        d.PushTarget = null;
                        d.Status = null;
                    }
                }
                
            }
            catch
            {
                // Any exception outside a row, such as a file that cannot be opened, stops
                // processing of the remaining devices.
                cResult.success = false;
            }
            try
            {
                if (f != null)
                {
                    f.Close();
                }
            }
            catch
            {
            }
            // As in checkCSVSyntax, success is only ever set false here, so its starting value
            // comes from the caller.
            return cResult.success;
        }
    }
}
