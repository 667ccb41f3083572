/*
 * Runs the activation step for the device that CtrlStateStart chose: it builds an activation write
 * request, sends it as a device job and checks the device's reply. CMD_TEMPLATE_NEXT_STATE
 * messages move the private StatusActivation field from Idle to Writing, which sends the request.
 * CMD_DeviceJobFinished parses the reply against the search list that was set while the request
 * was built. On success, failure or timeout it records OK, NotOK or Timeout in the device's
 * StateActivation. It then gives control back by setting the context's CurrentState to a new
 * CtrlStateStart, which picks the next step or device.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    public class CtrlStateActivation : CtrlState
    {
        #region member
        /// <summary>
        /// Watchdog period armed on every CMD_TEMPLATE_NEXT_STATE before the sub-step decides what
        /// to do; the Writing and Reading paths then re-arm it with their own value.
        /// </summary>
        public static int WatchdogTimerValue_Miscs = 25000;
        /// <summary>
        /// This field and WatchdogTimerValue_Writing are static and are rewritten by every
        /// constructor call, so all instances share the latest values.
        /// </summary>
        public static int WatchdogTimerValue_Reading;
        public static int WatchdogTimerValue_Writing;

        /// <summary>
        /// Sub-step of the activation flow. A new instance starts at Idle, the enum's zero value,
        /// because StatusActivation is never given an explicit initial value.
        /// </summary>
        private enum eStatusActivation
        { 
            Idle,
            Reading,
            Setting,
            Writing,
            Error
        }
        private eStatusActivation StatusActivation;

        /// <summary>
        /// Root objects handed both to the request generator and to the parser's search list.
        /// getWriteReqMj recreates all three on each call, and in this class only the activation
        /// list receives an entry.
        /// </summary>
        private List<ObisObj> ActRootObjList;
        private List<ObisObj> DeactRootObjList;
        private List<ObisObj> DelRootObjList;

        #endregion member

        #region Constructor

        /// <summary>
        /// Each instance gets its own ResponseParser, which holds the search list later used to
        /// parse the write reply.
        /// </summary>
        public CtrlStateActivation(IUserCtrl TW_REF) : base(TW_REF)
        {
            this.ParserObj = new ResponseParser();
            // The product of the two shared timeout settings, scaled by 1000. For example,
            // Timeout_All 10 and Timeout_Factor 3 give 30000; reading and writing get the same
            // value.
            CtrlStateActivation.WatchdogTimerValue_Reading = CommonData.CommonResources.Timeout_All * CommonData.CommonResources.Timeout_Factor * 1000;
            CtrlStateActivation.WatchdogTimerValue_Writing = CommonData.CommonResources.Timeout_All * CommonData.CommonResources.Timeout_Factor * 1000;
        }

        #endregion Constructor

        #region Write

        /*
        * Function for generation the writing request message job
        * Input: device
        * Param.: CommonResource
        * Action: generate write request xml
        * Return:  MsgJob - null on error
        * Comment: -
       */

        private MsgJob getWriteReqMj(CommonData.Device device)
        {
            // Builds the root object lists, sets the parser's search list from those same lists,
            // then generates the XML request. Any exception is swallowed and becomes a null
            // return, which the Writing branch of Process turns into the Error sub-step.
            RequestGenerator r_Gen;
            CommonData.Value_List myVal_List;
            TID_List tids;
            // Counter for the last two hex digits of path1. It is post-incremented, so the first
            // root object gets 0 + 1 formatted as "01" and root_idx becomes 1.
            int root_idx = 0;

            try
            {
                r_Gen = new RequestGenerator();
                myVal_List = new CommonData.Value_List();

                // Fresh lists on every call, so a repeated write never carries objects from an
                // earlier attempt.
                this.ActRootObjList = new List<ObisObj>();
                this.DeactRootObjList = new List<ObisObj>();
                this.DelRootObjList = new List<ObisObj>();

                root_idx = 0;

                // With a null device no root object is added, and both the request and the search
                // list are built from three empty lists.
                if (device != null)
                {
                    ObisObj wheaderAboutObj = new ObisObj();
                    SearchPath wheaderAboutSearchPath = new SearchPath();

                    wheaderAboutSearchPath.obisNr = "0x8181C78204FF";                      
                    wheaderAboutSearchPath.path1 = "0x81811106FB" + (root_idx++ + 1).ToString("X2");
                    wheaderAboutSearchPath.path2 = "0x81811106FBFF";
                    wheaderAboutObj.path = wheaderAboutSearchPath;

                    // FriendlyName joins path2, path1 and obisNr with semicolons, in that order.
                    wheaderAboutObj.FriendlyName = wheaderAboutObj.path.path2 + ";" + wheaderAboutObj.path.path1 + ";" + wheaderAboutObj.path.obisNr;
                    wheaderAboutObj.type = "data";
                    // The written value is the device's ServerId, flagged valid and without child
                    // nodes.
                    wheaderAboutObj.value = device.ServerId;
                    wheaderAboutObj.HasChildNodes = false;
                    wheaderAboutObj.ValueIsValid = true;

                    this.ActRootObjList.Add(wheaderAboutObj);
                }

                // Must run after the lists are filled: the search list built here is what
                // ParseWithSearchList uses when the write reply arrives in Process.
                setWriteSearchList();

                // Create a write devAct request
                XmlDocument doc = r_Gen.Build_WriteDeviceActivation_Request(this.DelRootObjList, this.ActRootObjList, this.DeactRootObjList, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out tids);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                // The transaction ids from the generator are kept in RequestTID_ref, attached to
                // the MsgJob and passed to ParseWithSearchList when the reply is handled.
                this.RequestTID_ref = tids;

                return BuildWriteReqMj(doc, this.RequestTID_ref);
            }
            catch { ;}

            return null;
        }

        #endregion Write

        #region helper

        /*
        * Function for set the parser write search list
        * Input: -
        * Param.: CommonResource
        * Action: build and set the write search list
        * Return:  -
        * Comment: -
       */
        private void setWriteSearchList()
        {
            // Get search list
            SearchList myList = this.ParserObj.BuildDevListWriteSearchList(this.DelRootObjList, this.ActRootObjList, this.DeactRootObjList);

            // Set new search list
            this.ParserObj.SetSearchList(myList);
        }

        /// <summary>
        /// Wraps the request document in a MsgJob with a new id from GenerateId(6), this page
        /// reference and the request's transaction ids.
        /// </summary>
        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonData.CommonResources.GenerateId(6), this.TW_REF, RequestTIDs) { XSmlReqDoc = doc };
        }
        #endregion helper

        /// <summary>
        /// Handles one message for the activation step. It returns false only for command ids it
        /// does not handle; any exception inside the switch is caught and leads to the Error
        /// sub-step instead of escaping.
        /// </summary>
        public override bool Process(Msg msg)
        {
            bool retVal = true;

            // While paused, control goes straight to a new CtrlStateStart with
            // CMD_DeviceSearchPage, and no activation status is recorded. CtrlStateStart.Process
            // itself returns at once while PAUSE stays set.
            if (Template.CommonTemplateProperties.PAUSE)
            {
                Msg newMsg = new Msg(eCommandID.CMD_DeviceSearchPage);
                this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                this.context.Process(newMsg);

                return true;
            }

            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.CMD_TIMEOUT:
                    case eCommandID.CMD_TIMEOUT_DEVICE:
                        {
                            // timeoutOccored makes the two timeout commands take effect only once
                            // per state instance; any later timeout is ignored.
                            if (timeoutOccored == true)
                            {
                                break;
                            }
                            timeoutOccored = true;

                            // Force device SML parser for renewal
                            CommonData.CommonResources.RENEW_SML_PARSER = true;

                            // State timeout
                            Template.CommonTemplateProperties.CurrentDevice.StateActivation = Device.eStatus.Timeout;
                            this.TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.Timeout);
                            addStatusToFile(Template.CommonTemplateProperties.CurrentDevice, "TIMEOUT ACTIVATION", Template.CommonTemplateProperties.AccessFilepath);

                            // The device keeps StateActivation Timeout and selection restarts with
                            // CMD_STARTED_TEMPLATE. The device is not ignored, so it can be chosen
                            // again; CtrlStateStart then spends one of its OnTimeoutRetries and
                            // retries activation, because Timeout is an eligible state there.
                            Msg newDevMsg = new Msg(eCommandID.CMD_STARTED_TEMPLATE);
                            this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                            this.context.Process(newDevMsg);

                            break;
                        }
                    #region Device
                    case eCommandID.CMD_TEMPLATE_NEXT_STATE:
                        {
                            watchdog.EnableWatchdog(CtrlStateActivation.WatchdogTimerValue_Miscs);

                            this.TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnActivation);

                            switch (this.StatusActivation)
                            {

                                // Idle only advances to Writing and re-sends
                                // CMD_TEMPLATE_NEXT_STATE to this same state (with the extra
                                // argument 10), so the write starts on the next pass.
                                case eStatusActivation.Idle:
                                    {
                                        this.StatusActivation = eStatusActivation.Writing;

                                        Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                        
                                        this.context.Process(newMsg, 10);
                                                                                
                                        break;
                                    }
                                // Reached after a null request, a failed write check or an
                                // exception. The device is marked NotOK and the page status set to
                                // WorkingOnActivation, then NotOK. CtrlStateStart sees the NotOK,
                                // adds the device to IgnoredDevices and runs no further step for
                                // it.
                                case eStatusActivation.Error:
                                    {
                                        this.StatusActivation = eStatusActivation.Error;
                                        if (Template.CommonTemplateProperties.CurrentDevice != null)
                                        {
                                            Template.CommonTemplateProperties.CurrentDevice.StateActivation = Device.eStatus.NotOK;

                                            // Device order continue
                                            addStatusToFile(Template.CommonTemplateProperties.CurrentDevice, "ACTIVATION ERROR", Template.CommonTemplateProperties.AccessFilepath);
                                        }

                                        this.TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnActivation);
                                        this.TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.NotOK);

                                        Msg newDevMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                        this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                                        this.context.Process(newDevMsg);

                                        break;
                                    }
                                // This branch only re-arms the watchdog; it sends no request.
                                case eStatusActivation.Reading:
                                    {
                                        watchdog.EnableWatchdog(CtrlStateActivation.WatchdogTimerValue_Reading);
                                        break;
                                    }
                                case eStatusActivation.Writing:
                                    {
                                        watchdog.EnableWatchdog(CtrlStateActivation.WatchdogTimerValue_Writing);

                                        Msg frameworkMsg = new Msg(CommonData.eCommandID.CMD_StartCommDevObj);
                                        frameworkMsg.userCtrlPage = TW_REF;

                                        // The job id is pageID with "W" appended, and both caching
                                        // flags are off for request and response.
                                        DeviceJob devJob = new DeviceJob(this.pageID + "W", "W", this.TW_REF);
                                        devJob.SML_File_Delay = SML_File_Delay;
                                        devJob.Cacheable_Res = false;
                                        devJob.Cacheable_Req = false;
                                        devJob.OwnerReference = this;
                                        devJob.RootMsgReference = frameworkMsg;

                                        devJob.behaviorOnConnectionLost = CommonData.CommonResources.eBehaviorOnConnectionLost.Usually;

                                        // The request is built only at this point, so the parser's
                                        // search list and RequestTID_ref belong to this write.
                                        MsgJob msgJob = getWriteReqMj(Template.CommonTemplateProperties.CurrentDevice);
                                        if(msgJob != null)
                                        {
                                            devJob.addMsgJob(msgJob);

                                            frameworkMsg.deviceJob = devJob;

                                            // State must be WRITING before the job is sent,
                                            // because CMD_DeviceJobFinished chooses its parsing
                                            // branch from it.
                                            this.State = eResponseState.WRITING;
                                            onUCtrlPageToWizard(frameworkMsg);
                                        }
                                        else
                                        {
                                            // No request could be built: switch to Error and
                                            // re-send, so the Error branch marks the device NotOK
                                            // and returns to CtrlStateStart.
                                            this.StatusActivation = eStatusActivation.Error;

                                            Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);

                                            this.context.Process(newMsg, 10);                                            
                                        }
                                        break;
                                    }
                                default:
                                    break;
                            }

                            break;
                        }
                    case eCommandID.CMD_DeviceJobFinished:
                        {
                            // The finished job's handled message jobs are read again from the
                            // start, and only the first one is examined. If there is none, nothing
                            // changes.
                            DeviceJob iDevJob = (DeviceJob)msg.deviceJob;
                            iDevJob.resetSeeking_NextHandledIMsgJob();
                            MsgJob doneMsgJob = iDevJob.getNextHandledMsgJob();

                            if (doneMsgJob == null)
                            {
                                break;
                            }

                            switch (this.State)
                            {
                                // Reading passes true as the extra parser argument. When the parse
                                // reports true the page is set to DONE, but StatusActivation and
                                // the current state stay unchanged.
                                case eResponseState.READING:            
                                    {
                                        watchdog.EnableWatchdog(CtrlStateActivation.WatchdogTimerValue_Reading);

                                        Wizard.PrettyPrintXML(doneMsgJob.XSmlResDoc, Encoding.Unicode);

                                        bool searchOther = false;
                                        searchOther = this.ParserObj.ParseWithSearchList(doneMsgJob.XSmlResDoc, this.RequestTID_ref, true);
                                        if (searchOther == false)
                                        {
                                            break;
                                        }
                                        this.TW_REF.SetStatus(UCtrlPage.eState.DONE);

                                        break;
                                    }
                                case eResponseState.WRITING:
                                    {
                                        watchdog.EnableWatchdog(CtrlStateActivation.WatchdogTimerValue_Writing);

                                        Wizard.PrettyPrintXML(doneMsgJob.XSmlResDoc, Encoding.Unicode);

                                        bool searchOther = false;
                                        // A false result leaves everything as it is, with the
                                        // writing watchdog armed again; a true result lets the
                                        // page check the parsed reply.
                                        searchOther = this.ParserObj.ParseWithSearchList(doneMsgJob.XSmlResDoc, this.RequestTID_ref);
                                        if (searchOther == false)
                                        {
                                            break;
                                        }

                                        // The page judges success from the parser's results. On
                                        // success the device is marked active with StateActivation
                                        // OK and control returns to CtrlStateStart, which skips
                                        // activation because OK is not an eligible status there
                                        // and moves on to the next tagged step.
                                        bool actHasSucceeded = this.TW_REF.CheckWriteResponse(this.ParserObj);

                                        if (actHasSucceeded == true)
                                        {
                                            if(Template.CommonTemplateProperties.CurrentDevice != null)
                                            {
                                                Template.CommonTemplateProperties.CurrentDevice.active = true;
                                                Template.CommonTemplateProperties.CurrentDevice.StateActivation = Device.eStatus.OK;

                                                // Device order continue
                                                this.TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnActivation);


                                            }

                                            Msg newDevMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                            this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                                            this.context.Process(newDevMsg);
                                        }
                                        else
                                        {
                                            // On failure StateActivation becomes NotOK and the
                                            // Error sub-step is reached through one more
                                            // CMD_TEMPLATE_NEXT_STATE to this state.
                                            if (Template.CommonTemplateProperties.CurrentDevice != null)
                                            {
                                                Template.CommonTemplateProperties.CurrentDevice.StateActivation = Device.eStatus.NotOK;

                                                // Device order continue
                                                this.TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnActivation);
                                            }

                                            this.StatusActivation = eStatusActivation.Error;

                                            Msg newDevMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);

                                            this.context.Process(newDevMsg, 10);
                                        }

                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }


                            break;
                        }
                    #endregion Device
                    case eCommandID.CMD_PAUSE:
                        {
                            break;
                        }
                    // Unhandled commands report false to the caller.
                    default:
                        {
                            retVal = false;
                            break;
                        }
                }
            }
            catch
            {
                // Any exception thrown while handling the message ends in the Error sub-step, the
                // same path as a failed write.
                this.StatusActivation = eStatusActivation.Error;

                Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);

                this.context.Process(newMsg, 10);
            }

            return retVal;
        }
    }
}
