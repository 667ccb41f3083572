/*
 * Routes SML device traffic between the GUI, one UpdateHandler worker per job, and the transport
 * and cache nodes. OnRecvMsg dispatches on CommandID. Discovery and timer commands create or reuse
 * an UpdateHandler keyed by the job ID. Read requests walk a DeviceJob's unsent MsgJobs and send
 * each one over modem, IPT or LAN to "MsgHandler", or fetch it from the cache via "LogHandler".
 * Incoming SML data is parsed, matched back to its job by transaction ID, and raised to the GUI
 * event. Both paths share deviceJobs and updateHandlers. UpdateHandler reports return through
 * postMsg, and a finished MsgJob re-posts a read request through msgCtrl so that remaining
 * requests go out one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using CommonData;
using SMLInteropt;
using System.Xml.Serialization;
using System.IO;

using System.Xml;

namespace MUCcontrol_DeviceHandler
{
    /// <summary>
    /// A message node that holds the job and handler registries and turns GUI, timer and device
    /// messages into outgoing SML requests, cache calls or GUI notifications.
    /// </summary>
    public class DeviceHandler : MsgNode
    {
        /// <summary>
        /// Signature of the event through which every GUI-bound message leaves this node.
        /// </summary>
        public delegate void OnDevHandlerToGUIDelegate(Msg msg);

        /// <summary>
        /// Registry of jobs keyed by DeviceJob.Id. It is not created in the constructor, so it must
        /// be assigned before the first message arrives; otherwise every lookup throws, and the
        /// exception is absorbed by the surrounding catch.
        /// </summary>
        public Dictionary<string, DeviceJob> deviceJobs;
        /// <summary>
        /// One running UpdateHandler per job. The key is the handler's Address, which is the job ID
        /// passed to its constructor, so a lookup by DeviceJob.Id finds it.
        /// </summary>
        public Dictionary<string, UpdateHandler> updateHandlers;
        /// <summary>
        /// Used only to re-post the follow-up read request after a response completes a MsgJob, so
        /// the request re-enters the message flow instead of recursing here.
        /// </summary>
        private MsgController msgCtrl;
        /// <summary>
        /// Rolling transaction counter shared by all jobs and kept between calls; the wrap step
        /// keeps it in 0..254.
        /// </summary>
        private long transActionIdIncrement;
        public event OnDevHandlerToGUIDelegate onDevHandlerToGUIDelegate;
        /// <summary>
        /// Parser for incoming response data; it is swapped for a fresh instance whenever
        /// CommonResources.RENEW_SML_PARSER is raised.
        /// </summary>
        private SML smlBiblio;
        /// <summary>
        /// Separate parser used only to log outgoing swMsgSendReceive data in debug mode, so it
        /// does not share state with the response parser.
        /// </summary>
        private SML sml_debug_upload;
        /// <summary>
        /// Chooses the transport command for every send; with any value other than MODEM, IPT or
        /// LAN, the send cases build no message and nothing goes out.
        /// </summary>
        public eConnectionSource ConnectionType;

        /// <summary>
        /// Creates both parsers and an empty handler map; deviceJobs is left for the caller to
        /// supply.
        /// </summary>
        public DeviceHandler(string _addr, MsgController msgCtrl, DrateNex.MessageHandler msgHandler)
            : base(_addr)
        {
            this.msgCtrl = msgCtrl;
            this.smlBiblio = new SML();
            this.sml_debug_upload = new SML();
            this.updateHandlers = new Dictionary<string, UpdateHandler>();
        }

        /// <summary>
        /// Callback attached to each UpdateHandler's onToUpperInstanceDelegate. It finds the job by
        /// the reporting handler's address; if no job is stored under that address, the report is
        /// dropped. Listed report commands are given the GUI references of the job's root message
        /// and raised to the GUI. Every other command is posted back to this node's own address for
        /// normal dispatch.
        /// </summary>
        public void postMsg(Msg msg)
        {
            try
            {
                // msg.updateHandler must hold an UpdateHandler; a null or other type throws, and
                // the catch below drops the message.
                UpdateHandler uH = (UpdateHandler)msg.updateHandler;
                DeviceJob dev;
                // The handler's Address equals its job ID, so this finds the job that created the
                // handler.
                if (this.deviceJobs.TryGetValue(uH.Address, out dev))
                {
                    switch (msg.CommandID)
                    {
                        // Responses and upload progress reports that need no further handling here
                        // go straight to the GUI.
                        case eCommandID.CMD_MSGS_OUT_UPDATED_CFGTIMES_BILDS:
                        case eCommandID.CMD_MSGS_OUT_READ_SML_RSP:
                        case eCommandID.CMD_MSGS_OUT_READ_SMLEX_RSP:
                        case eCommandID.CMD_MSGS_OUT_READ_STUBBORN_SMLEX_RSP:
                        case eCommandID.CMD_MSGS_OUT_SET_SML_RSP:
                        case eCommandID.CMD_MSGS_OUT_SET_SMLEX_RSP:
                        case eCommandID.CMD_MSGS_OUT_SET_STUBBORN_SMLEX_RSP:
                        case eCommandID.CMD_MSGS_OUT_START_DISCOVERY_RSP:
                        case eCommandID.TIMER_CMD_MSGS_OUT_UPDATED_CFGTIMES_BILDS:
                        // a file upload's reports (the job holds the update handler's counters)
                        case eCommandID.hwMsgFileSQReady:
                        case eCommandID.hwMsgsmlFileReadFailure:
                        case eCommandID.hwMsgFileSQAvailable:
                        case eCommandID.hwMsgRefreshIMageInProgress:
                        case eCommandID.hwMsgUploadCompleted:
                        case eCommandID.hwMsgUploadAbortedFiveResp:
                            {
                                // RootMsgReference is the message that started the job; copying
                                // its wizard, station point, page and job sends the report to the
                                // GUI target that asked for it.
                                Msg storedIMsgReference = (Msg)dev.RootMsgReference;
                                msg.wizard = storedIMsgReference.wizard;
                                msg.stationPoint = storedIMsgReference.stationPoint;
                                msg.userCtrlPage = storedIMsgReference.userCtrlPage;
                                msg.deviceJob = storedIMsgReference.deviceJob;
                                OnDevHandlerToGUI(msg);
                                break;
                            }
                        default:
                            {
                                // Re-queued on this node instead of handled inline, so it is
                                // processed later by OnRecvMsg on this node's own message flow.
                                PostMsg(msg, this.Address);
                            }
                            break;
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Central dispatcher for every message addressed to this node. The outer catch absorbs any
        /// exception, so a failing case ends handling of that one message without affecting later
        /// ones.
        /// </summary>
        public override void OnRecvMsg(Msg msg)
        {
            try
            {
                // Both parsers are replaced together and the flag is cleared, so each raise of the
                // flag causes exactly one renewal, on the next message received.
                if (CommonResources.RENEW_SML_PARSER)
                {
                    this.smlBiblio = new SML();
                    this.sml_debug_upload = new SML();
                    CommonResources.RENEW_SML_PARSER = false;
                }

                switch(msg.CommandID)
                {
                    // The GUI gets the received message itself, with its own wizard, page and job
                    // references unchanged.
                    case eCommandID.CMD_MSGS_IN_RSP_WIZARD_CLOSE:                            
                        Msg umsg1 = new Msg(eCommandID.CMD_MSGS_IN_RSP_WIZARD_CLOSE);
                        umsg1.SourceAddr = this.Address;
                        umsg1.wizard = msg.wizard;
                        umsg1.userCtrlPage = msg.userCtrlPage;
                        umsg1.deviceJob = msg.deviceJob;
                        OnDevHandlerToGUI(msg);
                        break;
                    // Closing a wizard stops and removes every update handler, not only the one of
                    // the closing job. Jobs sharing the closing job's page or wizard are also
                    // removed when DoAlsoCloseWizard is set. A job cancelled in the main window's job
                    // grid ends the same way (its Clear takes its row from the grid).
                    case eCommandID.Cmd_UC_Api_Cancel:
                    case eCommandID.CMD_WIZ_INN_CLOSE:
                        {
                            // Built with the closing wizard and page, though only the job cleanup
                            // below acts on this message.
                            Msg wCloseMsg = new Msg(eCommandID.CMD_WIZ_OUT_CLOSE);
                            wCloseMsg.SourceAddr = this.Address;
                            wCloseMsg.wizard = msg.wizard;
                            wCloseMsg.userCtrlPage = msg.userCtrlPage;
                            string oid = msg.sData;
                            // Nothing is stopped or removed unless the closing job is registered;
                            // a close for an unknown job is ignored.
                            if (this.deviceJobs.ContainsKey(((DeviceJob)msg.deviceJob).Id))
                            {
                                // The loop works on a copy of the values because it removes
                                // entries from deviceJobs, and changing a Dictionary while
                                // enumerating it throws.
                                foreach (DeviceJob d in new List<DeviceJob>(this.deviceJobs.Values))
                                {
                                    UpdateHandler uH;
                                    if (this.updateHandlers.TryGetValue(d.Id, out uH))
                                    {
                                        // Unhooking postMsg first means a stopping handler's late
                                        // reports no longer reach this node.
                                        uH.onToUpperInstanceDelegate -= new UpdateHandler.OnToUpperInstanceDelegate(postMsg);
                                        uH.Dispose();
                                        uH.Stop();
                                        this.updateHandlers.Remove(d.Id);
                                    }
                                    // Reference comparison: the closing job itself is skipped here
                                    // and cleared after the loop.
                                    if (d != (DeviceJob)msg.deviceJob)
                                    {
                                        // A job is related when it points to the same non-null
                                        // page or wizard as the closing job; jobs with null
                                        // references never match.
                                        if ((d.PageReference != null && d.PageReference == ((DeviceJob)msg.deviceJob).PageReference) 
                                            || (d.WizardReference != null && d.WizardReference == ((DeviceJob)msg.deviceJob).WizardReference))
                                        {
                                            // The flag is read from the closing job, not from the
                                            // related one, so one setting decides for the whole
                                            // group.
                                            if (((DeviceJob)msg.deviceJob).DoAlsoCloseWizard)
                                            {
                                                d.Clear();
                                                this.deviceJobs.Remove(d.Id);
                                            }
                                        }
                                    }
                                }
                                ((DeviceJob)msg.deviceJob).Clear();
                                // The closing job is always cleared and removed last, after its
                                // handler and any related jobs.
                                this.deviceJobs.Remove(((DeviceJob)msg.deviceJob).Id);
                            }
                        }
                        break;

                    // Incoming hardware commands, silence-timer requests and discovery starts all
                    // go to the job's UpdateHandler, which is created on first use.
                    case eCommandID.hwCmdIncomming:
                    case eCommandID.hwMsgReqSilenceTimer:
                    case eCommandID.CMD_WIZ_INN_RESTART_DISCOVERY:
                    case eCommandID.TIMER_INN_START_DISCOVERY:
                        {
                            UpdateHandler upH;
                            string discJobId = msg.sData;
                            DeviceJob dev1;
                            // Discovery always replaces any other stored job with the same ID, so
                            // the job is registered fresh with status loaded. The job itself may be
                            // stored already (the main window shares deviceJobs): it is not cleared.
                            if (this.deviceJobs.TryGetValue(((DeviceJob)msg.deviceJob).Id, out dev1))
                            {
                                if (dev1 != (DeviceJob)msg.deviceJob) dev1.Clear();
                                // The stored entry is removed even when it is this same job, so
                                // the Add below always runs.
                                this.deviceJobs.Remove(dev1.Id);
                            }
                            // After the removal above the ID is absent, so the job is always added
                            // here and its status set to WaitingForRsp.
                            if (!this.deviceJobs.ContainsKey(((DeviceJob)msg.deviceJob).Id))
                            {
                                this.deviceJobs.Add(((DeviceJob)msg.deviceJob).Id, (DeviceJob)msg.deviceJob);   
                                ((DeviceJob)msg.deviceJob).setStatus(DeviceStatusId.WaitingForRsp);
                            }
                            // A timer-started discovery throws away the running handler so that a
                            // new one is built below; the other commands reuse a running handler
                            // and keep its state.
                            if (msg.CommandID == eCommandID.TIMER_INN_START_DISCOVERY)
                            {
                                if (this.updateHandlers.TryGetValue(((DeviceJob)msg.deviceJob).Id, out upH))
                                {
                                    upH.onToUpperInstanceDelegate -= new UpdateHandler.OnToUpperInstanceDelegate(postMsg);
                                    upH.Dispose();
                                    upH.Stop();
                                    this.updateHandlers.Remove(((DeviceJob)msg.deviceJob).Id);
                                }
                            }
                            if(this.updateHandlers.TryGetValue(((DeviceJob)msg.deviceJob).Id, out upH))
                            {
                                // An existing handler receives the message on its own queue,
                                // addressed to its own address.
                                upH.PostMsg(msg, upH.Address);                                
                            }
                            else
                            {
                                // The job ID becomes the handler's Address and hence its
                                // dictionary key. postMsg is hooked before Start and before the
                                // first message, so the handler's reports have a receiver from the
                                // start.
                                upH = new UpdateHandler(((DeviceJob)msg.deviceJob).Id);
                                upH.onToUpperInstanceDelegate += new UpdateHandler.OnToUpperInstanceDelegate(postMsg);
                                upH.Start();
                                this.updateHandlers.Add(upH.Address, upH);
                                upH.PostMsg(msg, upH.Address);
                            }
                        }
                        break;

                    // Raw data to be sent for a job. It is wrapped in the command of the active
                    // transport and handed to "MsgHandler" with the job ID, address and port
                    // copied over.
                    case eCommandID.swMsgSendReceive:
                        Msg discMsgNew = null;
                        switch (ConnectionType)
                        {
                            case eConnectionSource.MODEM:
                                discMsgNew = new Msg(eCommandID.Cmd_ModemSendData);                               
                                break;
                            case eConnectionSource.IPT:
                                discMsgNew = new Msg(eCommandID.Cmd_IPTSendData);
                                break;
                            case eConnectionSource.LAN:
                                discMsgNew = new Msg(eCommandID.Cmd_LANSendData);
                                // Only LAN sends on this path set an internal message delay; modem
                                // and IPT keep the default.
                                discMsgNew.SMLInternMsgDelay = 20;
                                break;
                        }
                        if (discMsgNew != null)
                        {
                            // msg.deviceJob must be a DeviceJob; if it is null, reading Id throws
                            // and the whole message is dropped by the outer catch.
                            DeviceJob discDevJob = (DeviceJob)msg.deviceJob;
                            discMsgNew.SourceAddr = this.Address;
                            discMsgNew.IP = msg.IP;
                            discMsgNew.Port = msg.Port;
                            discMsgNew.JobId = discDevJob.Id;
                            discMsgNew.sData = msg.sData;
                            discMsgNew.dataBlock = msg.dataBlock;
                            // In debug mode the outgoing bytes are parsed back into SML XML and
                            // appended to the sniffer log, and with DEBUG_MODE_SAVETOFILE each
                            // document is also appended to a file. A failure on one document is
                            // ignored so the rest are still logged.
                            if (VersionInfo.DEBUG_MODE)
                            {
                                String reqS = Converter.UnsignedByteArrayToHexString(discMsgNew.dataBlock);

                                // Debug parsing of outgoing data is done with the parser's own
                                // debugging switched off.
                                this.sml_debug_upload.AllowDebugIfNecessary = false;
                                List<XmlDocument> list_debug = null;
                                sml_debug_upload.SmlFileParser(discMsgNew.dataBlock, discMsgNew.dataBlock.Length, out list_debug);
                                if (list_debug != null)
                                {
                                    foreach (XmlDocument doc in list_debug)
                                    {
                                        try
                                        {
                                            CommonResources.AppendSnifferReqMsgs(doc);
                                            if (VersionInfo.DEBUG_MODE_SAVETOFILE)
                                            {
                                                String pretty = SML.PrettyPrintXML(doc, System.Text.Encoding.Unicode);
                                                System.IO.StreamWriter tfile = new System.IO.StreamWriter("C:\\SmlFileParser_req.xml", true);
                                                tfile.Write(pretty + "\r\n");
                                                tfile.Close();
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                            // Sent only when a transport was chosen; otherwise the data is dropped
                            // silently.
                            PostMsg(discMsgNew, "MsgHandler");
                        }
                        break;

                    // A login for a new device is sent with no job ID. The delay is copied from
                    // the incoming message instead of being set per transport.
                    case eCommandID.CMD_DEV_INN_SEND_NEW_DEVICE_LOGIN:
                        Msg newDiscMsg = null;
                        switch (ConnectionType)
                        {
                            case eConnectionSource.MODEM:
                                newDiscMsg = new Msg(eCommandID.Cmd_ModemSendData);
                                break;
                            case eConnectionSource.IPT:
                                newDiscMsg = new Msg(eCommandID.Cmd_IPTSendData);
                                break;
                            case eConnectionSource.LAN:
                                newDiscMsg = new Msg(eCommandID.Cmd_LANSendData);
                                break;
                        }
                        if (newDiscMsg != null)
                        {
                            newDiscMsg.SourceAddr = this.Address;
                            newDiscMsg.sData = msg.sData;
                            newDiscMsg.IP = msg.IP;   // extra if it is a Mucs configuration device. In this case deviceJobs.tryGet will fail and DevHandler info not in UpdateHandler DeviceJob...
                            newDiscMsg.Port = msg.Port;
                            newDiscMsg.SMLInternMsgDelay = msg.SMLInternMsgDelay;
                            newDiscMsg.dataBlock = msg.dataBlock;
                            PostMsg(newDiscMsg, "MsgHandler");
                        }
                        break;

                    // Starts or continues a read or write for a job. It registers the job, then
                    // sends its unsent MsgJobs: one at a time for the step-by-step variant,
                    // otherwise all at once. Each request carries open and close transaction IDs
                    // from which the response is matched back to the job.
                    case eCommandID.CMD_MSGS_IN_READ_SML_REQ:
                        {
                            // Serves as a carrier for the job while the loop runs; only its
                            // deviceJob reference is set below.
                            Msg readMsg = new Msg(eCommandID.CMD_WIZ_OUT_CLOSE);
                            readMsg.SourceAddr = this.Address;
                            readMsg.wizard = msg.wizard;
                            readMsg.userCtrlPage = msg.userCtrlPage;

                            string oid = msg.sData;
                            DeviceJob dev = (DeviceJob)msg.deviceJob;

                            // Captured once before the loop; it decides whether the loop stops
                            // after the first request that is sent.
                            CommonResources.eMsgComVariant actualMsgComVariant = dev.msgComVariant;

                            // From any source other than "DevHandler", the stored job under this
                            // ID is replaced by the incoming one. From "DevHandler" a stored job
                            // is kept, and the incoming one is added only if none is stored.
                            string eh = msg.SourceAddr;
                            switch (eh)
                            {
                                case "DevHandler":
                                    break;
                                default:
                                    DeviceJob devOld;
                                    if (this.deviceJobs.TryGetValue(dev.Id, out devOld))
                                    {
                                        this.deviceJobs.Remove(devOld.Id);
                                    }
                                    break;
                            }
                            if (!this.deviceJobs.ContainsKey(dev.Id))
                            {
                                this.deviceJobs.Add(dev.Id, dev);
                            }
                            // A job with no requests and no responses counted is marked Done at
                            // once; any other job waits for responses.
                            if (dev.MsgReqCount == 0 && dev.MsgRspCount == 0)
                            {
                                dev.setStatus(DeviceStatusId.Done);
                            }
                            else
                            {
                                dev.setStatus(DeviceStatusId.WaitingForRsp);
                            }
                            // Rewinds the job's unhandled-job cursor so the loop below starts from
                            // the first unhandled MsgJob.
                            dev.resetSeeking_NextUnhandledIMsgJob();

                            bool goOn = true;
                            bool noRequest = false;
                            MsgJob mJob = null;
                            // The loop stops at the first MsgJob already sent or when none is
                            // left, so a repeated request never resends a job.
                            while ((mJob = dev.getNextUnhandledMsgJob()) != null && !mJob.AlreadySent)
                            {
                                // goOn turns false only after a step-by-step send; the next
                                // iteration then leaves the loop through the else branch.
                                if (goOn)
                                {
                                    // Marked before sending, so a job that fails to go out is
                                    // still not picked again by the loop condition.
                                    mJob.AlreadySent = true;
                                    readMsg.deviceJob = dev;
                                    // a job without a request (a wizard's dummy job) is done at once
                                    if (mJob.XSmlReqDoc == null || !mJob.XSmlReqDoc.HasChildNodes)
                                    {
                                        mJob.setStatus(DeviceStatusId.Done);
                                        noRequest = true;
                                        // Skips the transport code; noRequest makes the GUI
                                        // receive the done notification after the loop.
                                        continue;
                                    }

                                    // The source decides the path: CACHE asks the log handler, MUC
                                    // and any unlisted source send to the device, and FAKE, NONE
                                    // and USER only mark the job as sent.
                                    switch (mJob.ReadSource)
                                    {
                                        case eReadSource.CACHE:
                                            {
                                                Msg readMsgOutCacheReq = new Msg(eCommandID.Cmd_CacheFetch);
                                                readMsgOutCacheReq.SourceAddr = this.Address;

                                                // The job's own server ID is used with any "0x"
                                                // removed, for example "0x0A01" becomes "0A01".
                                                // Without one, the device's serverId is used
                                                // instead.
                                                string msgId = mJob.GetServerId();
                                                if (msgId != null)
                                                {
                                                    msgId = msgId.Replace("0x", "");
                                                }
                                                else
                                                {
                                                    msgId = dev.serverId;
                                                }


                                                readMsgOutCacheReq.sData = dev.serverId;     // only for Data-base access
                                                readMsgOutCacheReq.sData1 = msgId;           // only for Data-base access
                                                readMsgOutCacheReq.sData2 = dev.WizzardFunctionItemId;
                                                readMsgOutCacheReq.JobId = dev.Id;           // not for Data-base access
                                                readMsgOutCacheReq.msgJob = mJob;

                                                // The cached answer comes back later as
                                                // CMD_MSGS_IN_SET_SML_REQ with source CACHE and this
                                                // JobId.
                                                PostMsg(readMsgOutCacheReq, "LogHandler");
                                            }
                                            break;

                                        case eReadSource.MUC:
                                        default:    // the pages tag their reads and writes with why they happen
                                            {
                                                // Every transport gets the same maximum response
                                                // timeout, Timeout_All times Timeout_Factor, written
                                                // onto the job before sending.
                                                Msg readMsgOutReq = null;
                                                switch (ConnectionType)
                                                {
                                                    case eConnectionSource.MODEM:
                                                        readMsgOutReq = new Msg(eCommandID.Cmd_ModemSendData);
                                                        dev.ResponseTimeoutValue_Max = CommonResources.Timeout_All * CommonResources.Timeout_Factor;
                                                        break;
                                                    case eConnectionSource.IPT:
                                                        readMsgOutReq = new Msg(eCommandID.Cmd_IPTSendData);
                                                        dev.ResponseTimeoutValue_Max = CommonResources.Timeout_All * CommonResources.Timeout_Factor;
                                                        break;
                                                    case eConnectionSource.LAN:
                                                        readMsgOutReq = new Msg(eCommandID.Cmd_LANSendData);
                                                        dev.ResponseTimeoutValue_Max = CommonResources.Timeout_All * CommonResources.Timeout_Factor;
                                                        break;
                                                }
                                                if (readMsgOutReq != null)
                                                {
                                                    readMsgOutReq.SourceAddr = this.Address;
                                                    readMsgOutReq.JobId = dev.Id;
                                                    readMsgOutReq.IP = msg.IP;
                                                    readMsgOutReq.Port = msg.Port;           // extra if it is a Mucs configuration device. In this case deviceJobs.tryGet will fail and DevHandler info not in UpdateHandler DeviceJob...

                                                    Byte[] transActionId;
                                                    string transActionIdS;
                                                    // Advances the shared counter and wraps it from 255
                                                    // back to 0. The do-while repeats while the
                                                    // counter's bytes include ';', because ';' separates
                                                    // the ID parts and the response parser splits on it.
                                                    // A counter value whose byte equals ';' is therefore
                                                    // skipped.
                                                    do
                                                    {
                                                        transActionIdIncrement++;
                                                        if (transActionIdIncrement >= 255) transActionIdIncrement = 0;
                                                        transActionId = Converter.HexStringToByteArray(Converter.SLongToHexString(transActionIdIncrement));
                                                        transActionIdS = Converter.ByteArrayToString(transActionId);
                                                    } while (transActionIdS.IndexOf(';') > -1);
                                                    // The separator and the 'O'/'C' markers are single
                                                    // ASCII bytes placed between the ID parts.
                                                    byte sep = System.Convert.ToByte(';');
                                                    byte open = System.Convert.ToByte('O');
                                                    byte close = System.Convert.ToByte('C');

                                                    ArrayList idParts = new ArrayList();
                                                    Byte[] transactionid;
                                                    // Converted from the same counter value that was
                                                    // accepted by the loop above, so it holds no ';'
                                                    // byte.
                                                    transactionid = Converter.HexStringToByteArray(Converter.SLongToHexString(transActionIdIncrement));
                                                    Byte[] devJobId;
                                                    // The first two parts, the device job part and then
                                                    // the message job part, are the ones the response
                                                    // parser reads back as msgId and msgJobId to find
                                                    // this job again.
                                                    devJobId = Converter.HexStringToByteArray(Converter.SLongToHexString(dev.Id_PartOfSMLTID));
                                                    Byte[] msgJobId;
                                                    msgJobId = Converter.HexStringToByteArray(Converter.SLongToHexString(mJob.Id_PartOfSMLTID));
                                                    idParts.Add(devJobId);
                                                    idParts.Add(sep);
                                                    idParts.Add(msgJobId);
                                                    idParts.Add(sep);
                                                    idParts.Add(open);
                                                    idParts.Add(sep);
                                                    idParts.Add(transactionid);
                                                    // openId layout: device job part ; message job part
                                                    // ; O ; transaction; closeId is the same with C. The
                                                    // two IDs differ only in that marker.
                                                    byte[] openId = Converter.ConcateByteArrays(idParts);
                                                    idParts.Clear();
                                                    
                                                    idParts.Add(devJobId);
                                                    idParts.Add(sep);
                                                    idParts.Add(msgJobId);
                                                    idParts.Add(sep);
                                                    idParts.Add(close);
                                                    idParts.Add(sep);
                                                    idParts.Add(transactionid);
                                                    byte[] closeId = Converter.ConcateByteArrays(idParts);
                                                    idParts.Clear();
                                                    // The open ID is kept on the job as a "0x"-prefixed
                                                    // hex string for later matching of responses.
                                                    mJob.OpenReqId = "0x" + Converter.UnsignedByteArrayToHexString(openId);
                                                    ArrayList dataBlocks;
                                                    // The job builds the SML request bytes with the two
                                                    // IDs, and also returns the same data split into
                                                    // blocks for the transport.
                                                    readMsgOutReq.dataBlock = mJob.getSMLReqData(openId, closeId, out dataBlocks);
                                                    readMsgOutReq.dataBlocks = dataBlocks;
                                                    readMsgOutReq.SMLInternMsgDelay = dev.SML_File_Delay;
                                                    readMsgOutReq.sData = oid;
                                                    // The response timer is reset and armed before the
                                                    // send, so the timeout is measured from this
                                                    // request.
                                                    dev.resetResponseTimer();
                                                    dev.enableResponseTimer();
                                                    // Same debug logging as for outgoing raw data, but
                                                    // with a new parser for each request.
                                                    if (VersionInfo.DEBUG_MODE)
                                                    {
                                                        String reqS = Converter.UnsignedByteArrayToHexString(readMsgOutReq.dataBlock);

                                                        SML sml_debug;
                                                        sml_debug = new SML();
                                                        sml_debug.AllowDebugIfNecessary = false;
                                                        List<XmlDocument> list_debug = null;
                                                        sml_debug.SmlFileParser(readMsgOutReq.dataBlock, readMsgOutReq.dataBlock.Length, out list_debug);
                                                        if (list_debug != null)
                                                        {
                                                            foreach (XmlDocument doc in list_debug)
                                                            {
                                                                try
                                                                {
                                                                    CommonResources.AppendSnifferReqMsgs(doc);
                                                                    if (VersionInfo.DEBUG_MODE_SAVETOFILE)
                                                                    {
                                                                        string pretty = SML.PrettyPrintXML(doc, System.Text.Encoding.Unicode);
                                                                        System.IO.StreamWriter tfile = new System.IO.StreamWriter("C:\\SmlFileParser_req.xml", true);
                                                                        tfile.Write(pretty + "\r\n");
                                                                        tfile.Close();
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                    }

                                                    // Applies once per job: setting the delay to -1
                                                    // means only the job's first request waits.
                                                    // Thread.Sleep blocks this node's handling thread
                                                    // for the whole delay.
                                                    if (dev.First_Transfer_Delay > 0)
                                                    {
                                                        Thread.Sleep(dev.First_Transfer_Delay);
                                                        dev.First_Transfer_Delay = -1;
                                                    }

                                                    PostMsg(readMsgOutReq, "MsgHandler");

                                                    // For cacheable jobs, the request is also stored
                                                    // through "LogHandler"; the matching response is
                                                    // stored when it arrives.
                                                    if (dev.Cacheable_Req)
                                                    {
                                                        Msg readMsgOutCacheReq = new Msg(eCommandID.Cmd_CacheStoreReq);
                                                        readMsgOutCacheReq.SourceAddr = this.Address;
                                                        readMsgOutCacheReq.sData = dev.serverId;     // only for Data-base access
                                                        readMsgOutCacheReq.sData1 = dev.WizzardFunctionItemId;
                                                        readMsgOutCacheReq.msgJob = mJob;
                                                        readMsgOutCacheReq.SMLInternMsgDelay = dev.SML_File_Delay;
                                                        PostMsg(readMsgOutCacheReq, "LogHandler");
                                                    }
                                                }
                                                // Step-by-step sends one request per read message.
                                                // The break leaves only the inner switch; the loop's
                                                // next pass then exits through the else branch. The
                                                // remaining jobs are sent when a response completes
                                                // this one.
                                                if (actualMsgComVariant == CommonResources.eMsgComVariant.Variant_StepByStep)
                                                {
                                                    goOn = false;
                                                    break;
                                                }
                                                else
                                                {
                                                    // Cascade keeps goOn true so the loop sends every
                                                    // unsent request; any other variant also leaves goOn
                                                    // true and behaves the same.
                                                    if (actualMsgComVariant == CommonResources.eMsgComVariant.Variant_Cascade)
                                                    {
                                                        goOn = true;    // nur auf fertig gesetzt, damit die Schleife die nReqs rausschickt.
                                                    }
                                                }
                                            }
                                            break;

                                        // These sources send nothing, but the job is already
                                        // marked as sent, so it is not picked again.
                                        case eReadSource.FAKE:
                                            break;

                                        case eReadSource.NONE:
                                            break;

                                        case eReadSource.USER:
                                            break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // as the answer of a request would: the page gets its job back done
                            if (noRequest)
                            {
                                // The notification uses the response command, so the GUI handles
                                // the job the same way it handles a real answer.
                                Msg doneMsg = new Msg(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
                                doneMsg.SourceAddr = this.Address;
                                doneMsg.wizard = msg.wizard;
                                doneMsg.stationPoint = msg.stationPoint;
                                doneMsg.userCtrlPage = msg.userCtrlPage;
                                doneMsg.deviceJob = dev;
                                doneMsg.source = msg.source;
                                OnDevHandlerToGUI(doneMsg);
                            }
                        }
                        break;

                    // Incoming response data for a job, either a cached answer or SML bytes from a
                    // device. The data is matched to its job, job states are updated, and the
                    // result goes to the GUI; when a MsgJob finishes, the next unsent request may
                    // be triggered.
                    case eCommandID.CMD_MSGS_IN_SET_SML_REQ:
                        try
                        {
                            // While this debug flag is set, every incoming response is discarded
                            // unread.
                            if (CommonResources.DEBUG_BLOCK_IMCOMING_MSGES)
                            {
                                break;
                            }
                            eReadSource msgSource = msg.source;
                            switch (msgSource)
                            {
                                case eReadSource.CACHE:
                                    {
                                        // A cached answer names its job directly by JobId; an
                                        // unknown or missing ID ends handling with no GUI message.
                                        string devJobId = msg.JobId;
                                        DeviceJob dev;
                                        if (devJobId == null || !this.deviceJobs.TryGetValue(devJobId, out dev))
                                            goto case eReadSource.NONE;
                                        msg.deviceJob = dev;
                                        dev.resetSeeking_NextUnhandledIMsgJob();
                                        MsgJob job;
                                        // Each unhandled MsgJob is re-rated from the response
                                        // counts that the cache answer has filled in.
                                        while ((job = dev.getNextUnhandledMsgJob()) != null)
                                        {
                                            int xSMLRspCount = msg.iData;
                                            int reqCount = dev.MsgReqCount;
                                            // Total responses received across the job, compared
                                            // against the job's total request count.
                                            int rspCount = dev.getXSMLRspMsgCount(true);

                                            if (VersionInfo.DEBUG_MODE)
                                            {
                                                SML.PrettyPrintXML(job.XSmlReqDoc, System.Text.Encoding.Unicode);
                                                SML.PrettyPrintXML(job.XSmlResDoc, System.Text.Encoding.Unicode);
                                            }

                                            // Once the device job has as many responses as
                                            // requests, it and the current MsgJob are Done; for
                                            // example 3 requests and 3 responses.
                                            if (rspCount >= reqCount)
                                            {
                                                dev.setStatus(DeviceStatusId.Done);
                                                job.setStatus(DeviceStatusId.Done);
                                            }
                                            else
                                            {
                                                // Otherwise each MsgJob is judged alone: all its
                                                // answers present means Done, some means
                                                // WaitingForRsp, and none leaves its status
                                                // unchanged.
                                                int reqCountOne = job.getXSMLReqMsgCount();
                                                int rspCountOne = job.getXSMLRspMsgCount();
                                                if (rspCountOne >= reqCountOne)
                                                {
                                                    job.setStatus(DeviceStatusId.Done);
                                                }
                                                else
                                                {
                                                    if (rspCountOne > 0)
                                                    {
                                                        job.setStatus(DeviceStatusId.WaitingForRsp);
                                                    }
                                                }
                                            }
                                        }
                                        // As in postMsg, the root message's GUI references send
                                        // the result to the page that started the job.
                                        Msg storedIMsgReference = (Msg)dev.RootMsgReference;
                                        msg.wizard = storedIMsgReference.wizard;
                                        msg.stationPoint = storedIMsgReference.stationPoint;
                                        msg.userCtrlPage = storedIMsgReference.userCtrlPage;
                                        msg.deviceJob = storedIMsgReference.deviceJob;
                                        OnDevHandlerToGUI(msg);
                                        // Jumping to the NONE label simply ends the switch.
                                        goto case eReadSource.NONE;
                                    }

                                default:
                                    Boolean success = false;
                                    // An XML pattern passed to SML.getXmlSmlNode to find each
                                    // message header's transactionId node; it is unrelated to the
                                    // request's open ID.
                                    String openId = "<SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" ItemIsTarget=\"true\"/></SmlMsgHeader>";
                                    if (smlBiblio != null)
                                    {
                                        int iData = msg.iData;
                                        List<XmlDocument> aDocList = null;

                                        // iData is the number of bytes to parse. The result flag
                                        // is kept only to decide later whether the response is
                                        // cached.
                                        success = smlBiblio.SmlFileParser(msg.dataBlock, iData, out aDocList);
                                        // With no parsed document there is nothing to match, and
                                        // handling ends.
                                        if (aDocList == null)
                                        {
                                            goto case eReadSource.NONE;
                                        }
                                        // Each parsed document is matched and delivered
                                        // separately, so one block of data can update several
                                        // jobs.
                                        foreach (XmlDocument aDoc in aDocList)
                                        {
                                            int msgId = -1;
                                            int msgJobId = -1;
                                            Boolean containsSmlOpen = false;
                                            Boolean containsSmlClose = false;
                                            XmlElement root = aDoc.DocumentElement;
                                            if (VersionInfo.DEBUG_MODE)
                                            {
                                                SML.PrettyPrintXML(root, System.Text.Encoding.Unicode);
                                                Converter.UnsignedByteArrayToHexString(msg.dataBlock);
                                            }
                                            ArrayList tIdList = new ArrayList();
                                            // Every child message with a readable transactionId
                                            // adds that ID to tIdList in order; only the first ID
                                            // that splits into at least two parts sets msgId and
                                            // msgJobId.
                                            foreach (XmlNode node in root.ChildNodes)
                                            {
                                                XmlNode tIdNode = SML.getXmlSmlNode(node, openId, true);
                                                if (tIdNode != null)
                                                {
                                                    String target = "";
                                                    String sType = "";
                                                    String value = "";
                                                    if (SML.getXmlAttributes(tIdNode, out target, out sType, out value))
                                                    {
                                                        tIdList.Add(value);

                                                        List<byte[]> partList = new List<byte[]>();
                                                        byte[] sepApp = { System.Convert.ToByte(';') };
                                                        Byte[] value1 = Converter.HexStringToByteArray(value);
                                                        int nextIndex = 0; int nextSepIndex = 0; int byteLength; byte[] single; int subLength; byte[] tailOne;
                                                        // Splits the ID bytes on ';'. For example 05 3B 02
                                                        // 3B 4F 3B 07 yields the parts 05, 02, 4F and 07:
                                                        // device job part, message job part, open marker,
                                                        // and counter.
                                                        while (nextIndex < value1.Length)
                                                        {
                                                            nextSepIndex = Converter.IndexOf(value1, sepApp, nextIndex);
                                                            if (nextSepIndex >= 0)
                                                            {
                                                                byteLength = nextSepIndex - nextIndex;
                                                                single = new byte[byteLength];
                                                                Buffer.BlockCopy(value1, nextIndex, single, 0, byteLength);
                                                                partList.Add(single);
                                                                nextIndex = nextSepIndex + 1;
                                                            }
                                                            else
                                                            {
                                                                subLength = value1.Length - nextIndex;
                                                                tailOne = new byte[subLength];
                                                                Buffer.BlockCopy(value1, nextIndex, tailOne, 0, subLength);
                                                                partList.Add(tailOne);
                                                                nextIndex = value1.Length;
                                                            }
                                                        }

                                                        // IDs that do not split into at least two parts,
                                                        // such as ones the request did not build, give no
                                                        // job numbers; they can still match through tID_List
                                                        // below.
                                                        if (partList.Count >= 2)
                                                        {
                                                            if (msgId < 0)
                                                            {                  
                                                                ulong idIn = Converter.UnsignedByteArrayToToULong(partList[0]);
                                                                msgId = System.Convert.ToInt32(idIn);
                                                            }
                                                            if (msgJobId < 0)
                                                            {
                                                                ulong idIn = Converter.UnsignedByteArrayToToULong(partList[1]);
                                                                msgJobId = System.Convert.ToInt32(idIn);
                                                            }
                                                            // The open and close flags are raised when any
                                                            // message with a splittable ID holds an open or
                                                            // close response; the close flag later gates
                                                            // completion.
                                                            if (!containsSmlOpen)
                                                            {
                                                                if (SML.containsSmlMsg(node, SML_MESSAGE_BODY_TYPE.SML_OPEN_RESP))
                                                                {
                                                                    containsSmlOpen = true;
                                                                }
                                                            }
                                                            if (!containsSmlClose)
                                                            {
                                                                if (SML.containsSmlMsg(node, SML_MESSAGE_BODY_TYPE.SML_CLOSE_RESP))
                                                                {
                                                                    containsSmlClose = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Matching uses three routes in order: an
                                            // UpdateHandler that sent the first ID, then a job
                                            // whose embedded numbers match, then a job whose
                                            // tID_List holds any of the IDs.
                                            if (tIdList.Count > 0)
                                            {
                                                // Only the first transaction ID is checked against
                                                // the handlers, both as an octet string and in raw
                                                // hex form.
                                                String normalTid = Converter.HexStr2OctetStr((String)tIdList[0]);
                                                Boolean found = false;
                                                MsgJob matchingMsgJob = null;
                                                DeviceJob dev = null;
                                                UpdateHandler updH = null;
                                                if (this.updateHandlers != null)
                                                {
                                                    // The first handler that sent this ID claims the
                                                    // whole document, and the job search below is
                                                    // skipped.
                                                    foreach (UpdateHandler uH in this.updateHandlers.Values)
                                                    {
                                                        if (uH.containsTransferedTransactionId(normalTid) || uH.containsTransferedTransactionId((String)tIdList[0]))
                                                        {
                                                            updH = uH;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (updH == null)
                                                {
                                                    foreach (DeviceJob dev1 in this.deviceJobs.Values)
                                                    {
                                                        // dev follows the device being visited, so after a
                                                        // match it holds the matching device.
                                                        dev = dev1;
                                                        dev1.resetSeeking_NextIMsgJob();
                                                        // A device whose number matches is searched only by
                                                        // message-job number; if none matches there, the
                                                        // search moves to the next device without trying its
                                                        // tID_List.
                                                        if (msgId >= 0 && msgId == dev1.Id_PartOfSMLTID)
                                                        {
                                                            while ((matchingMsgJob = dev1.getNextMsgJob()) != null)
                                                            {
                                                                if (msgJobId >= 0 && msgJobId == matchingMsgJob.Id_PartOfSMLTID)
                                                                {
                                                                    found = true;
                                                                    break;
                                                                }
                                                            }
                                                            if (found)
                                                            {
                                                                break;
                                                            }
                                                            continue;
                                                        }

                                                        MsgJob mJob = null;
                                                        // The second route checks every ID of the document
                                                        // against each job's recorded request IDs, and stops
                                                        // at a job named "Special".
                                                        while ((mJob = dev1.getNextMsgJob()) != null && mJob.Id != "Special" && !found)
                                                        {
                                                            if (mJob.tID_List != null)
                                                            {
                                                                String matchingTid;
                                                                foreach (NameToTID tId1 in mJob.tID_List.Requests.Values)
                                                                {
                                                                    foreach (String tId in tIdList)
                                                                    {
                                                                        matchingTid = Converter.HexStr2OctetStr(tId);
                                                                        if (tId1.TID == matchingTid)
                                                                        {
                                                                            found = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                    if (found)
                                                                        break;
                                                                }
                                                            }
                                                            if (found)
                                                            {
                                                                matchingMsgJob = mJob;
                                                                break;
                                                            }
                                                        }
                                                        if (found)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (found)
                                                {
                                                    // When a match comes from the number route,
                                                    // matchingMsgJob is the job found; mJob is null only
                                                    // if no job was matched.
                                                    DeviceJob dev1 = dev;
                                                    MsgJob mJob = matchingMsgJob;
                                                    msg.deviceJob = dev1;
                                                    if (mJob != null)
                                                    {
                                                        // A response has arrived, so the job's timeout
                                                        // stops; it is re-armed below if more responses are
                                                        // still expected.
                                                        dev1.disableResponseTimer();
                                                        // For a known number of responses, each document's
                                                        // messages are appended into the job's single
                                                        // response document.
                                                        if (mJob.expectedRspVariant == CommonResources.eExpectedRspVariant.WellknownRspCount)
                                                        {
                                                            XmlDocument xDoc = mJob.getXSmlResDoc();
                                                            if (xDoc != null)
                                                            {
                                                                XmlElement rootExisting = xDoc.DocumentElement;
                                                                XmlElement currentElem = aDoc.DocumentElement;
                                                                if (rootExisting != null && currentElem != null)
                                                                {
                                                                    foreach (XmlNode node in currentElem.ChildNodes)
                                                                    {
                                                                        // Nodes must be imported into xDoc before they can
                                                                        // be appended, because they belong to the parsed
                                                                        // document.
                                                                        XmlNode imported = xDoc.ImportNode(node, true);
                                                                        xDoc.DocumentElement.AppendChild(imported);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // An existing response document without a root
                                                                    // element is replaced by the new one; a new document
                                                                    // without a root changes nothing.
                                                                    if (rootExisting == null)
                                                                    {
                                                                        mJob.setXSmlResDoc(aDoc);
                                                                    }
                                                                }

                                                            }
                                                            else
                                                            {
                                                                mJob.setXSmlResDoc(aDoc);
                                                            }
                                                            // The response is cached only for cacheable jobs
                                                            // whose data parsed successfully.
                                                            if (dev1.Cacheable_Req && success)
                                                            {
                                                                {
                                                                    Msg readMsgLogReq = new Msg(eCommandID.Cmd_CacheStoreRes);
                                                                    readMsgLogReq.SourceAddr = this.Address;
                                                                    readMsgLogReq.sData = dev1.serverId;     // only for Data-base access
                                                                    readMsgLogReq.sData1 = dev1.WizzardFunctionItemId;
                                                                    readMsgLogReq.msgJob = mJob;
                                                                    PostMsg(readMsgLogReq, "LogHandler");
                                                                }
                                                            }
                                                        }
                                                        else if (mJob.expectedRspVariant == CommonResources.eExpectedRspVariant.UnknownRspCount)
                                                        {
                                                            // For an unknown number of responses, each document
                                                            // becomes its own finished "Special_Once" job on the
                                                            // device. It shares the request's tID_List, and its
                                                            // response count is added to the parent's
                                                            // lastXSMLRspMsgCountAll.
                                                            MsgJob mJobPlus = new MsgJob("Special_Once", null, mJob.tID_List);
                                                            mJobPlus.setXSmlResDoc(aDoc);
                                                            mJobPlus.transactionIds = tIdList;
                                                            mJobPlus.setStatus(DeviceStatusId.Done);
                                                            mJobPlus.expectedRspVariant = CommonResources.eExpectedRspVariant.UnknownRspCount;
                                                            int tmp2 = mJobPlus.getXSMLRspMsgCount();
                                                            mJob.lastXSMLRspMsgCountAll += tmp2;
                                                            mJobPlus.ContainsOpenRsp = containsSmlOpen;
                                                            mJobPlus.ContainsCloseRsp = containsSmlClose;
                                                            mJobPlus.PageReference = mJob.PageReference;
                                                            mJobPlus.OpenReqId = mJob.OpenReqId;
                                                            dev1.addMsgJob(mJobPlus);
                                                            if (dev1.Cacheable_Req && success)
                                                            {
                                                                {
                                                                    Msg readMsgLogReq = new Msg(eCommandID.Cmd_CacheStoreRes);
                                                                    readMsgLogReq.SourceAddr = this.Address;
                                                                    readMsgLogReq.sData = dev1.serverId;     // only for Data-base access
                                                                    readMsgLogReq.sData1 = dev1.WizzardFunctionItemId;
                                                                    readMsgLogReq.msgJob = mJobPlus;
                                                                    PostMsg(readMsgLogReq, "LogHandler");
                                                                }
                                                            }
                                                        }
                                                        // The parent job records whether this last document
                                                        // held an open or close response; this is
                                                        // overwritten by each new document.
                                                        mJob.ContainsOpenRsp = containsSmlOpen;
                                                        mJob.ContainsCloseRsp = containsSmlClose;
                                                        int newReqCountAll = dev1.MsgReqCount;
                                                        int newRspCountAll = dev1.getXSMLRspMsgCount();
                                                        // The device is Done only when the response count
                                                        // has reached the request count and this document
                                                        // held a close response. For example, 2 of 2
                                                        // responses without a close leave it waiting, and
                                                        // the timer is restarted.
                                                        if (newRspCountAll >= newReqCountAll && containsSmlClose != false)
                                                        {
                                                            dev1.setStatus(DeviceStatusId.Done);
                                                            mJob.setStatus(DeviceStatusId.Done);
                                                            dev1.resetResponseTimer();
                                                            dev1.disableResponseTimer();
                                                        }
                                                        else
                                                        {
                                                            int newReqCountOne = mJob.getXSMLReqMsgCount();
                                                            int newRspCountOne = mJob.getXSMLRspMsgCount();

                                                            // The same rule applied to the single MsgJob. With
                                                            // some responses, or with responses counted through
                                                            // Special_Once jobs, it stays WaitingForRsp; with
                                                            // none, its status is unchanged.
                                                            if (newRspCountOne >= newReqCountOne && containsSmlClose != false)
                                                            {
                                                                mJob.setStatus(DeviceStatusId.Done);
                                                            }
                                                            else if (newRspCountOne > 0 || mJob.lastXSMLRspMsgCountAll > 0)
                                                            {
                                                                mJob.setStatus(DeviceStatusId.WaitingForRsp);
                                                            }
                                                            // Any incomplete case re-arms the response timeout
                                                            // from this response.
                                                            dev1.resetResponseTimer();
                                                            dev1.enableResponseTimer();
                                                        }

                                                        // The GUI is notified for every matched document,
                                                        // finished or not.
                                                        Msg storedIMsgReference = (Msg)dev1.RootMsgReference;
                                                        msg.wizard = storedIMsgReference.wizard;
                                                        msg.stationPoint = storedIMsgReference.stationPoint;
                                                        msg.userCtrlPage = storedIMsgReference.userCtrlPage;
                                                        msg.deviceJob = storedIMsgReference.deviceJob;
                                                        OnDevHandlerToGUI(msg);
                                                        MsgJob mJobx;
                                                        dev1.resetSeeking_NextUnhandledIMsgJob();
                                                        // When this MsgJob is Done and another unsent one
                                                        // exists, a new read request is posted through
                                                        // msgCtrl with the root message's connection data.
                                                        // This is how step-by-step jobs move on to their
                                                        // next request.
                                                        if (mJob.current_status == DeviceStatusId.Done && (mJobx = dev1.getNextUnhandledMsgJob()) != null && !mJobx.AlreadySent)
                                                        {
                                                            Msg umsg = new Msg(eCommandID.CMD_MSGS_IN_READ_SML_REQ);
                                                            umsg.SourceAddr = this.Address;
                                                            umsg.wizard = storedIMsgReference.wizard;
                                                            umsg.stationPoint = storedIMsgReference.stationPoint;
                                                            umsg.userCtrlPage = storedIMsgReference.userCtrlPage;
                                                            umsg.deviceJob = storedIMsgReference.deviceJob;
                                                            umsg.sData = storedIMsgReference.sData;
                                                            // the connection the request goes out on (LAN: the device's address)
                                                            umsg.IP = storedIMsgReference.IP;
                                                            umsg.Port = storedIMsgReference.Port;
                                                            msgCtrl.PostMsg(umsg, this.Address);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Special transactionIds in new UpdateHandler.MsgJob.tId_List instead of DevJobs target
                                                    if (updH != null)
                                                    {
                                                        // The handler's own job receives the response, so
                                                        // the handler's counters and timer go on from this
                                                        // answer.
                                                        DeviceJob devJob = updH.DeviceJob;

                                                        // The handler receives the raw bytes and every
                                                        // transaction ID of the document in obj, so it can
                                                        // decide its next step.
                                                        Msg default_Msg1 = new Msg(eCommandID.hwMsgAttentionResponse);
                                                        default_Msg1.SourceAddr = this.Address;
                                                        default_Msg1.dataBlock = msg.dataBlock;
                                                        default_Msg1.obj = tIdList;
                                                        default_Msg1.deviceJob = devJob;
                                                        devJob.resetResponseTimer();
                                                        devJob.resetSeeking_NextUnhandledIMsgJob();

                                                        // The parsed response is kept on the job as a
                                                        // finished "Special_UP" entry together with its IDs
                                                        // and open/close flags.
                                                        MsgJob specialTidJobDELETEALTER = new MsgJob("Special_UP", null, null);
                                                        specialTidJobDELETEALTER.setXSmlResDoc(aDoc);
                                                        specialTidJobDELETEALTER.transactionIds = tIdList;
                                                        specialTidJobDELETEALTER.setStatus(DeviceStatusId.Done);
                                                        specialTidJobDELETEALTER.ContainsOpenRsp = containsSmlOpen;
                                                        specialTidJobDELETEALTER.ContainsCloseRsp = containsSmlClose;
                                                        devJob.addMsgJob(specialTidJobDELETEALTER); 

                                                        // Delivered on the handler's own queue; there is no
                                                        // direct GUI message on this route.
                                                        updH.PostMsg(default_Msg1, updH.Address);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Falls into the NONE label, which ends the switch.
                                    goto case eReadSource.NONE;
                                case eReadSource.NONE:
                                case eReadSource.USER:
                                    break;
                            }
                        }
                        catch { }
                        break;

                    default:
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Raises the GUI event synchronously on the calling thread; with no subscriber, the
        /// message is dropped.
        /// </summary>
        private void OnDevHandlerToGUI(Msg msg)
        {
            if (onDevHandlerToGUIDelegate != null)
            {
                onDevHandlerToGUIDelegate(msg);
            }
        }
    }
}
