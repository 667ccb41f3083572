/*
 * Reads a PLC topology either from a device or from a saved XML file, rebuilds it as a tree of
 * nodes, and then shows it in a window or, on a remote command, saves it to a folder. A device
 * read goes from PLC_read through SendRequest to the wizard. Responses handed back to
 * onWizardToUCtrlPage are appended to a temporary file and parsed with ParserObj until the root
 * element list is complete. A file read runs methode on a worker thread, which replays each stored
 * response through onWizardToUCtrlPage on the UI thread. State and State_Prev drive the progress
 * bar and status text, and let a late response resume after a timeout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using CommonData;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;






namespace MUCcontrol
{
    public partial class UC_DC_PLC_Topo : UCtrlPage
    {
        /// <summary>
        /// Device that live reads are sent to. Its ServerID, credentials and DeviceType select the
        /// request, the search list and the temp file name.
        /// </summary>
        private MUC_Device MUC_ref;
        /// <summary>
        /// Device description that methode rebuilds from the MucDevType and MucServerID header of a
        /// loaded file. It replaces MUC_ref for the display window when reading from file.
        /// </summary>
        private MUC_Device MUC_ref_offline;
        /// <summary>
        /// Kept across responses so that parse results accumulate. Its search list is swapped
        /// between the Plc and PlcTopo variants depending on the step.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// TIDs of the current request, passed to every ParseWithSearchList call so that responses
        /// are matched against that request.
        /// </summary>
        private TID_List RequestTID_ref;

        /// <summary>
        /// Current step of the read. State_Prev keeps the last different step, so a timeout can be
        /// undone when a late response arrives.
        /// </summary>
        private eResponseState State;
        private eResponseState State_Prev;

        /// <summary>
        /// Set by a READ_PLCTOPO remote command and cleared by a button click. When set, a finished
        /// read is saved to path and reported back instead of opening a window.
        /// </summary>
        private bool isAutoremote;

        /// <summary>
        /// Target folder taken from the second entry of a remote command.
        /// </summary>
        private string path;

        private OnReadComplete_Delegate onReadComplete;
        /// <summary>
        /// Nodes keyed by NodeId, together with root and per-level views. All of them are cleared
        /// and refilled on each complete response.
        /// </summary>
        private PlcTopo TopoList = new PlcTopo();
        private OnWriteComplete_Delegate onWriteComplete;
        /// <summary>
        /// Running count of top-level response elements across one read, shown as five digits in
        /// labelCounter.
        /// </summary>
        private uint msgCounter = 0;
        /// <summary>
        /// Temporary XML file collecting the header, every response and the closing tag. Whether it
        /// exists gates both SaveToFile and the Save button.
        /// </summary>
        private string tmpFilePath = "";
        /// <summary>
        /// Time the last read completed, used in the default file name offered by the save dialog.
        /// </summary>
        private DateTime timeOnFinished;

        /// <summary>
        /// Worker thread that runs methode for file reads.
        /// </summary>
        private Thread thread;
        

        /// <summary>
        /// Handler signature for read completion. The shown code raises it with step 1 after a
        /// successful read.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        /// <summary>
        /// Custom accessors so handlers can be added and removed from any thread without a lock.
        /// </summary>
        public event OnReadComplete_Delegate OnReadComplete
        {
            add             // der += - Operator implementiert die add-Methode
            {
                OnReadComplete_Delegate handler = onReadComplete;
                OnReadComplete_Delegate assumedValue;
                do
                {
                    assumedValue = handler;
                    // Combines with the list seen at read time. CompareExchange stores the result
                    // only if the field still holds that list; otherwise the loop retries with the
                    // newer one, so concurrent subscriptions are not lost.
                    OnReadComplete_Delegate newValue = (OnReadComplete_Delegate)Delegate.Combine(assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref onReadComplete, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove          // der -= - Operator implementiert die remove-Methode
            {
                OnReadComplete_Delegate handler = onReadComplete;
                OnReadComplete_Delegate assumedValue;
                do
                {
                    assumedValue = handler;
                    // Same retry loop for removal. Delegate.Remove yields null once the last
                    // handler is gone, which the raise site checks before calling.
                    OnReadComplete_Delegate newValue = (OnReadComplete_Delegate)Delegate.Remove(assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                    ref onReadComplete, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Raised after a write response parses successfully.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete
        {
            add             // der += - Operator implementiert die add-Methode
            {
                OnWriteComplete_Delegate handler = onWriteComplete;
                OnWriteComplete_Delegate assumedValue;
                do
                {
                    assumedValue = handler;
                    // Same compare-and-swap loop as for OnReadComplete, applied to the write
                    // handlers.
                    OnWriteComplete_Delegate newValue = (OnWriteComplete_Delegate)Delegate.Combine(assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref onWriteComplete, newValue, assumedValue);
                } while (handler != assumedValue);
            }
            remove          // der -= - Operator implementiert die remove-Methode
            {
                OnWriteComplete_Delegate handler = onWriteComplete;
                OnWriteComplete_Delegate assumedValue;
                do
                {
                    assumedValue = handler;
                    OnWriteComplete_Delegate newValue = (OnWriteComplete_Delegate)Delegate.Remove(assumedValue, value);
                    handler = System.Threading.Interlocked.CompareExchange(
                    ref onWriteComplete, newValue, assumedValue);
                } while (handler != assumedValue);
            }
        }

        /// <summary>
        /// Steps of a read. setState maps each one to progress bar visibility and status text.
        /// Timeout is temporary: the next handled response restores State_Prev.
        /// </summary>
        private enum eResponseState : int
        {
            IDLE = 0,
            READING = 1,
            READING_OK = 2,
            READING_OK_PROCESSING = 3,
            READING_ERROR = 4,
            WRITING = 5,
            FILE_SAVED = 6,
            Timeout = 7
        };

        public UC_DC_PLC_Topo(string pageID, MUC_Device muc)
            : base(pageID)
        {
            // Every live read uses this device's server ID, credentials and type.
            MUC_ref = muc;
            RefreshAllowed = false;

            this.InitializeComponent();

            ParserObj = new ResponseParser();
            // The first search list depends on the device type. SendRequest later replaces it with
            // the topology list.
            if (MUC_ref.DeviceType == eDeviceType.ORIGA_DC_DEVICE)
            {
                SearchList tmpSL = ParserObj.BuildReadDcPlcSearchList();
                ParserObj.SetSearchList(tmpSL);
            }
            else
            {
                SearchList tmpSL = ParserObj.BuildReadPlcSearchList();
                ParserObj.SetSearchList(tmpSL);
            }
            // Controls are centred after OnUCtrlLoaded, relative to this control and to panel1.
            // labelStatus is emptied first, so it is centred with no text.
            OnUCtrlLoaded();
            setPosHorizontalCenter(this, label1);
            setPosHorizontalCenter(this, panel1, panel1.Location.Y);
            labelStatus.Text = "";
            setPosHorizontalCenter(panel1, buttonRead, buttonRead.Location.Y);
            setPosHorizontalCenter(panel1, buttonSave, buttonSave.Location.Y);
            setPosHorizontalCenter(panel1, labelStatus, labelStatus.Location.Y);
            setPosHorizontalCenter(panel1, panelCountDesc, panelCountDesc.Location.Y);
            setPosHorizontalCenter(panel1, progressBar1, progressBar1.Location.Y);
        }

        /// <summary>
        /// Handles remote commands: cmds[0] is the command name, compared case-insensitively, and
        /// cmds[1] is the output folder. A null array or one with fewer than two entries is
        /// ignored, and path is stored for any command with at least two entries. Only READ_PLCTOPO
        /// acts; a null entry would throw here.
        /// </summary>
        public override void OnARCCtrlToUCtrlPage(object[] cmds)
        {
            if (cmds != null)
            {
                if (cmds.Length >= 2)
                {
                    string cmd = cmds[0].ToString().ToUpper();
                    path = cmds[1].ToString();
                    switch (cmd)
                    {
                        case "READ_PLCTOPO":
                            // Marks the read as remote, so completion saves to path and answers
                            // through SendARCCmdsToARCCtrl with OK, Error or EMPTY instead of
                            // opening a window.
                            isAutoremote = true;
                            // Forcing device mode also makes InputEnable apply the device-mode
                            // rule for the Save button.
                            radioButtonReadFromDev.Checked = true;
                            PLC_read();
                            InputEnable(false);
                            resetGuiObjects();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the topology read request from MUC_ref's server ID, username and password. The
        /// generator also returns the TIDs that responses will be parsed against.
        /// </summary>
        public void PLC_read()
        {
            RequestGenerator generator = new RequestGenerator();
            TID_List reqTIDs;

            XmlDocument doc = generator.Build_PlcTopoRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out reqTIDs);
            Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);
            SendRequest(doc, reqTIDs);
        }
        
        /// <summary>
        /// Resets the counter display, sets the topology search list and disables input. It then
        /// wraps doc in a Msg, DeviceJob and MsgJob chain, recreates the temp file and passes the
        /// message to the wizard.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            this.resetGuiObjects();
            this.panelCountDesc.Visible = true;

            // Stored before sending, so every response handled in onWizardToUCtrlPage is parsed
            // against these TIDs.
            this.RequestTID_ref = RequestTIDs;

            if (MUC_ref.DeviceType == eDeviceType.ORIGA_DC_DEVICE)
            {
                var tmpSL = ParserObj.BuildReadDcPlcTopoSearchList();
                ParserObj.SetSearchList(tmpSL);
            }
            else
            {
                var tmpSL = ParserObj.BuildReadDcPlcTopoSearchList();
                ParserObj.SetSearchList(tmpSL);
            }
            // Read and Save stay disabled until a complete response, an error or a timeout enables
            // them again.
            this.InputEnable(false);

            var msg = new Msg(eCommandID.CMD_UCtrlPageRead);
            msg.userCtrlPage = this;

            // The device job id is pageID plus "R". The message job gets its id from
            // CommonResources.GenerateId(6) and carries the request TIDs.
            var devJob = new DeviceJob(pageID + "R", "R", this);
            devJob.RootMsgReference = msg;
            var msgJob = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            // The number of responses is not known in advance; 20 is given as the expected count.
            msgJob.expectedRspVariant = CommonResources.eExpectedRspVariant.UnknownRspCount;
            msgJob.expectedRspCount = 20;
            devJob.addMsgJob(msgJob);

            msgJob.XSmlReqDoc = doc;
            msg.deviceJob = devJob;

            // Status INPROCESS stops refresh from starting another read until it becomes
            // DATA_READY, Timeout or IDLE.
            this.Status = eState.INPROCESS;
            this.setState(eResponseState.READING);

            // Recreated before the request leaves, so responses append to a fresh file that
            // already holds the header. SaveToFile writes nothing if this file is missing.
            CreateTMPFolderIfNecessary();

            this.onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Wraps doc in a MsgJob with a new id. Unlike SendRequest, it sets no response count or
        /// variant.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs)
            {
                XSmlReqDoc = doc
            };
        }

        /// <summary>
        /// Builds a read request job for a caller that sends it itself. It also stores the TIDs, so
        /// responses handled here later parse against them.
        /// </summary>
        public MsgJob getReqMj()
        {
            RequestGenerator generator = new RequestGenerator();
            TID_List reqTIDs;

            XmlDocument doc = generator.Build_PlcTopoRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out reqTIDs);

            this.RequestTID_ref = reqTIDs;

            return this.BuildReqMj(doc, reqTIDs);
        }

        /// <summary>
        /// Puts back the Plc search list, not the PlcTopo list that SendRequest uses, and marks the
        /// page as reading.
        /// </summary>
        public void setSearchList()
        {
            if (MUC_ref.DeviceType == eDeviceType.ORIGA_DC_DEVICE)
            {
                ParserObj.SetSearchList(ParserObj.BuildReadDcPlcSearchList());
            }
            else
            {
                ParserObj.SetSearchList(ParserObj.BuildReadPlcSearchList());
            }
            setState(eResponseState.READING);
        }

        /// <summary>
        /// Sets tmpFilePath to "&lt;Name&gt;_&lt;ServerID&gt;.xml" under
        /// CommonResources.TMP_SM_PATH. When CreateDirectory reports success, it rewrites that file
        /// with the opening tag and header. Returns false only when an exception is thrown; if
        /// CreateDirectory returns false, the result is still true and any old file stays.
        /// </summary>
        public bool CreateTMPFolderIfNecessary()
        {
            bool success = true;

            try
            {
                tmpFilePath = System.IO.Path.Combine(CommonResources.TMP_SM_PATH, this.Name + "_" + MUC_ref.ServerID + ".xml");

                if (CommonResources.CreateDirectory(CommonResources.TMP_SM_PATH))
                {
                    // File.Delete does nothing when the file is absent. Deleting first matters
                    // because the writer below appends.
                    System.IO.File.Delete(tmpFilePath);
                    StreamWriter sw = new StreamWriter(tmpFilePath, true);
                    // The root element is left open. SaveToFile appends each response and, after a
                    // complete parse, the closing tag.
                    sw.Write("<PLCTopo>\r\n");
                    // DeviceType is written by its enum name so methode can read it back with
                    // Enum.Parse. Both header elements keep their value in a Type attribute.
                    sw.Write("<MucDevType Type=\"" + MUC_ref.DeviceType + "\"/>\r\n");
                    sw.Write("<MucServerID Type=\"" + MUC_ref.ServerID + "\"/>\r\n");
                    sw.Close();
                }
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Appends source plus CRLF to sourceFile, but only when tmpFilePath exists; all shown
        /// callers pass tmpFilePath. Any I/O error is ignored, so a failed write does not stop the
        /// read.
        /// </summary>
        private void SaveToFile(Object source, string sourceFile)
        {
            try
            {
                if (File.Exists(tmpFilePath))
                {
                    // An XmlDocument is pretty-printed and a string is written as it is; any other
                    // type writes an empty line.
                    string tmp = "";
                    if (source is XmlDocument)
                    {
                        var doc = (XmlDocument)source;
                        tmp = Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);
                    }
                    if (source is string)
                    {
                        tmp = (string)source;
                    }
                    
                    StreamWriter sw = new StreamWriter(sourceFile, true);
                    sw.Write(tmp + "\r\n");
                    sw.Close();
                }
            } catch
            {}
        }

        /// <summary>
        /// Moves the temp file to fullFilename, replacing an existing file there; File.Move fails
        /// when the destination exists, hence the delete first. Exceptions reach the caller.
        /// </summary>
        private void saveRawData(string fullFilename)
        {
            File.Delete(fullFilename);
            File.Move(tmpFilePath, fullFilename);
            // The temp file is gone after the move, so Save stays off; InputEnable also keeps it
            // off until a later device read recreates the file.
            this.buttonSave.Enabled = false;
            setState(eResponseState.FILE_SAVED);
        }

        /// <summary>
        /// Asks where to store the collected temp file and moves it there on OK. The filename
        /// parameter is not read; the dialog starts in the Desktop folder.
        /// </summary>
        private void saveFileDialog(string filename)
        {
            var saveFileDialog = new SaveFileDialog();

            saveFileDialog.Title = Languages.FileDialogTitle_Save();
            saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialog.RestoreDirectory = true;
            // Default name "<timestamp>_PLCTopo_<DeviceType>_<ServerID>", with timeOnFinished
            // formatted as yyyy-MM-dd_HH-mm-ss. The xml extension is added by the dialog.
            saveFileDialog.FileName = timeOnFinished.ToString("yyyy-MM-dd_HH-mm-ss") + "_PLCTopo_" + MUC_ref.DeviceType.ToString() + "_" + MUC_ref.ServerID;
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter = Languages.FileDialogFilterXML();
            // A new TopMost form used as owner keeps the dialog above other windows.
            var top = new Form(){TopMost = true};
            if (saveFileDialog.ShowDialog(top) == DialogResult.OK)
            {

                    saveRawData(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Processes handled responses. For CMD_UCtrlPageWrite, each handled MsgJob of the device
        /// job is taken in turn and routed by State; CMD_UCtrlPageTimeout only resets Status. Any
        /// exception is swallowed and leaves State as it was at the throw.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            { 
                bool state;
                string outStr;
                switch (msg.CommandID)
                {
                    case eCommandID.CMD_UCtrlPageWrite:

                        var deviceJob = (DeviceJob)msg.deviceJob;
                        // Rewinds the job's cursor so getNextHandledMsgJob starts again from the
                        // first handled message job.
                        deviceJob.resetSeeking_NextHandledIMsgJob();
                        MsgJob msgJobHandled;


                        while ((msgJobHandled = deviceJob.getNextHandledMsgJob()) != null)
                        {
                            // Treat timeout WAIT
                            if (this.State == eResponseState.Timeout)
                            {
                                // A response arriving after a timeout resumes the step that was
                                // active before it. For example, Timeout with State_Prev READING
                                // returns to READING, and the response is then parsed normally.
                                this.setState(this.State_Prev);
                            }
                            switch (this.State)
                            {
                                case eResponseState.READING:
                                    state = false;

                                    // Adds the response's top-level child count. For example,
                                    // responses with 12 and 7 children give 19, shown as "00019".
                                    msgCounter += (uint)msgJobHandled.XSmlResDoc.DocumentElement.ChildNodes.Count;
                                    labelCounter.Text = msgCounter.ToString("D5");
                                    
                                    // The raw response is appended before parsing, so the temp
                                    // file holds every response, including those that leave the
                                    // topology incomplete.
                                    SaveToFile(msgJobHandled.XSmlResDoc, tmpFilePath);

                                    // Parses into the accumulating result. The returned flag is
                                    // taken below as the sign that the topology list is complete.
                                    state = ParserObj.ParseWithSearchList(msgJobHandled.XSmlResDoc, RequestTID_ref, true);

                                    this.CheckReadResponse(ParserObj);
                                    var tmp = ParserObj.result.TryGetObisObj("PLC_ElementList_Root");
                                    // A missing, ATTENTION or EMPTY root list leads to the error
                                    // branch. A present root with a false parse flag does nothing
                                    // and waits for further responses.
                                    if (tmp != null && tmp.type != "ATTENTION" && tmp.type != "EMPTY")
                                    {
                                        if (state)
                                        {
                                            this.Status = eState.DATA_READY;

                                            // The container and all its views are emptied, so a
                                            // new complete result never mixes with nodes from an
                                            // earlier read.
                                            TopoList.Clear();
                                            TopoList.PlcTree.Clear();
                                            TopoList.Level02.Clear();
                                            TopoList.Level03.Clear();
                                            TopoList.Level04.Clear();
                                            TopoList.Level05.Clear();
                                            TopoList.Level06.Clear();
                                            TopoList.Level07.Clear();

                                            if (tmp.value != null)
                                            {
                                                // Walks the structure from the root list to sub
                                                // lists, then to child entries, then to their
                                                // properties. An entry whose value is null or not
                                                // valid is skipped at each level.
                                                foreach (ObisObj sublist in ((ObisList)tmp.value).ElementList.Values)
                                                {
                                                    if (sublist.value != null)
                                                    {
                                                        if (sublist.ValueIsValid)
                                                        {
                                                            foreach (ObisObj ChildData in ((ObisList)sublist.value).ElementList.Values)
                                                            {
                                                                if (ChildData.value != null)
                                                                {
                                                                    if (ChildData.ValueIsValid)
                                                                    {
                                                                        // One node is built per child entry and filled from
                                                                        // its properties by their obis number. A property
                                                                        // whose conversion throws is skipped, and the other
                                                                        // properties still apply.
                                                                        var childNode = new PlcNodeChild();
                                                                        foreach (ObisObj PropoertyObj in ((ObisList)ChildData.value).ElementList.Values)
                                                                        {
                                                                            try
                                                                            {
                                                                                switch (PropoertyObj.path.obisNr)
                                                                                {
                                                                                    case "0x81040E0601FF":
                                                                                        if (PropoertyObj.ValueIsValid)
                                                                                        {
                                                                                            // The "0x" prefix is removed, so NodeId and
                                                                                            // ParentNodeId are stored without it and used as
                                                                                            // TopoList keys in that form.
                                                                                            childNode.DeviceSerialNumber = PropoertyObj.value.ToString().Replace("0x", "");
                                                                                        }
                                                                                        break;
                                                                                    case "0x81040E0602FF":
                                                                                        if (PropoertyObj.ValueIsValid)
                                                                                        {
                                                                                            childNode.NodeId = PropoertyObj.value.ToString().Replace("0x", "");
                                                                                        }
                                                                                        break;
                                                                                    case "0x81040E0603FF":
                                                                                        if (PropoertyObj.ValueIsValid)
                                                                                        {
                                                                                            childNode.ParentNodeId = PropoertyObj.value.ToString().Replace("0x", "");
                                                                                        }
                                                                                        break;
                                                                                    case "0x8181C78204FF":
                                                                                        if (PropoertyObj.ValueIsValid)
                                                                                        {
                                                                                            childNode.ServerId = PropoertyObj.value.ToString().Replace("0x", "");
                                                                                        }
                                                                                        break;
                                                                                    case "0x81040E0606FF": //Status
                                                                                        {
                                                                                            if (PropoertyObj.ValueIsValid)
                                                                                            {
                                                                                                // Turns the status value into a binary string of
                                                                                                // exactly 33 digits, grouped in fours from the low
                                                                                                // end. Example: a uint32 value 5 gives "101", which
                                                                                                // is padded to 30 zeros plus "101" and ends as "0
                                                                                                // 0000 0000 0000 0000 0000 0000 0000 0101".
                                                                                                string hexVal = PropoertyObj.value.ToString();
                                                                                                if (PropoertyObj.type == "uint64")
                                                                                                {
                                                                                                    // uint64 values go through
                                                                                                    // Converter.HexStringToULong; Convert.ToInt64 throws
                                                                                                    // above Int64.MaxValue, and the catch below then
                                                                                                    // leaves the status unset. Other types use
                                                                                                    // Convert.ToUInt32 on the string as it is.
                                                                                                    UInt64 value1 = Converter.HexStringToULong(hexVal);
                                                                                                    Int64 iValue1 = Convert.ToInt64(value1);
                                                                                                    outStr = Convert.ToString(iValue1, 2);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    UInt32 value1 = Convert.ToUInt32(hexVal);
                                                                                                    outStr = Convert.ToString(value1, 2);
                                                                                                }
                                                                                                // Shorter strings are padded with zeros on the left;
                                                                                                // longer ones keep only their lowest 33 digits.
                                                                                                if (outStr.Length < 33)
                                                                                                {
                                                                                                    outStr = outStr.PadLeft(33, '0');
                                                                                                }
                                                                                                if (outStr.Length > 33)
                                                                                                {
                                                                                                    outStr = outStr.Substring(outStr.Length - 33, 33);
                                                                                                }
                                                                                                // Reversing makes the grouping start at the lowest
                                                                                                // bit. After the second reversal, the single
                                                                                                // leftover digit becomes the leftmost group.
                                                                                                outStr = Converter.StringReverse(outStr);
                                                                                                string outStr1 = "";
                                                                                                for (int i = 0; i < outStr.Length; i += 4)
                                                                                                {
                                                                                                    if (i > 0)
                                                                                                    {
                                                                                                        outStr1 += " ";
                                                                                                    }
                                                                                                    int length1 = 4;
                                                                                                    // The last group can be short: 33 digits give eight
                                                                                                    // groups of four and one group of one.
                                                                                                    if (outStr.Length < i + length1)
                                                                                                    {
                                                                                                        length1 = outStr.Length - i;
                                                                                                    }
                                                                                                    outStr1 += outStr.Substring(i, length1);
                                                                                                }
                                                                                                outStr1 = Converter.StringReverse(outStr1);
                                                                                                childNode.StatusBitsFormatted = outStr1;
                                                                                            }
                                                                                        }
                                                                                        break;
                                                                                    case "0x81040E0607FF":
                                                                                        if (PropoertyObj.ValueIsValid)
                                                                                        {
                                                                                            // First and last contact are kept both as the raw
                                                                                            // uint value and as a DateTime from
                                                                                            // Converter.UintUTCToDateTime.
                                                                                            childNode.FirstContact = Convert.ToUInt32(PropoertyObj.value);
                                                                                            childNode.FirstContactDt = Converter.UintUTCToDateTime(childNode.FirstContact);
                                                                                        }
                                                                                        break;
                                                                                    case "0x81040E0708FF":
                                                                                        if (PropoertyObj.ValueIsValid)
                                                                                        {
                                                                                            childNode.LastContact = Convert.ToUInt32(PropoertyObj.value);
                                                                                            childNode.LastContactDt = Converter.UintUTCToDateTime(childNode.LastContact);
                                                                                        }
                                                                                        break;
                                                                                    case "0x81040E0709FF":
                                                                                        if (PropoertyObj.ValueIsValid)
                                                                                        {
                                                                                            childNode.ComQuality = Convert.ToUInt32(PropoertyObj.value);
                                                                                        }
                                                                                        break;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {

                                                                            }
                                                                        }
                                                                        // Only nodes with a non-empty ServerId are kept. For
                                                                        // a repeated NodeId, the first node wins and later
                                                                        // ones are dropped.
                                                                        if (childNode.ServerId != "")
                                                                        {
                                                                            bool bHasVal = TopoList.ContainsKey(childNode.NodeId);
                                                                            if (!bHasVal)
                                                                            {
                                                                                TopoList.Add(childNode.NodeId, childNode);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Second pass: a node whose parent id converts to 1
                                            // becomes a root in PlcTree. Every node is also filed
                                            // by the second-lowest byte of its numeric node id.
                                            foreach (var childTopo in TopoList.Values)
                                            {
                                                if (Converter.HexStringToULong(childTopo.ParentNodeId) == 1)
                                                {
                                                    TopoList.PlcTree.Add(childTopo.NodeId, childTopo);
                                                }
                                                // If HexStringToUInt returns 0x0305 for the NodeId,
                                                // the level is (0x0305 & 0xFF00) >> 8 = 3, so the
                                                // node goes to Level03. Levels outside 2 to 7 stay
                                                // only in TopoList.
                                                var level = (Converter.HexStringToUInt(childTopo.NodeId) & 0xFF00) >> 8;
                                                switch (level)
                                                {
                                                    case 2:
                                                        TopoList.Level02.Add(childTopo.NodeId, childTopo);
                                                        break;
                                                    case 3:
                                                        TopoList.Level03.Add(childTopo.NodeId, childTopo);
                                                        break;
                                                    case 4:
                                                        TopoList.Level04.Add(childTopo.NodeId, childTopo);
                                                        break;
                                                    case 5:
                                                        TopoList.Level05.Add(childTopo.NodeId, childTopo);
                                                        break;
                                                    case 6:
                                                        TopoList.Level06.Add(childTopo.NodeId, childTopo);
                                                        break;
                                                    case 7:
                                                        TopoList.Level07.Add(childTopo.NodeId, childTopo);
                                                        break;
                                                }
                                            }

                                            // Third pass: each non-root node is linked to its
                                            // parent when the parent's NodeId is present. A node
                                            // whose parent is missing stays unlinked but remains
                                            // in TopoList and in its level list.
                                            foreach (var childTopo in TopoList.Values)
                                            {
                                                if (Converter.HexStringToULong(childTopo.ParentNodeId) != 1)
                                                {
                                                    bool bHasVal = TopoList.ContainsKey(childTopo.ParentNodeId);
                                                    if (bHasVal)
                                                    {
                                                        // Links both ways: the child points to its parent,
                                                        // and the parent's NodeList gains the child under
                                                        // its NodeId.
                                                        childTopo.ParentNode = TopoList[childTopo.ParentNodeId];
                                                        TopoList[childTopo.ParentNodeId].NodeList.Add(childTopo.NodeId, childTopo);
                                                    }
                                                }
                                            }
                                            // Shows the "please wait" text. Refresh repaints
                                            // immediately, before the window opens or the file is
                                            // saved.
                                            setState(eResponseState.READING_OK_PROCESSING);
                                            timeOnFinished = DateTime.Now;
                                            // Closes the root element, completing the XML document
                                            // in the temp file.
                                            this.SaveToFile("</PLCTopo>", tmpFilePath);
                                            this.Refresh();
                                            MUC_Device lastMUC;
                                            // In file mode, the server ID shown comes from the
                                            // file header and not from the connected device.
                                            if (this.radioButtonReadFromFile.Checked)
                                            {
                                                lastMUC = this.MUC_ref_offline;
                                            }
                                            else
                                            {
                                                lastMUC = this.MUC_ref;
                                            }
                                            if (!this.isAutoremote)
                                            {
                                                // Closing this window hides the counter and returns
                                                // to IDLE through TopoDisplayer_FormClosed.
                                                var form = new DisplayPlcTopo(TopoList, lastMUC.ServerID);
                                                form.FormClosed += new FormClosedEventHandler(TopoDisplayer_FormClosed);
                                                form.Show();
                                            }
                                            else
                                            {
                                                // The remote save names the file with the current
                                                // time, device type and server ID and places it in
                                                // path. Any failure of the move reports "Error".
                                                string fileName = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_PLCTopo_" + MUC_ref.DeviceType + "_" + MUC_ref.ServerID;
                                                bool saveresult = true;
                                                try
                                                {
                                                    var fullFilename = System.IO.Path.Combine(path, fileName + ".xml");
                                                    saveRawData(fullFilename);                                                        
                                                }
                                                catch
                                                {
                                                    saveresult = false;
                                                }
                                                if (saveresult)
                                                {
                                                    SendARCCmdsToARCCtrl(new object[] { this, "OK" });
                                                }
                                                else
                                                {
                                                    SendARCCmdsToARCCtrl(new object[] { this, "Error" });
                                                }
                                            }
                                            this.InputEnable(true);
                                            // READING_OK hides the progress bar. methode checks
                                            // for this state to decide whether a file was read
                                            // completely.
                                            setState(eResponseState.READING_OK);
                                            // Handlers are called directly on this thread with
                                            // step 1.
                                            if (onReadComplete != null)
                                            {
                                                onReadComplete(1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // No usable root list: the read ends, the counter value
                                        // resets, input is enabled, and a remote caller receives
                                        // "EMPTY".
                                        this.Status = eState.IDLE;
                                        this.msgCounter = 0;
                                        this.InputEnable(true);
                                        setState(eResponseState.READING_ERROR);
                                        if (this.isAutoremote)
                                        {
                                            SendARCCmdsToARCCtrl(new object[] { this, "EMPTY" });
                                        }
                                    }
                                    break;

                                // Write responses: on a successful parse, the write result is
                                // checked, input is enabled again and OnWriteComplete handlers
                                // run.
                                case eResponseState.WRITING:
                                    {
                                        state = false;
                                        state = ParserObj.ParseWithSearchList(msgJobHandled.XSmlResDoc, RequestTID_ref);
                                        if (state)
                                        {
                                            this.Status = eState.DATA_READY;
                                            bool success = this.CheckWriteResponse(ParserObj);
                                            this.InputEnable(true);
                                            if (onWriteComplete != null)
                                            {
                                                onWriteComplete();
                                            }
                                        }

                                    }
                                    break;
                            }
                        }
                        break;

                        // A timeout message only marks the page idle. State and status text are
                        // set by onTimeoutOccored.
                        case eCommandID.CMD_UCtrlPageTimeout:
                        this.Status = eState.IDLE;
                        break;
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Records the new state, keeping the last different one in State_Prev, then updates the
        /// progress bar and the status text and colour. Calling it with the current state only
        /// redraws these, which switchToLanguage relies on.
        /// </summary>
        private void setState(eResponseState state)
        {
            // Only a real change updates State_Prev, so repeated Timeout calls still remember the
            // step that was active before the timeout.
            if (State != state)
            {
                State_Prev = State;
            }
            State = state;

            Color color = Color.Black;
            Color colorOK = Color.DarkGreen;
            Color colorFail = Color.DarkRed;

            // The marquee bar is visible only while reading or processing; every other state hides
            // it.
            switch (state)
            {
                case eResponseState.IDLE:
                    this.progressBar1.Visible = false;
                    break;
                case eResponseState.READING:               
                    this.progressBar1.Visible = true;
                    break;
                case eResponseState.READING_OK_PROCESSING:               
                    this.progressBar1.Visible = true;
                    break;
                case eResponseState.READING_OK:
                    this.progressBar1.Visible = false;
                    break;
                case eResponseState.READING_ERROR:
                    this.progressBar1.Visible = false;
                    break;
                case eResponseState.FILE_SAVED:
                    this.progressBar1.Visible = false;
                    break;
                case eResponseState.Timeout:
                    this.progressBar1.Visible = false;
                    break;
                default:               
                    this.progressBar1.Visible = false;
                    break;
            }
            

            // Text is set only for DE and EN; for any other language ID the label keeps its
            // previous text. IDLE and unlisted states clear the label.
            switch (CurrentLanguageID)
            {
                case "DE":
                    {
                        switch (state)
                        {
                            case eResponseState.IDLE:
                            default:
                                this.labelStatus.Text = "";
                                break;
                            case eResponseState.READING:
                                this.labelStatus.Text = "Lese PLC Topologie...";
                                this.labelStatus.ForeColor = color;
                                break;
                            case eResponseState.READING_OK_PROCESSING:
                                this.labelStatus.Text = "PLC Topologie gelesen. Bitte warten...";
                                this.labelStatus.ForeColor = colorOK;
                                break;
                            case eResponseState.READING_OK:
                                this.labelStatus.Text = "PLC Topologie gelesen.";
                                this.labelStatus.ForeColor = colorOK;
                                break;
                            case eResponseState.READING_ERROR:
                                this.labelStatus.Text = "Keine Einträge vorhanden.";
                                this.labelStatus.ForeColor = colorFail;
                                break;
                            case eResponseState.FILE_SAVED:
                                this.labelStatus.Text = "Datei wurde gespeichert.";
                                this.labelStatus.ForeColor = colorOK;
                                break;
                            case eResponseState.Timeout:
                                this.labelStatus.Text = "Timeout ausgelöst! Sie können warten oder abbrechen.";
                                this.labelStatus.ForeColor = colorFail;
                                break;
                        }
                    }
                    break;
                case "EN":
                    {
                        switch (state)
                        {
                            case eResponseState.IDLE:
                            default:
                                this.labelStatus.Text = "";
                                break;
                            case eResponseState.READING:
                                this.labelStatus.Text = "Reading PLC topology...";
                                this.labelStatus.ForeColor = color;
                                break;
                            case eResponseState.READING_OK_PROCESSING:
                                this.labelStatus.Text = "PLC topology has been read. Please wait...";
                                this.labelStatus.ForeColor = colorOK;
                                break;
                            case eResponseState.READING_OK:
                                this.labelStatus.Text = "PLC topology has been read.";
                                this.labelStatus.ForeColor = colorOK;
                                break;
                            case eResponseState.READING_ERROR:
                                this.labelStatus.Text = "No entries found.";
                                this.labelStatus.ForeColor = colorFail;
                                break;
                            case eResponseState.FILE_SAVED:
                                this.labelStatus.Text = "File saved successfully.";
                                this.labelStatus.ForeColor = colorOK;
                                break;
                            case eResponseState.Timeout:
                                this.labelStatus.Text = "Timeout triggered! You can cancel or wait.";
                                this.labelStatus.ForeColor = colorFail;
                                break;
                        }
                    }
                    break;
            }

            // The label's width can change with its text, so it is centred again.
            setPosHorizontalCenter(panel1, labelStatus, labelStatus.Location.Y);
        }

        /// <summary>
        /// Closing the topology window ends the read cycle: the counter is hidden and the status
        /// cleared.
        /// </summary>
        private void TopoDisplayer_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.panelCountDesc.Visible = false;
            setState(eResponseState.IDLE);
        }

        /// <summary>
        /// Reapplies the component resources, then redraws the status text for the unchanged State
        /// in the new language.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            CommonResources.refreshComponentLanguages(this, null);
            setState(State);
        }

        public void resetChangedTags()
        {
            
        }

        /// <summary>
        /// Stores the requested values, then shows Read only when it is both allowed and requested.
        /// </summary>
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;

            if (IsWriteVisibleAllowed() && visible != false)
            {
                this.buttonRead.Visible = visible;
            }
            else
            {
                this.buttonRead.Visible = false;
            }

            // Read is enabled when allowed and requested. Otherwise it stays enabled in file mode,
            // since reading a file needs no device, and is disabled in device mode.
            if (IsWriteEnabledAllowed() && enabled == true)
            {
                this.buttonRead.Enabled = enabled;
            }
            else
            {
                if (radioButtonReadFromFile.Checked)
                {
                    this.buttonRead.Enabled = true;
                }
                else
                {
                    this.buttonRead.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Starts a new device read only when none is in progress, that is, when Status is
        /// DATA_READY, Timeout or IDLE.
        /// </summary>
        public override void refresh()
        {
            if (this.Status == eState.DATA_READY || this.Status == eState.Timeout || this.Status == eState.IDLE)
            {
                StatusTag.StatusTagChange(this);
                PLC_read();
            }
        }

        /// <summary>
        /// Writes an empty PLC_Topo element; no topology content is included.
        /// </summary>
        public void SaveXml(TextWriter tw)
        {            
            // Primary Node    
            tw.WriteLine("  <PLC_Topo>");
            tw.WriteLine("  </PLC_Topo>");
        }

        /// <summary>
        /// Writes the same empty element as SaveXml.
        /// </summary>
        public void ExportXml(TextWriter tw)
        {
            // Primary Node    
            tw.WriteLine("  <PLC_Topo>");
            tw.WriteLine("  </PLC_Topo>");
        }

        /// <summary>
        /// Read follows enable. Save is enabled only in device mode, with enable true and a temp
        /// file present.
        /// </summary>
        public void InputEnable(bool enable)
        {
            this.buttonRead.Enabled = enable;
            if (this.radioButtonReadFromDev.Checked)
            {
                if (enable)
                {
                    // After saveRawData has moved the file away, this keeps Save off until a new
                    // read recreates it.
                    if (File.Exists(tmpFilePath))
                    {
                        this.buttonSave.Enabled = enable;
                    }
                    else
                    {
                        this.buttonSave.Enabled = false;
                    }
                }
                else
                {
                    this.buttonSave.Enabled = false;
                }
            }
            else if (radioButtonReadFromFile.Checked)
            {
                this.buttonSave.Enabled = false;
            }
        }

        /// <summary>
        /// Marks the timeout and enables input again. State stays Timeout until a late response
        /// restores State_Prev in onWizardToUCtrlPage or a new read starts.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            this.Status = eState.Timeout;
            this.panelCountDesc.Visible = false;
            setState(eResponseState.Timeout);
            this.InputEnable(true);
        }

        /// <summary>
        /// Wraps SaveXml's output in a PANEL element with Type PLC_Topo.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"PLC_Topo\">");

            SaveXml(tw);

            tw.WriteLine("</PANEL>");
        }


        /// <summary>
        /// Marks the page as imported and parses xml with no resolver, so external resources it
        /// references are not loaded. Malformed xml throws from LoadXml to the caller.
        /// </summary>
        public override void LoadData(string xml)
        {
            this.IsImported = true;
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            XmlNodeList PLC_Topo = doc.GetElementsByTagName("PLC_Topo");
        }

     

        #region ControlEvents

        /// <summary>
        /// Keeps the title centred whenever its text changes, for example on a language switch.
        /// </summary>
        private void label1_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, this.label1);
        }
        /// <summary>
        /// Reapplies the language to the page info and zeroes both the counter and its label.
        /// </summary>
        private void resetGuiObjects()
        {
            ((UsCtrlInfo)uCtrlInfo).switchToLanguage(true);
            
            labelCounter.Text = "00000";
            msgCounter = 0;
        }



        /// <summary>
        /// Runs on the worker thread that doAction starts with the chosen file name. It reads the
        /// header into MUC_ref_offline and replays each SmlFile child as a finished, file-sourced
        /// response handled on the UI thread. If any step throws, if State is not READING_OK at the
        /// end, or if the device type is UNKNOWN and the server ID is null or empty, the error
        /// branch reports the file as unreadable.
        /// </summary>
        private void methode(Object parameter)
        {
            try
            {
                var generator = new RequestGenerator();
                TID_List reqTIDs = null;
                if (MUC_ref.DeviceType == eDeviceType.ORIGA_DC_DEVICE)
                {
                    var tmpSL = ParserObj.BuildReadDcPlcTopoSearchList();
                    ParserObj.SetSearchList(tmpSL);
                }
                else
                {
                    var tmpSL = ParserObj.BuildReadDcPlcTopoSearchList();
                    ParserObj.SetSearchList(tmpSL);
                }
                var docS = new XmlDocument();
                docS.XmlResolver = null;
                // The file is loaded with no resolver, and the root's direct children are scanned
                // in document order.
                docS.Load((String)parameter);
                // Starts from a new device description, so no value from an earlier file carries
                // over.
                MUC_ref_offline = new MUC_Device();
                foreach (XmlNode parentNode in docS.DocumentElement.ChildNodes)
                {
                    if (parentNode.Name == "MucDevType")
                    {
                        if (parentNode.Attributes != null)
                        {
                            foreach (XmlAttribute a in parentNode.Attributes)
                            {
                                if (a.Name == "Type")
                                {
                                    // Enum.Parse throws for a name that is not in eDeviceType,
                                    // which ends in the error dialog.
                                    MUC_ref_offline.DeviceType = (eDeviceType)System.Enum.Parse(typeof(eDeviceType), a.Value);
                                    break;
                                }
                            }
                        }
                    }
                    else if (parentNode.Name == "MucServerID")
                    {
                        if (parentNode.Attributes != null)
                        {
                            foreach (XmlAttribute a in parentNode.Attributes)
                            {
                                if (a.Name == "Type")
                                {
                                    MUC_ref_offline.ServerID = a.Value;
                                    break;
                                }
                            }
                        }
                    }
                    else if (parentNode.Name == "SmlFile" && parentNode.ChildNodes != null)
                    {
                        // TIDs are built once, at the first SmlFile child, from the server ID read
                        // so far. This is why the header, which CreateTMPFolderIfNecessary writes
                        // first, must come before the stored responses.
                        if (reqTIDs == null)
                        {
                            generator.Build_PlcTopoRead_Request(MUC_ref_offline.ServerID, MUC_ref_offline.Username, MUC_ref_offline.Password, out reqTIDs);
                            this.RequestTID_ref = reqTIDs;
                        }


                        var doc = new XmlDocument();
                        doc.LoadXml(parentNode.OuterXml);

                        // Each stored response is wrapped as a handled MsgJob with status Done and
                        // ReadSource FILE, so onWizardToUCtrlPage processes it like a device
                        // response.
                        var msg = new Msg(eCommandID.CMD_UCtrlPageWrite);
                        msg.userCtrlPage = this;
                        DeviceJob devJob = new DeviceJob(pageID + "R", "R", this);
                        devJob.RootMsgReference = msg;
                        MsgJob msgJob = new MsgJob(CommonResources.GenerateId(6), this, RequestTID_ref);
                        msgJob.ReadSource = eReadSource.FILE;
                        msgJob.expectedRspVariant = CommonResources.eExpectedRspVariant.UnknownRspCount;
                        msgJob.expectedRspCount = 20;
                        msgJob.setXSmlResDoc(doc);
                        msgJob.current_status = DeviceStatusId.Done;
                        msgJob.lastXSMLRspMsgCount = msgJob.getXSMLRspMsgCount();

                        devJob.addMsgJob(msgJob);
                        msg.deviceJob = devJob;

                        MethodInvoker methodBuildReqDoc = delegate
                        {
                            this.onWizardToUCtrlPage(msg);
                        };
                        // Invoke blocks until the UI thread has handled the message, so State is
                        // current for the next node. After a complete parse State is READING_OK,
                        // and later SmlFile nodes match no case there.
                        this.Invoke(methodBuildReqDoc);                                                 
                    }
                }
                // A file without a complete topology leaves State at READING, and throwing sends
                // it to the error dialog.
                if(State != eResponseState.READING_OK)
                {
                    throw new Exception();
                }
                if(MUC_ref_offline.DeviceType == eDeviceType.UNKNOWN)
                {
                    if(MUC_ref_offline.ServerID == null || MUC_ref_offline.ServerID.Length == 0)
                    {
                        throw new Exception();
                    }
                }


            }
            catch
            {
                // UI updates and the message box run through Invoke, because this catch runs on
                // the worker thread.
                MethodInvoker methodError = delegate
                {
                    setState(eResponseState.READING_ERROR);
                    this.resetGuiObjects();
                    this.InputEnable(true);

                    // The English text is also used for any language other than DE.
                    switch (CurrentLanguageID)
                    {
                        case "EN":
                        default:
                            {
                                var top = new Form(){TopMost = true};
                                MessageBox.Show(top, "Reading error:\r\n\r\nThe file could not be evaluated!\r\nMaybe it is not a valid XML-PLC-topology file.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                        case "DE":
                            {
                                var top = new Form(){TopMost = true};
                                MessageBox.Show(top, "Lesefehler:\r\n\r\nDie Datei konnte nicht ausgewertet werden!\r\nEventuell ist sie keine gültige XML-PLC-Topologie-Datei.", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                    }
                };
                this.Invoke(methodError);
            }
        }

        /// <summary>
        /// A manual read clears the remote flag, so a successful read opens the display window.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            isAutoremote = false;
            doAction();
        }

        /// <summary>
        /// Device mode sends the request at once. File mode asks for a file and reads it on a
        /// worker thread, so the UI keeps running while each response is replayed through Invoke;
        /// cancelling the dialog changes nothing.
        /// </summary>
        private void doAction()
        {
            if (radioButtonReadFromDev.Checked)
            {
                PLC_read();
                InputEnable(false);
                resetGuiObjects();
            }
            else if (radioButtonReadFromFile.Checked)
            {

                var openFileDialog = new OpenFileDialog();
                openFileDialog.Title = Languages.FileDialogTitle_Open();
                openFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                openFileDialog.RestoreDirectory = true;
                openFileDialog.DefaultExt = "xml";
                openFileDialog.AddExtension = true;
                openFileDialog.Filter = Languages.FileDialogFilterXML();
                var top = new Form(){TopMost = true};
                if (openFileDialog.ShowDialog(top) == DialogResult.OK)
                {
                    this.InputEnable(false);
                    this.resetGuiObjects();
                    this.panelCountDesc.Visible = true;
                    this.setState(eResponseState.READING);
                    // The file name is passed as the thread's start parameter, and methode casts
                    // it back to a string.
                    ParameterizedThreadStart pts = new ParameterizedThreadStart(methode);
                    this.thread = new Thread(pts);
                    this.thread.Start(openFileDialog.FileName);
                }
            }
        }
        /// <summary>
        /// With no device connected, switching to file mode enables Read. With a device connected,
        /// the button is left as it is.
        /// </summary>
        private void radioButtonReadFromFile_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonReadFromFile.Checked && !CommonResources.Device_Connected)
            {
                buttonRead.Enabled = true;
            }
        }
        /// <summary>
        /// With no device connected, switching to device mode disables Read.
        /// </summary>
        private void radioButtonReadFromDev_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonReadFromDev.Checked && !CommonResources.Device_Connected)
            {
                buttonRead.Enabled = false;
            }
        }
        /// <summary>
        /// Opens the save dialog, which moves the temp file to the chosen name.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            saveFileDialog(tmpFilePath);
        }

        #endregion // ControlEvents
    }
}
