/*
 * Chooses the next selected device to work on and runs each configured template step for it in
 * turn: activation, rights, mirror, push and switching program. CMD_STARTED_TEMPLATE finds the
 * first selected device that is not in context.IgnoredDevices and has a supported meter type and a
 * readable template file. It stores that device in CommonTemplateProperties.CurrentDevice and
 * sends CMD_TEMPLATE_NEXT_STATE. That command gives the context's CurrentState to the first step
 * whose tag is in context.TemplateTagList and whose status is still open; each step state returns
 * here with the same command. When no step is left, the device is logged and ignored, and
 * selection starts over until no device remains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonData;
using System.Xml;
using MUCcontrol.Template;
using MUCcontrol.Template.FileHandler;

namespace MUCcontrol
{
    public class CtrlStateStart : CtrlState
    {
        /// <summary>
        /// Watchdog period re-armed at the start of both device selection and step dispatch.
        /// </summary>
        public static int WatchdogTimerValue_Miscs = 15000;
        public CtrlStateStart(IUserCtrl TW_REF) : base(TW_REF)
        {
        }

        /// <summary>
        /// Loads the template at filepath and rebuilds context.TemplateTagList, which the
        /// CMD_TEMPLATE_NEXT_STATE dispatch reads. It returns true only when loading and scanning
        /// threw no exception, and only then passes the tags to SymbolsAlignment.
        /// </summary>
        public bool checkXMLTemplateTags(String filepath, CommonData.Device dev)
        {
            bool retVal = false;

            // A new list is stored in the context on every call, so tags from the previous device
            // never carry over; the local variable refers to that same list.
            this.context.TemplateTagList = new List<eTemplateTags>();
            List<eTemplateTags> templateTags = this.context.TemplateTagList;

            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreComments = true;

                using (XmlReader reader = XmlReader.Create(filepath, settings))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(reader);

                    XmlNodeList nodeList;

                    // The Activation tag is not read from the XML; it depends only on the device
                    // and the context flags.
                    bool activationIsAllowed = true;

                    // An already active device loses the Activation tag unless AddActionActivation
                    // is set. With dev.active true and AddActionActivation false,
                    // activationIsAllowed becomes false; a null device stays allowed.
                    if (!this.context.AddActionActivation && (dev != null && dev.active))
                    {
                        activationIsAllowed = false;
                    }

                    if (activationIsAllowed && this.context.Allowed_Activation)
                    {
                        templateTags.Add(eTemplateTags.Activation);
                    }

                    // Each further tag is added when at least one element with that name exists
                    // anywhere in the document and the matching Allowed flag is on. The list order
                    // is therefore Activation, Rights, Mirror, Push, SwitchingPrg.
                    nodeList = doc.GetElementsByTagName("Access");
                    if (nodeList != null && nodeList.Count > 0 && this.context.Allowed_Rights)
                    {
                        templateTags.Add(eTemplateTags.Rights);
                    }

                    nodeList = doc.GetElementsByTagName("MirrorList");
                    if (nodeList != null && nodeList.Count > 0 && this.context.Allowed_Mirror)
                    {
                        templateTags.Add(eTemplateTags.Mirror);
                    }

                    nodeList = doc.GetElementsByTagName("Push");
                    if (nodeList != null && nodeList.Count > 0 && this.context.Allowed_Push)
                    {
                        templateTags.Add(eTemplateTags.Push);
                    }

                    nodeList = doc.GetElementsByTagName("SwitchingPrg");
                    if (nodeList != null && nodeList.Count > 0 && this.context.Allowed_SwitchingPrg)
                    {
                        templateTags.Add(eTemplateTags.SwitchingPrg);
                    }

                    // Reached only when loading and every lookup succeeded. An exception skips
                    // this, so retVal stays false and the tag list may be partly filled.
                    retVal = true;
                }
            }
            catch
            {;}

            if (retVal == true)
            {
                this.TW_REF.SymbolsAlignment(templateTags);
            }

            return retVal;
        }

        /// <summary>
        /// Returns false only for commands it does not handle. CMD_TIMEOUT, unlike
        /// CMD_TIMEOUT_DEVICE, falls to that default here.
        /// </summary>
        public override bool Process(Msg msg)
        {
            bool retVal = true;

            // While paused, the message is dropped and true is returned, so nothing is selected or
            // dispatched.
            if (Template.CommonTemplateProperties.PAUSE)
            {
                return true;
            }

            // Without a connected device, the page is paused instead of handling the message.
            if (CommonData.CommonResources.Device_Connected == false)
            {
                this.TW_REF.doPause();
                return true;
            }

            try
            {
                switch (msg.CommandID)
                {
                    //TIMEOUT
                    case eCommandID.CMD_TIMEOUT_DEVICE:
                        {
                            // A device timeout only sets timeoutOccored, once; no device status
                            // changes in this state.
                            if (timeoutOccored == true)
                            {
                                break;
                            }
                            timeoutOccored = true;
                            break;
                        }
                    // Start - Templates
                    case eCommandID.CMD_STARTED_TEMPLATE:
                        {
                            // Blocks the calling thread for one second before each selection pass.
                            System.Threading.Thread.Sleep(1000);

                            watchdog.EnableWatchdog(CtrlStateStart.WatchdogTimerValue_Miscs);

                            // Stays true unless a device is handed on to CMD_TEMPLATE_NEXT_STATE;
                            // if it is still true after the loop, the whole run is finished.
                            bool noActionIsAllowd = true;

                            // Reset device reference
                            CommonTemplateProperties.CurrentDevice = null;

                            // Reset XML - Template Filepath
                            CommonTemplateProperties.XMLTemplateFilepath = null;

                            // Devices are tried in the order of the selected-device collection.
                            // Each device that fails a check is added to IgnoredDevices with a
                            // status and a log entry, so later passes skip it. The first device
                            // that passes stops the loop.
                            foreach (Device dev in this.TW_REF.GetSelectedDevices().Values)
                            {
                                if (context.IgnoredDevices.Contains(dev) == false)
                                {
                                    // Device
                                    bool isSupported = false;
                                    CommonFileProperties.FileType fileType = CommonFileProperties.FileType.Unknown;
                                    // Each known meter type maps to its own template file type,
                                    // and Unknown maps to Default. Any other value is unsupported
                                    // and leaves fileType at its initial Unknown.
                                    switch (dev.MeterType)
                                    {
                                        case Device.eMeterType.Electric:
                                            {
                                                fileType = CommonFileProperties.FileType.Electric;
                                                isSupported = true;
                                                break;
                                            }
                                        case Device.eMeterType.Gas:
                                            {
                                                fileType = CommonFileProperties.FileType.Gas;
                                                isSupported = true;
                                                break;
                                            }
                                        case Device.eMeterType.Water:
                                            {
                                                fileType = CommonFileProperties.FileType.Water;
                                                isSupported = true;
                                                break;
                                            }
                                        case Device.eMeterType.HotWater:
                                            {
                                                fileType = CommonFileProperties.FileType.HotWater;
                                                isSupported = true;
                                                break;
                                            }
                                        case Device.eMeterType.HeatMeter:
                                            {
                                                fileType = CommonFileProperties.FileType.HeatMeter;
                                                isSupported = true;
                                                break;
                                            }
                                        case Device.eMeterType.Unknown:
                                            {
                                                fileType = CommonFileProperties.FileType.Default;
                                                isSupported = true;
                                                break;
                                            }
                                        default:
                                            {
                                                isSupported = false;
                                                break;
                                            }
                                    }

                                    if (isSupported)
                                    {
                                        // Template
                                        String dirpath = this.TW_REF.GetSourceDirPath();
                                        // The template path is looked up only when the source
                                        // directory is set and exists. Otherwise
                                        // XMLTemplateFilepath keeps its current value, which is
                                        // null at the start of the pass.
                                        if (dirpath != null)
                                        {
                                            DirectoryInfo dir = new DirectoryInfo(dirpath);
                                            if (dir.Exists)
                                            {
                                                FileImport fileImport = new FileImport();
                                                CommonTemplateProperties.XMLTemplateFilepath = fileImport.getFilePathByFileType(dirpath, fileType);
                                            }
                                        }

                                        // Template File was found
                                        if (CommonTemplateProperties.XMLTemplateFilepath != null)
                                        {
                                            // XML structure: Search tags to set allowed functionality
                                            bool check = this.checkXMLTemplateTags(CommonTemplateProperties.XMLTemplateFilepath, dev);

                                            // XML structure is supported
                                            if (check)
                                            {
                                                {
                                                    // The chosen device becomes CurrentDevice and
                                                    // CMD_TEMPLATE_NEXT_STATE is sent with the extra
                                                    // argument 100. The break below leaves the foreach,
                                                    // so only one device is started per pass.
                                                    CommonTemplateProperties.CurrentDevice = dev;

                                                    noActionIsAllowd = false;

                                                    Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                                    this.context.Process(newMsg, 100);

                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // checkXMLTemplateTags returned false because
                                                // loading or scanning the file threw; the device is
                                                // ignored with TemplateFileError.
                                                this.context.IgnoredDevices.Add(dev);

                                                // Device status
                                                this.TW_REF.SetCurrentDevStatus(dev, Device.eStatus.TemplateFileError);

                                                addStatusToFile(dev, "TEMPLATE FILE ERROR", CommonTemplateProperties.AccessFilepath);
                                            }
                                        }
                                        else
                                        {
                                            // No template path was found for this file type, so
                                            // the device is ignored with NoTemplateFile.
                                            this.context.IgnoredDevices.Add(dev);

                                            // Device status
                                            this.TW_REF.SetCurrentDevStatus(dev, Device.eStatus.NoTemplateFile);

                                            addStatusToFile(dev, "NO TEMPLATE FILE", CommonTemplateProperties.AccessFilepath);
                                        }
                                    }
                                    else
                                    {
                                        // In this branch fileType still holds its initial Unknown,
                                        // so the device is marked NoAccessEntry and logged as NO
                                        // ACCESS.
                                        this.context.IgnoredDevices.Add(dev);

                                        if (fileType == CommonFileProperties.FileType.Unknown)
                                        {
                                            // Device status
                                            this.TW_REF.SetCurrentDevStatus(dev, Device.eStatus.NoAccessEntry);

                                            addStatusToFile(dev, "NO ACCESS", CommonTemplateProperties.AccessFilepath);
                                        }
                                    }
                                }
                            }

                            // No device was started in this pass, so the template run is reported
                            // finished and the finished message is shown.
                            if (noActionIsAllowd == true)
                            {
                                CommonTemplateInterface.Finished();

                                showFinishedMsg();
                            }
                            break;
                        }

                    case eCommandID.CMD_TEMPLATE_NEXT_STATE:

                        watchdog.EnableWatchdog(CtrlStateStart.WatchdogTimerValue_Miscs);

                        Device tmp_dev = CommonTemplateProperties.CurrentDevice;
                        // A null CurrentDevice leaves this command with only the watchdog
                        // re-armed.
                        if (tmp_dev != null)
                        {
                            // stopped_wrong stays true while work on the device may continue;
                            // setting it to false ends work on the device.
                            bool stopped_wrong = true;

                            // decrement retries
                            if (tmp_dev.StateStart == Device.eStatus.Timeout || 
                                tmp_dev.StateActivation == Device.eStatus.Timeout ||
                                tmp_dev.StateRights == Device.eStatus.Timeout ||
                                tmp_dev.StateDataMirror == Device.eStatus.Timeout ||
                                tmp_dev.StatePush == Device.eStatus.Timeout ||
                                tmp_dev.StateSwitchingRule == Device.eStatus.Timeout)
                            {
                                // Any step in Timeout spends one retry. With OnTimeoutRetries 2,
                                // the first two timeouts bring it to 1 and then 0 and the step is
                                // retried; a third timeout finds 0 and ends work on the device.
                                if (tmp_dev.OnTimeoutRetries > 0)
                                {
                                    tmp_dev.OnTimeoutRetries -= 1;
                                }
                                else
                                {
                                    stopped_wrong = false;
                                }
                            }

                            if (stopped_wrong)
                            {
                                // Any step that ended NotOK stops all further steps for the
                                // device, so a failed activation also prevents rights, mirror,
                                // push and switching program.
                                if (tmp_dev.StateActivation == Device.eStatus.NotOK ||
                                    tmp_dev.StateRights == Device.eStatus.NotOK ||
                                    tmp_dev.StateDataMirror == Device.eStatus.NotOK ||
                                    tmp_dev.StatePush == Device.eStatus.NotOK ||
                                    tmp_dev.StateSwitchingRule == Device.eStatus.NotOK)
                                {
                                    // activation failed - do not do any further actions
                                    stopped_wrong = false;
                                }
                            }

                            if (stopped_wrong == false)
                            {
                                // The stopped device is ignored and selection restarts; it gets no
                                // ALL OK entry.
                                context.IgnoredDevices.Add(tmp_dev);

                                Msg newMsg = new Msg(eCommandID.CMD_STARTED_TEMPLATE);
                                this.context.Process(newMsg, 100);

                                break;
                            }
                            else
                            {
                                // Activation
                                if (this.context.TemplateTagList.Contains(eTemplateTags.Activation) && (tmp_dev.active == false || this.context.AddActionActivation))
                                {
                                    if (tmp_dev.StateActivation == Device.eStatus.Idle || tmp_dev.StateActivation == Device.eStatus.Working || tmp_dev.StateActivation == Device.eStatus.Timeout)
                                    {
                                        // Device status
                                        addStatusToFile(CommonTemplateProperties.CurrentDevice, "STARTED", CommonTemplateProperties.AccessFilepath);

                                        // Setting Working before the switch keeps the step
                                        // eligible if control comes back without a result. It also
                                        // makes the success check below treat the step as
                                        // attempted.
                                        tmp_dev.StateActivation = Device.eStatus.Working;

                                        Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                        // The new step state takes over the context and receives
                                        // CMD_TEMPLATE_NEXT_STATE directly; the break skips the
                                        // remaining steps.
                                        this.context.CurrentState = new CtrlStateActivation(this.TW_REF);
                                        this.context.Process(newMsg);

                                        break;
                                    }
                                }
                                // Rights
                                if (this.context.TemplateTagList.Contains(eTemplateTags.Rights))
                                {
                                    // Rights, Mirror, Push and SwitchingPrg follow the same
                                    // pattern, each with its own status field and state class.
                                    if (tmp_dev.StateRights == Device.eStatus.Idle || tmp_dev.StateRights == Device.eStatus.Working || tmp_dev.StateRights == Device.eStatus.Timeout)
                                    {
                                        // Device status
                                        addStatusToFile(CommonTemplateProperties.CurrentDevice, "STARTED", CommonTemplateProperties.AccessFilepath);

                                        tmp_dev.StateRights = Device.eStatus.Working;

                                        Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                        this.context.CurrentState = new CtrlStateRights(this.TW_REF);
                                        this.context.Process(newMsg);

                                        break;
                                    }
                                }
                                // Mirror
                                if (this.context.TemplateTagList.Contains(eTemplateTags.Mirror))
                                {
                                    if (tmp_dev.StateDataMirror == Device.eStatus.Idle || tmp_dev.StateDataMirror == Device.eStatus.Working || tmp_dev.StateDataMirror == Device.eStatus.Timeout)
                                    {
                                        // Device status
                                        addStatusToFile(CommonTemplateProperties.CurrentDevice, "STARTED", CommonTemplateProperties.AccessFilepath);

                                        tmp_dev.StateDataMirror = Device.eStatus.Working;

                                        Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                        this.context.CurrentState = new CtrlStateMirror(this.TW_REF);
                                        this.context.Process(newMsg);

                                        break;
                                    }
                                }
                                // Push
                                if (this.context.TemplateTagList.Contains(eTemplateTags.Push))
                                {
                                    if (tmp_dev.StatePush == Device.eStatus.Idle || tmp_dev.StatePush == Device.eStatus.Working || tmp_dev.StatePush == Device.eStatus.Timeout)
                                    {
                                        // Device status
                                        addStatusToFile(CommonTemplateProperties.CurrentDevice, "STARTED", CommonTemplateProperties.AccessFilepath);

                                        tmp_dev.StatePush = Device.eStatus.Working;

                                        Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                        this.context.CurrentState = new CtrlStatePush(this.TW_REF);
                                        this.context.Process(newMsg);

                                        break;
                                    }
                                }
                                // Switching Rules
                                if (this.context.TemplateTagList.Contains(eTemplateTags.SwitchingPrg))
                                {
                                    if (tmp_dev.StateSwitchingRule == Device.eStatus.Idle || tmp_dev.StateSwitchingRule == Device.eStatus.Working || tmp_dev.StateSwitchingRule == Device.eStatus.Timeout)
                                    {
                                        // Device status
                                        addStatusToFile(CommonTemplateProperties.CurrentDevice, "STARTED", CommonTemplateProperties.AccessFilepath);

                                        tmp_dev.StateSwitchingRule = Device.eStatus.Working;

                                        Msg newMsg = new Msg(eCommandID.CMD_TEMPLATE_NEXT_STATE);
                                        this.context.CurrentState = new CtrlStateSwitchingRule(this.TW_REF);
                                        this.context.Process(newMsg);

                                        break;
                                    }
                                }

                                // Reached when no step is left to start. Activation counts as
                                // passed when it is OK or still Idle; every other tagged step must
                                // be OK. The else-if chain stops at the first failing step.
                                bool successful = true;
                                if (this.context.TemplateTagList.Contains(eTemplateTags.Activation) &&
                                    tmp_dev.StateActivation != Device.eStatus.OK &&
                                    tmp_dev.StateActivation != Device.eStatus.Idle)
                                {
                                    successful = false;
                                }
                                else if (this.context.TemplateTagList.Contains(eTemplateTags.Rights) &&
                                         tmp_dev.StateRights != Device.eStatus.OK)
                                {
                                    successful = false;
                                }
                                else if (this.context.TemplateTagList.Contains(eTemplateTags.Mirror) &&
                                         tmp_dev.StateDataMirror != Device.eStatus.OK)
                                {
                                    successful = false;
                                }
                                else if (this.context.TemplateTagList.Contains(eTemplateTags.Push) &&
                                         tmp_dev.StatePush != Device.eStatus.OK)
                                {
                                    successful = false;
                                }
                                else if (this.context.TemplateTagList.Contains(eTemplateTags.SwitchingPrg) &&
                                         tmp_dev.StateSwitchingRule != Device.eStatus.OK)
                                {
                                    successful = false;
                                }

                                // Only a fully successful device gets the ALL OK log entry and
                                // status OK. In both cases the device is then ignored and
                                // selection restarts with CMD_STARTED_TEMPLATE.
                                if (successful)
                                {
                                    // Check status
                                    addStatusToFile(CommonTemplateProperties.CurrentDevice, "ALL OK", CommonTemplateProperties.AccessFilepath);

                                    this.TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.OK);
                                }

                                context.IgnoredDevices.Add(tmp_dev);

                                Msg endMsg = new Msg(eCommandID.CMD_STARTED_TEMPLATE);
                                this.context.Process(endMsg, 100);
                            }
                        }
                        break;
                    //PAUSING
                    case eCommandID.CMD_PAUSE:
                        {
                            // CMD_PAUSE is accepted without any action.
                            break;
                        }
                    default:
                        {
                            retVal = false;
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                // Any exception shows its stack trace and pauses the page instead of moving on to
                // another device.
                showUnknownErrorMsg(e.StackTrace);

                this.TW_REF.doPause();
            }

            return retVal;
        }
    }
}
