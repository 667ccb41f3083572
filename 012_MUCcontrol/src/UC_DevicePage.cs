using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// Base of the pages that send RequestGenerator's requests to the device (UC_ParamPage and the
    /// device administration pages): sends a request as the page's device job, parses the
    /// answer with the page's ResponseParser against the request's TIDs and hands the result to
    /// OnRead/OnWritten; a job that comes back without a request (the wizard's SendDummyDJ) goes to
    /// OnDummy with its read source.
    /// </summary>
    public class UC_DevicePage : UCtrlPage
    {
        /// <summary>
        /// The command a page's device job travels to the wizard and the main window with.
        /// </summary>
        public static eCommandID JobCommand = eCommandID.CMD_MCC_MGUI_AddDeviceJob;

        protected MUC_Device MUC_ref;
        protected ResponseParser ParserObj = new ResponseParser();
        protected TID_List RequestTID_ref;
        protected bool writing;

        public UC_DevicePage()
        {
        }

        public UC_DevicePage(string pageID, MUC_Device muc) : base(pageID)
        {
            MUC_ref = muc;
        }

        /// <summary>
        /// The job of one request: its answer is matched against tids.
        /// </summary>
        public MsgJob BuildReqMj(XmlDocument doc, TID_List tids)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, tids) { XSmlReqDoc = doc };
        }

        /// <summary>
        /// A search list with one entry for every value a request asks for (by the friendly name
        /// its answer is looked up under).
        /// </summary>
        public static SearchList SearchListOf(TID_List tids)
        {
            SearchList sl = new SearchList();
            if (tids != null)
            {
                foreach (NameToTID request in tids.Requests.Values)
                {
                    string name = request.FriendlyName;
                    if (sl.Entry.ContainsKey(name)) continue;
                    ObisObj entry = new ObisObj();
                    entry.FriendlyName = name;
                    SearchPath path;
                    entry.path = PathList.Path.TryGetValue(name, out path) ? path : new SearchPath();
                    sl.Entry[name] = entry;
                }
            }
            return sl;
        }

        /// <summary>
        /// The read state: the next answer is parsed against tids with the search list sl (all of
        /// tids when null).
        /// </summary>
        public void setReadState(TID_List tids, SearchList sl)
        {
            RequestTID_ref = tids;
            ParserObj.SetSearchList(sl ?? SearchListOf(tids));
            writing = false;
        }

        public void setWriteState(TID_List tids, SearchList sl)
        {
            setReadState(tids, sl);
            writing = true;
        }

        /// <summary>
        /// A value list of name, value, name, value ...
        /// </summary>
        protected static Value_List ValuesOf(params string[] namesAndValues)
        {
            Value_List values = new Value_List();
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                NameValue nv = new NameValue();
                nv.FriendlyName = namesAndValues[i];
                nv.Value = namesAndValues[i + 1];
                values.Values[nv.FriendlyName] = nv;
            }
            return values;
        }

        /// <summary>
        /// Shows the outcome of a write (or its timeout when ok is null) in label.
        /// </summary>
        protected static void ShowResult(Label label, bool? ok, string deOk, string enOk, string deError, string enError)
        {
            label.ForeColor = ok == true ? Color.DarkGreen : Color.DarkRed;
            label.Text = ok == null ? T("Keine Antwort (Timeout).", "No answer (timeout).") : ok == true ? T(deOk, enOk) : T(deError, enError);
        }

        /// <summary>
        /// Sends doc as this page's device job; inputs stay off until the answer or a timeout. The
        /// device handler sends a job to the device only when its source is MUC (or CACHE).
        /// </summary>
        protected void SendJob(XmlDocument doc, TID_List tids, bool write, eReadSource source)
        {
            if (write) setWriteState(tids, null); else setReadState(tids, null);
            SendMsgJob(BuildReqMj(doc, tids), write, source);
        }

        protected void SendMsgJob(MsgJob mj, bool write, eReadSource source)
        {
            SendMsgJobs(new List<MsgJob>() { mj }, write, source);
        }

        /// <summary>
        /// Sends the jobs as one device job of the page.
        /// </summary>
        protected void SendMsgJobs(List<MsgJob> jobs, bool write, eReadSource source)
        {
            Msg msg = new Msg(JobCommand);
            msg.userCtrlPage = this;
            msg.wizard = wizard;
            DeviceJob dj = new DeviceJob(pageID + (write ? "W" : "R"), write ? "W" : "R", this);
            dj.RootMsgReference = msg;
            dj.WizardReference = wizard;
            foreach (MsgJob mj in jobs)
            {
                mj.ReadSource = source;
                dj.addMsgJob(mj);
            }
            msg.deviceJob = dj;
            Status = eState.WAITING;
            InputEnable(false);
            onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Every finished job of the message's device job is taken once: a job without a request
        /// and without an answer is the wizard's dummy job, any other is parsed as the answer of
        /// the page's request (a request answered in parts hands each part on as a job of its
        /// own, without the request).
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
                DeviceJob dj = msg.deviceJob as DeviceJob;
                if (dj == null) return;
                dj.resetSeeking_NextIMsgJob();
                MsgJob mj;
                while ((mj = dj.getNextMsgJob()) != null)
                {
                    if (mj.current_status != DeviceStatusId.Done || mj.getAlreadyParsed()) continue;
                    if ((mj.XSmlReqDoc == null || !mj.XSmlReqDoc.HasChildNodes) && (mj.XSmlResDoc == null || !mj.XSmlResDoc.HasChildNodes))
                    {
                        mj.setAlreadyParsed(true);
                        Status = eState.IDLE;
                        OnDummy(mj.ReadSource);
                    }
                    else if (mj.XSmlResDoc != null && mj.XSmlResDoc.HasChildNodes && OnAnswer(mj))
                    {
                        mj.setAlreadyParsed(true);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true once the answer is complete (every value asked for has its answer; at once
        /// when the request asked for none).
        /// </summary>
        protected virtual bool OnAnswer(MsgJob mj)
        {
            bool none = ParserObj.result.searchList == null || ParserObj.result.searchList.Entry.Count == 0;
            if (!none && !ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, !writing)) return false;
            Status = eState.DATA_READY;
            bool ok = writing ? CheckWriteResponse(ParserObj) : CheckReadResponse(ParserObj);
            InputEnable(true);
            if (writing) OnWritten(ok); else OnRead(ok);
            return true;
        }

        protected virtual void OnDummy(eReadSource source)
        {
            InputEnable(true);
        }

        protected virtual void OnRead(bool ok) { }
        protected virtual void OnWritten(bool ok) { }

        public virtual void InputEnable(bool enable)
        {
            WriteButtonEnableVisible(true, enable);
        }

        public override void onTimeoutOccored(object barker)
        {
            Status = eState.ERROR;
            InputEnable(true);
            OnFailed();
        }

        protected virtual void OnFailed() { }

        public override void refresh()
        {
            StatusTag.StatusTagChange(this);
        }

        /// <summary>
        /// The text of the current language.
        /// </summary>
        protected static string T(string de, string en)
        {
            return CurrentLanguageID == "DE" ? de : en;
        }

        /// <summary>
        /// Shows a value the page or the device refused in the page's info panel, in red, as
        /// CheckWriteResponse shows the device's errors.
        /// </summary>
        protected void ReportRefused(string de, string en)
        {
            if (uCtrlInfo == null) return;
            uCtrlInfo.addInfo("DE", "Schreiben\n\n", de, Color.DarkRed);
            uCtrlInfo.addInfo("EN", "Write\n\n", en, Color.DarkRed);
            uCtrlInfo.flag = "ErrorTextAdded";
            uCtrlInfo.switchToLanguage();
        }
    }
}
