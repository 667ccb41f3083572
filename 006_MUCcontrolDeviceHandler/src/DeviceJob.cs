/*
 * Tracks one device-level job made up of several MsgJob entries. It keeps them in a list and hands
 * them out through three independent cursors (next, next handled, next unhandled). It also totals
 * their request and response message counts, derives a percentage progress and a combined delivery
 * mode, and runs a one-second response timer. Progress and timeout changes reach the user
 * interface only through the delOnDeviceJobToGUI event, each carrying an eCommandID. Every added
 * MsgJob receives this job's SML instance. getProgressValue reads MsgReqCount and MsgRspCount as
 * last stored and does not recount them, so the count methods or the firmware counters must be
 * updated first to get a fresh figure.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SMLInteropt;
using CommonData;

namespace MUCcontrol_DeviceHandler
{
    public class DeviceJob : IDeviceJob
    {
        /// <summary>
        /// Signature of the GUI callback; every notification passes this job and one eCommandID.
        /// </summary>
        public delegate void OnDeviceJobToGUIDelegate(DeviceJob dj, eCommandID cmd);

        /// <summary>
        /// Commands sent through delOnDeviceJobToGUI: Update comes from setStatus, Clear from
        /// Clear, ResponseTimeout from the timer handler, DisableTimeout from setStatus in the
        /// Progress0Percent case, and ResetTimeout from resetProgressBarTimeout.
        /// </summary>
        public enum eCommandID : int
        {
            Cmd_Update = 0,
            Cmd_Clear = 1,
            Cmd_ResponseTimeout = 2,
            Cmd_ResetTimeout = 3,
            Cmd_DisableTimeout = 4,
        }

        /// <summary>
        /// Bit values, so several sources can be held together in deliveryModes; Mixed is only
        /// returned by getDeliveryModes and is never stored as a bit.
        /// </summary>
        public enum eDeliveryModes : int
        {
            Unknown = 1,
            Cache = 2,
            Muc = 4,
            Import = 8,
            Mixed = 16,
        }

        public string Id;
        public bool IsMultiPart = false;
        /// <summary>
        /// -1 means no id has been assigned yet; the getter draws one lazily from the static pool.
        /// </summary>
        private int _Id_PartOfSMLTID = -1;
        /// <summary>
        /// Static, so all DeviceJob instances share one counter; MsgJob has its own separate pool.
        /// </summary>
        private static int _Id_PartOfSMLTID_Pool = 0;

        public string serialId;
        public string serverId;
        public string username;
        public string password;

        /// <summary>
        /// Set when the response timer runs out while a GUI subscriber is attached; cleared by
        /// resetResponseTimer.
        /// </summary>
        public bool TimeoutOccored = false;
        public string WizzardFunctionItemId;

        public CommonResources.eMsgComVariant msgComVariant = CommonResources.MsgComVariant;
        public CommonResources.eUploadType uploadType;
        public CommonResources.eUploadVariant uploadVariant;

        public CommonResources.eBehaviorOnConnectionLost behaviorOnConnectionLost;
        /// <summary>
        /// Once enabled it ticks every 1000 ms; each tick goes to responseTimerHandler, which
        /// System.Timers.Timer raises on a thread-pool thread.
        /// </summary>
        public System.Timers.Timer ResponseTimer;
        /// <summary>
        /// Ticks counted since the last reset; compared against responseTimeoutValue_max.
        /// </summary>
        private int responseTimeoutValue_current;
        /// <summary>
        /// With 121 the timeout fires on the 122nd tick after a reset, about two minutes at the
        /// 1000 ms interval.
        /// </summary>
        private int responseTimeoutValue_max = 121;

        /// <summary>
        /// Bit set built by refreshDeliveryModes from eDeliveryModes values; the Unknown bit (1)
        /// stays set after a refresh and getDeliveryModes ignores it.
        /// </summary>
        private uint deliveryModes;

        public string firmwareUpdate_filePath;
        public long firmwareUpdate_fileSize;
        public long firmwareUpdate_fileSize_handled;
        private int firmwareUpdate_requestCount_max_;
        private int firmwareUpdate_requestCount_handled_;
        public string firmwareUpdate_smlFileVersion;
        public bool DoAlsoCloseWizard = true; 


        public object OwnerReference;
        public object RootMsgReference;
        public object WizardReference;
        public object PageReference;
        public object GridReference;

        public DeviceStatusId previos_status;
        public DeviceStatusId current_status;
        public event OnDeviceJobToGUIDelegate delOnDeviceJobToGUI;
        public DateTime startTime;

        public bool Cacheable_Req = true;
        public bool Cacheable_Res = true;


        /// <summary>
        /// Totals across the message jobs, or mirrored from the firmware counters; setStatus and
        /// getProgressValue compare them with each other.
        /// </summary>
        public int MsgReqCount;
        public int MsgRspCount;
        /// <summary>
        /// Last value stored by getProgressValue, or forced by setStatus; once it is 100,
        /// getProgressValue returns 100 without recomputing.
        /// </summary>
        public int ProgressValue;


        /// <summary>
        /// Remembers whether enable or disable was called last, so resetResponseTimer only restarts
        /// a timer that is meant to run.
        /// </summary>
        private bool timeoutTimerEnabled = true;
        public int First_Transfer_Delay = -1;
        public int SML_File_Delay = -1;
        public bool showNextUCtrlAfterThisRemoved = true;
        public int fileUpload_windowSize = -1;
        public int fileUpload_internMsgDelay = -1;
        public int GridId=-1;

        public SML sml;

        /// <summary>
        /// All message jobs in insertion order. The three lists below record which jobs each cursor
        /// method has already returned, so each cursor steps through msgJobs on its own and is
        /// rewound by its resetSeeking method.
        /// </summary>
        private List<IMsgJob> msgJobs;
        private List<IMsgJob> msgJobsTraverseHandled;
        private List<IMsgJob> msgJobsTraverseUnhandled;
        private List<IMsgJob> msgJobsTraverseAll;

        public int Id_PartOfSMLTID {

            set
            {
            }
            get
            {

                // Lazy assignment: the id is computed once per instance and then cached.
                if (_Id_PartOfSMLTID < 0)
                {
                    string ByteOrValue_Hex_UpCase = null;
                    string str_tmp = null;

                    do
                    {

                        // Pool values run from 0 to 65534: after 65534 is handed out the pool
                        // reaches 65535 and is reset to 0, so ids repeat after that many
                        // assignments.
                        _Id_PartOfSMLTID = _Id_PartOfSMLTID_Pool++;
                        if (_Id_PartOfSMLTID_Pool >= 65535)
                        {
                            _Id_PartOfSMLTID_Pool = 0;
                        }


                        // The candidate passes through Converter's hex and byte-array conversions,
                        // and the loop retries with the next pool value while the resulting string
                        // contains a ';' character.
                        ByteOrValue_Hex_UpCase = Converter.SLongToHexString(_Id_PartOfSMLTID);
                        byte[] byteArray = Converter.HexStringToByteArray(ByteOrValue_Hex_UpCase);
                        str_tmp = Converter.ByteArrayToString(byteArray);

                    } while (str_tmp.IndexOf(';') > -1);

                }

                return _Id_PartOfSMLTID;
            }
        }

        public int ResponseTimeoutValue_Max
        {
            get
            {
                return responseTimeoutValue_max;
            }
            set
            {
                responseTimeoutValue_max = value;
            }
        }

        /// <summary>
        /// Read-only view of the elapsed tick count; assignments are ignored.
        /// </summary>
        public int ResponseTimeoutValue
        {
            get
            {
                return responseTimeoutValue_current;
            }
            set
            {
            }
        }

        /// <summary>
        /// Setting the firmware request total also sets MsgReqCount, so setStatus and
        /// getProgressValue compare firmware progress using the same counters as message jobs.
        /// </summary>
        public int firmwareUpdate_requestCount_max
        {
            get
            {
                return firmwareUpdate_requestCount_max_;
            }
            set
            {
                firmwareUpdate_requestCount_max_ = value;
                MsgReqCount = firmwareUpdate_requestCount_max_;
            }
        }

        /// <summary>
        /// Mirrors into MsgRspCount in the same way the request total mirrors into MsgReqCount.
        /// </summary>
        public int firmwareUpdate_requestCount_handled
        {
            get
            {
                return firmwareUpdate_requestCount_handled_;
            }
            set
            {
                firmwareUpdate_requestCount_handled_ = value;
                MsgRspCount = firmwareUpdate_requestCount_handled_;
            }
        }


        /// <summary>
        /// The response timer is created and wired here but not started; enableResponseTimer starts
        /// it. The start time is taken now and can be reset with setStartTime.
        /// </summary>
        public DeviceJob(string id, string serialId, object pageReference)
        {

            Id = id;
            this.serialId = serialId;

            PageReference = pageReference;
            WizardReference = null;

            deliveryModes = (uint)eDeliveryModes.Unknown;
            sml = new SML();
            msgJobs = new List<IMsgJob>();
            msgJobsTraverseHandled = new List<IMsgJob>();
            msgJobsTraverseUnhandled = new List<IMsgJob>();
            msgJobsTraverseAll = new List<IMsgJob>();

            current_status = DeviceStatusId.Idle;
            previos_status = current_status;

            MsgReqCount = 0;

            firmwareUpdate_filePath = null;

            ResponseTimer = new System.Timers.Timer();
            ResponseTimer.Elapsed += new System.Timers.ElapsedEventHandler(responseTimerHandler);

            setStartTime();
        }

        public void setStatus(DeviceStatusId next_status)
        {
            previos_status = current_status;
            current_status = next_status;

            // When the job ends with requests still unanswered, behaviorOnConnectionLost decides
            // the result shown: Progress100Percent forces 100, which getProgressValue then keeps
            // returning.
            if (next_status == DeviceStatusId.Done && behaviorOnConnectionLost == CommonResources.eBehaviorOnConnectionLost.Progress100Percent && MsgReqCount > MsgRspCount)
            {
                ProgressValue = 100;
            }

            // Progress0Percent instead zeroes the progress and both counters, stops the response
            // timer and tells the GUI to disable its timeout display.
            if (next_status == DeviceStatusId.Done &&
                behaviorOnConnectionLost == CommonResources.eBehaviorOnConnectionLost.Progress0Percent &&
                MsgReqCount > MsgRspCount
            )
            {
                ProgressValue = 0;

                MsgReqCount = 0;
                MsgRspCount = 0;

                disableResponseTimer();
                disableProgressBarTimeout();

            }

            // Every status change, whatever the status, ends with a Cmd_Update notification when a
            // subscriber is attached.
            if (delOnDeviceJobToGUI != null)
            {
                delOnDeviceJobToGUI(this, eCommandID.Cmd_Update);
            }
        }

        public string getCurrentTimeoutValue()
        {
            // Formats as current/max, for example "37/121".
            return responseTimeoutValue_current.ToString() + "/" + responseTimeoutValue_max.ToString();
        }

        public void responseTimerHandler(object sender, System.Timers.ElapsedEventArgs e)
        {


            // Counts one step per tick up to the maximum; the tick that finds the count already at
            // the maximum stops the timer and reports the timeout instead of counting further.
            if (responseTimeoutValue_current >= responseTimeoutValue_max)
            {
                disableResponseTimer();
                // TimeoutOccored is set only inside this check, so without a subscriber the timer
                // stops without setting it.
                if (delOnDeviceJobToGUI != null)
                {
                    TimeoutOccored = true;
                    delOnDeviceJobToGUI(this, eCommandID.Cmd_ResponseTimeout);
                }
            }
            else
            {
                responseTimeoutValue_current++;
            }
            
        }

        public void enableResponseTimer()
        {
            // Fixes the tick length at one second, which makes the count in
            // responseTimeoutValue_current mean seconds.
            ResponseTimer.Interval = 1000;
            if (!ResponseTimer.Enabled)
            {
                ResponseTimer.Enabled = true;
            }
            timeoutTimerEnabled = true;
        }
        public void disableResponseTimer()
        {
            ResponseTimer.Enabled = false;
            timeoutTimerEnabled = false;
        }
        private void disableProgressBarTimeout()
        {
            if (delOnDeviceJobToGUI != null)
            {
                delOnDeviceJobToGUI(this, eCommandID.Cmd_DisableTimeout);
            }
        }

        public void resetResponseTimer()
        {
            try
            {
                // Turning the timer off and on again restarts its 1000 ms interval from now; a
                // timer stopped through disableResponseTimer stays stopped.
                if (timeoutTimerEnabled)
                {
                    ResponseTimer.Enabled = false;
                    ResponseTimer.Interval = 1000;
                    if (!ResponseTimer.Enabled)
                    {
                        ResponseTimer.Enabled = true;
                    }
                }
                // The counter and the timeout flag are reset even when the timer is not restarted;
                // any exception from the timer is swallowed.
                responseTimeoutValue_current = 0;
                TimeoutOccored = false;
            }
            catch
            {
            }
        }
        private void resetProgressBarTimeout()
        {
            if (delOnDeviceJobToGUI != null)
            {
                delOnDeviceJobToGUI(this, eCommandID.Cmd_ResetTimeout);
            }
        }

        /// <summary>
        /// Returns a value from 0 to 100 and stores it in ProgressValue; exceptions inside are
        /// swallowed and leave counter at whatever it had reached.
        /// </summary>
        public int getProgressValue()
        {

            int counter = 0;
            try
            {

                // Latched result: a stored 100 is returned at once.
                if (ProgressValue >= 100)
                {
                    return 100;
                }

                // Firmware branch: the ratio of handled to maximum requests, rounded; for example,
                // 30 of 40 gives 75.
                if (firmwareUpdate_requestCount_max_ > 0)
                {

                    counter = (int)Math.Round(((float)firmwareUpdate_requestCount_handled_ / (float)firmwareUpdate_requestCount_max_) * 100);

                    // A full ratio shows 99 while responses still trail requests. Once responses
                    // have caught up with requests the result is 100 even if the ratio is lower,
                    // because this else-if is reached whenever the first test fails.
                    if (counter >= 100 && MsgRspCount < MsgReqCount)
                    {
                        counter = 99;
                    }
                    else if (MsgRspCount >= MsgReqCount)
                    {
                        counter = 100;
                    }

                }
                else if (MsgReqCount > 0)
                {

                    // isOverloading becomes true when at least one job with an unknown response
                    // count is still running; responseTIdsCount_sum collects the expected
                    // transaction ids of all jobs.
                    bool isOverloading = false;
                    int responseCount = 0;

                    int responseTIdsCount_sum = 0;
                    int close_responses = 0;

                    foreach (MsgJob msgJob in msgJobs)
                    {

                        int requestsCount = msgJob.lastXSMLReqMsgCount;
                        int responseCount_local = msgJob.lastXSMLRspMsgCount;
                        int responseTIdsCount_local = 0;

                        // Without an expected count the job's last request count is used;
                        // otherwise the expected responses plus the open and close responses are
                        // used, so 8 expected gives 10.
                        if (msgJob.expectedRspCount <= 0)
                        {
                            responseTIdsCount_local = requestsCount;
                        }
                        else
                        {
                            responseTIdsCount_local = msgJob.expectedRspCount + 2; // Das 2 heißt: Open- und Close-Response kommen noch dazu
                            // Hat man nur einen Auftrag abgesetzt, dann steht im OpenReq ein "TID_Begin"
                            // Dieser wird im Transportlayer aber nur bei NICHT vorhandenen einzelnen TIDs (innerhalb dieses Auftrages) verwendet. Dann wird also ein gesonderter TID_Open gesendet. 
                            // Ist der Auftrag aber ein "Bündelauftrag", so wird kein TID_Open gebildet und die TID des ersten Auftrags wird als "TID_Open" genommen
                        }

                        if (msgJob.expectedRspVariant == CommonResources.eExpectedRspVariant.UnknownRspCount && msgJob.current_status != DeviceStatusId.Abbort && msgJob.current_status != DeviceStatusId.Done)
                        {
                            isOverloading = true;
                            responseCount += responseCount_local;
                        }

                        if (msgJob.ContainsCloseRsp)
                        {
                            close_responses++;
                        }

                        responseTIdsCount_sum += responseTIdsCount_local;

                    }


                    // When every job has received its close response the transfer is complete, so
                    // the timer is stopped and 100 is reported. With no jobs at all, 0 >= 0 also
                    // takes this path.
                    if (close_responses >= msgJobs.Count)
                    {
                        disableResponseTimer();
                        counter = 100;
                    }
                    else
                    {

                        // Normal case: responses over requests, truncated, so 7 of 20 gives 35.
                        // While an unknown-count job is running the divisor is the summed
                        // transaction ids instead, so 4 responses out of 10 ids gives 40.
                        if (!isOverloading)
                        {
                            counter = (int)((float)MsgRspCount / (float)MsgReqCount * 100);
                        }
                        else
                        {
                            counter = (int)((float)MsgRspCount / (float)responseTIdsCount_sum * 100);
                        }

                        // While the device is still connected, a full ratio is held at 99, so in
                        // that state only the close-response path above reports 100; otherwise
                        // values above 100 are clamped.
                        if (counter >= 100)
                        {
                            if (CommonResources.Device_Connected)
                            {
                                counter = 99;
                            }
                            else
                            {
                                if (counter > 100)
                                {
                                    counter = 100; // Falls da was Falsches drin steht!
                                }
                            }
                        }

                    }


                }

            }
            catch
            {
            }

            // Final clamp covering the firmware branch and any value computed before an exception.
            if (counter > 100)
            {
                counter = 100; // Falls da was Falsches drin steht!
            }

            ProgressValue = counter;
            return counter;
        }

        public void setStartTime()
        {
            startTime = System.DateTime.Now;
        }
        public string getStartTime()
        {

            return startTime.ToString("HH:mm:ss");
        }

        public string getStartSince()
        {

            string since;

            TimeSpan ts = DateTime.Now.Subtract(startTime);
            // Hours come from TotalHours, so spans longer than a day keep counting up, e.g.
            // 26:05:09.
            since = String.Format("{0:00}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);

            return since;
        }

        /// <summary>
        /// Maps the bit set to one answer: exactly one of Cache, Import and Muc gives that mode,
        /// two or more give Mixed, and none gives Unknown. For example, bits 1+2+4 = 7 (Unknown,
        /// Cache, Muc) give Mixed.
        /// </summary>
        public eDeliveryModes getDeliveryModes()
        {
            eDeliveryModes retVal = eDeliveryModes.Unknown;
            if ((deliveryModes & (uint)eDeliveryModes.Cache) == (uint)eDeliveryModes.Cache)
            {
                if ((deliveryModes & (uint)eDeliveryModes.Import) == (uint)eDeliveryModes.Import || (deliveryModes & (uint)eDeliveryModes.Muc) == (uint)eDeliveryModes.Muc)
                {
                    retVal = eDeliveryModes.Mixed;
                }
                else
                {
                    retVal = eDeliveryModes.Cache;
                }
            }
            else
            {
                if ((deliveryModes & (uint)eDeliveryModes.Import) == (uint)eDeliveryModes.Import)
                {
                    if ((deliveryModes & (uint)eDeliveryModes.Cache) == (uint)eDeliveryModes.Cache || (deliveryModes & (uint)eDeliveryModes.Muc) == (uint)eDeliveryModes.Muc)
                    {
                        retVal = eDeliveryModes.Mixed;
                    }
                    else
                    {
                        retVal = eDeliveryModes.Import;
                    }
                }
                else
                {

                    if ((deliveryModes & (uint)eDeliveryModes.Muc) == (uint)eDeliveryModes.Muc)
                    {
                        if ((deliveryModes & (uint)eDeliveryModes.Cache) == (uint)eDeliveryModes.Cache || (deliveryModes & (uint)eDeliveryModes.Import) == (uint)eDeliveryModes.Import)
                        {
                            retVal = eDeliveryModes.Mixed;
                        }
                        else
                        {
                            retVal = eDeliveryModes.Muc;
                        }
                    }
                }
            }
            return retVal;
        }

        public void refreshDeliveryModes()
        {

            if (msgJobs != null)
            {

                // Rebuilt from scratch on each call so removed jobs stop contributing; it starts
                // from the Unknown bit.
                deliveryModes = (uint)eDeliveryModes.Unknown;

                foreach (MsgJob msgJob in msgJobs)
                {

                    switch (msgJob.ReadSource)
                    {

                        case eReadSource.CACHE:
                            // Each flag is added only if its bit is not yet set, so the sum acts
                            // as a bitwise OR even when many jobs share a source; read sources
                            // other than these three add nothing.
                            if ((deliveryModes & (uint)eDeliveryModes.Cache) != (uint)eDeliveryModes.Cache)
                            {
                                deliveryModes += (uint)eDeliveryModes.Cache;
                            }
                            break;

                        case eReadSource.IMPORT:
                            if ((deliveryModes & (uint)eDeliveryModes.Import) != (uint)eDeliveryModes.Import)
                            {
                                deliveryModes += (uint)eDeliveryModes.Import;
                            }
                            break;

                        case eReadSource.MUC:
                            if ((deliveryModes & (uint)eDeliveryModes.Muc) != (uint)eDeliveryModes.Muc)
                            {
                                deliveryModes += (uint)eDeliveryModes.Muc;
                            }
                            break;
                    } // switch

                }

            }

        }


        /// <summary>
        /// Returns false for null, or for any IMsgJob that is not a MsgJob, since the failed cast
        /// is caught. Duplicates are not checked.
        /// </summary>
        public bool addMsgJob(IMsgJob msgJob)
        {

            try
            {
                if (msgJob != null)
                {

                    MsgJob msgJob_copy = (MsgJob)msgJob;
                    // The job gets this DeviceJob's SML instance; MsgJob.getSMLReqData and
                    // getSMLRespData return null while sml is unset.
                    msgJob_copy.sml = this.sml;

                    msgJobs.Add(msgJob_copy);
                    refreshDeliveryModes();
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        
        
        public MsgJob getNextMsgJob()
        {
            return (MsgJob)getNextIMsgJob();
        }

        /// <summary>
        /// Cursor over msgJobs: each call returns the first job that is not aborted and has not
        /// been returned since the last resetSeeking_NextIMsgJob, or null when none remain.
        /// </summary>
        public IMsgJob getNextIMsgJob()
        {

            MsgJob retVal = null;
            try
            {
                if (msgJobs != null && msgJobs.Count > 0)
                {
                    // Fehlermeldung "InvalidOperationException" Reason: der foreach zählt dabei mit.
                    // Also der wird schon zu früh beendet!	
                    using (IEnumerator<IMsgJob> enumerator = new List<IMsgJob>(msgJobs).GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            MsgJob msgJob = (MsgJob)enumerator.Current;

                            if (msgJob.current_status != DeviceStatusId.Abbort && !msgJobsTraverseAll.Contains(msgJob))
                            {
                                retVal = msgJob;
                                msgJobsTraverseAll.Add(msgJob);
                                break;
                            }

                        }
                    }

                }
            }
            catch
            {
            }
            return retVal;
        }

        public void resetSeeking_NextIMsgJob()
        {
            msgJobsTraverseAll.Clear();
        }

        /// <summary>
        /// Like getNextHandledMsgJob, but also takes the job out of msgJobs and out of the handled
        /// cursor's record, so the record does not keep a removed job.
        /// </summary>
        public MsgJob getNextHandledMsgJobOnPop()
        {
            MsgJob retVal = (MsgJob)getNextHandledIMsgJob();
            if (retVal != null)
            {
               msgJobs.Remove(retVal);
               msgJobsTraverseHandled.Remove(retVal);
            }
            return retVal;
        }
        public MsgJob getNextHandledMsgJob()
        {
            return (MsgJob)getNextHandledIMsgJob();
        }
        /// <summary>
        /// Cursor over finished jobs that have response content; it iterates a copy of msgJobs
        /// because the aborted case below removes jobs from the live list during the loop.
        /// </summary>
        public IMsgJob getNextHandledIMsgJob()
        {

            MsgJob retVal = null;
            try
            {
                if (msgJobs != null && msgJobs.Count > 0)
                {

                    using (IEnumerator<IMsgJob> enumerator = new List<IMsgJob>(msgJobs).GetEnumerator())
                    {

                        while (enumerator.MoveNext())
                        {
                            MsgJob msgJob = (MsgJob)enumerator.Current;

                          
                            
                            if (msgJob.current_status == DeviceStatusId.Done && msgJob.XSmlResDoc.HasChildNodes)
                            {

                                // Done jobs already returned since the last
                                // resetSeeking_NextHandledIMsgJob are skipped.
                                if (msgJobsTraverseHandled.Contains(msgJob))
                                {
                                    continue;
                                }

                                retVal = msgJob;
                                msgJobsTraverseHandled.Add(msgJob);
                                break;
                               
                                
                            }
                            // ... wo Aborted-Abkürzungen aufgegriffen werden müssen
                            else if (msgJob.current_status == DeviceStatusId.Abbort && msgJob.XSmlResDoc.HasChildNodes)
                            {
                                // An aborted job with a response is returned once and removed from
                                // msgJobs at once instead of being recorded, so it cannot be
                                // returned again.
                                retVal = msgJob;
                                msgJobs.Remove(msgJob);
                                break;
                            }

                        }
                    }
                }
            }
            catch
            {
            }
            return retVal;
        }
        public void resetSeeking_NextHandledIMsgJob()
        {
            msgJobsTraverseHandled.Clear();
        }

        public MsgJob getNextUnhandledMsgJob()
        {
            return (MsgJob)getNextUnhandledIMsgJob();
        }

        /// <summary>
        /// Cursor over jobs whose status is not Done, which includes idle and aborted jobs. It can
        /// enumerate msgJobs directly because it only changes msgJobsTraverseUnhandled and stops
        /// right after.
        /// </summary>
        public IMsgJob getNextUnhandledIMsgJob()
        {
            
            MsgJob retVal = null;

            try
            {

                if (msgJobs != null && msgJobs.Count > 0)
                {

                    foreach (MsgJob msgJob in msgJobs)
                    {
                        
                        if (msgJob.current_status != DeviceStatusId.Done && !msgJobsTraverseUnhandled.Contains(msgJob))
                        {
                            retVal = msgJob;
                            msgJobsTraverseUnhandled.Add(msgJob);
                            break;
                        }

                    }

                }

            }
            catch
            {
            }

            return retVal;
        }

        public void resetSeeking_NextUnhandledIMsgJob()
        {
            msgJobsTraverseUnhandled.Clear();
        }

        /// <summary>
        /// Recounts the request messages of every non-aborted job and overwrites MsgReqCount with
        /// the total; each job caches its own count in lastXSMLReqMsgCount, which getProgressValue
        /// reads.
        /// </summary>
        public int getXSMLReqMsgCount()
        {
            int reqCount = 0;
            if (msgJobs != null && msgJobs.Count > 0)
            {
                foreach (MsgJob msgJob in msgJobs)
                {
                    if (msgJob.current_status != DeviceStatusId.Abbort)
                    {
                        reqCount += msgJob.getXSMLReqMsgCount();
                    }
                }
            }
            MsgReqCount = reqCount;
            return MsgReqCount;
        }
        public int getXSMLRspMsgCount(bool forceCount)
        {
            int rspCount = 0;

            if (msgJobs != null && msgJobs.Count > 0)
            {
                foreach (MsgJob msgJob in msgJobs)
                {

                    if (msgJob.current_status != DeviceStatusId.Abbort)
                    {

                        // forceCount recounts every response document. Otherwise known-count jobs
                        // are recounted, unknown-count jobs add their cached
                        // lastXSMLRspMsgCountAll, and jobs of any other variant add nothing.
                        if (forceCount)
                        {
                            rspCount += msgJob.getXSMLRspMsgCount();
                        }
                        else if (msgJob.expectedRspVariant == CommonResources.eExpectedRspVariant.WellknownRspCount)
                        {
                            rspCount += msgJob.getXSMLRspMsgCount();
                        }
                        else if (msgJob.expectedRspVariant == CommonResources.eExpectedRspVariant.UnknownRspCount)
                        {
                            rspCount += msgJob.lastXSMLRspMsgCountAll;
                        } 

                    }

                }
            }

            // MsgRspCount never decreases here: if it holds 12 and the new total is 10, 12 is
            // kept. Only setStatus or the firmware counter setter lower it.
            if (MsgRspCount < rspCount)
            {
                MsgRspCount = rspCount;
            }
            return MsgRspCount;

        }

        public int getXSMLRspMsgCount()
        {
            return getXSMLRspMsgCount(false);
        }

        /// <summary>
        /// Only notifies the GUI with Cmd_Clear; the job lists and counters are left as they are.
        /// </summary>
        public void Clear()
        {
            if (delOnDeviceJobToGUI != null)
            {
                delOnDeviceJobToGUI(this, eCommandID.Cmd_Clear);
            }

        }
    }
}
