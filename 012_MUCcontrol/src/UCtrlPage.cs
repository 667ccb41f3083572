using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonData;
using ProcessMonitor;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// Base of a wizard page: its ID, its place in the wizard's chain of pages, the station point
    /// of the process monitor that stands for it, and the state its device jobs put it in. Pages
    /// send messages to their wizard through the static onUCtrlPageToWizardDelegate.
    /// </summary>
    public class UCtrlPage : UserControl
    {
        public enum eState
        {
            NONE, INIT, Initial, Idle, READY, DISABLE, CONNECTING_SUCCEEDED, WRITE, INPROCESS, SUCCESS, ERROR, ERRORSTEP,
            // states the screens set and test
            CLEAN, Deactivated, Init, NO_STATUS, INVALID, clWarning, CreatedButNeverLoaded,
            // the pages' names of the states the main window offers refresh by: read, failed, reading
            IDLE = READY, ReadyToShow = READY, RECEIVED = READY, DATA_READY = READY, Loadcomplete = READY, DONE = READY,
            OK = READY, FinishOk = READY, finishedOK = READY, COMPLETED = READY, Connected = READY, FINISHED = READY,
            REFRESHED = READY, STATE_OK = READY, Finish = READY, LoadingFinishedSuccessfull = READY,
            RECEIVED_TIMEOUT = ERROR, Timeout = ERROR, DataNone = ERROR, NOK = ERROR, Error = ERROR, finishedError = ERROR,
            COMM_ERROR = ERROR, FAILED = ERROR, INACTIVE = ERROR, NEVER = ERROR, STATE_ERR = ERROR, STATE_NOTICE = ERROR,
            TIMEOUT = ERROR, TIMEOUT_ERROR = ERROR, READ_ERROR = ERROR, NotAvail = ERROR, LoadingFinishedWithError = ERROR,
            Connecting = INPROCESS, Requesting = INPROCESS, Reading = INPROCESS, SENDING = INPROCESS, WAITING = INPROCESS,
            waiting = INPROCESS, OPERATE = INPROCESS, Busy = INPROCESS, BUSY = INPROCESS, EXECUTING = INPROCESS,
            PENDING = INPROCESS, PROCESSING = INPROCESS, PROGRESS = INPROCESS, STATE_BUSY = INPROCESS,
            DEVICE_BUSY = INPROCESS, CmdSended = INPROCESS
        }

        /// <summary>
        /// How the pages are navigated in this edition (FormMSCfg and the template control state
        /// set it for all pages).
        /// </summary>
        public enum eBehavior { TREEVIEW, PROCESS_MONITOR, normal, factoryOnlyVitogate300, REMOTE, INDIVIDUAL }
        public static eBehavior behavior = eBehavior.TREEVIEW;

        /// <summary>
        /// What a page asks its controller to do again after it loaded data (UC_SaisonRules).
        /// </summary>
        public enum CommandMode { MODE_GET_RULES }

        /// <summary>
        /// STANDARD: the page keeps its designed size in the adjusting panel; PANELSIZE_100 fills
        /// it; SMALL is the designed size of a page shown beside others.
        /// </summary>
        public enum ePanelSize { STANDARD, SMALL, PANELSIZE_100 }
        private ePanelSize panelSize = ePanelSize.STANDARD;
        public ePanelSize PanelSize
        {
            get { return panelSize; }
            set
            {
                panelSize = value;
                Dock = value == ePanelSize.PANELSIZE_100 ? DockStyle.Fill : DockStyle.None;
            }
        }

        /// <summary>
        /// The names of the actions whose answers CheckActionResponse checks.
        /// </summary>
        public static class ActionIds
        {
            public const string SnapshotCreate = "ServiceSnapshot";
        }

        public delegate void OnUCtrlPageToARCCtrlDelegate(params object[] cmds);
        /// <summary>
        /// The page's answers to the automatic remote control (ARC): the page and a result word.
        /// </summary>
        public event OnUCtrlPageToARCCtrlDelegate onUCtrlPageToARCCtrlDelegate;

        /// <summary>
        /// A page is working through a wizard's steps (the template wizards set it); the main
        /// window keeps such a page enabled and focused.
        /// </summary>
        public bool IsInProgress = false;
        /// <summary>
        /// The main window offers the refresh button for the page only while this is set.
        /// </summary>
        public bool RefreshAllowed = true;
        /// <summary>
        /// Set by a page when its device job timed out, until the next answer.
        /// </summary>
        protected bool TimeoutOccored = false;
        /// <summary>
        /// The step (station point ID) the page is at.
        /// </summary>
        public int CurrentSPointID = 0;
        /// <summary>
        /// Keep the apply controls disabled or hidden whatever the page asks for.
        /// </summary>
        public bool ApplyButton_ForceDisabled = false;
        public bool ApplyButton_ForceInvisible = false;
        /// <summary>
        /// Controls outside the page's control tree (context menus) that language switches relabel.
        /// </summary>
        protected List<Control> topLevelControls;
        /// <summary>
        /// Background of an input field holding a valid value, and of one the page refuses.
        /// </summary>
        protected Color ColorInputDefault = SystemColors.Window;
        protected Color ColorInputError = Color.Orange;

        // data the pages share (e.g. the firmware list read by one page and used by another)
        private static readonly Dictionary<string, object> commonUCtrlData = new Dictionary<string, object>();

        public delegate void OnUCtrlPageToWizardDelegate(Msg msg);
        public static event OnUCtrlPageToWizardDelegate onUCtrlPageToWizardDelegate;

        /// <summary>
        /// Static: one language for all pages.
        /// </summary>
        public static string CurrentLanguageID = "DE";

        public string pageID = "";
        private UCtrlPage nextPage;
        private UCtrlPage prevPage;

        public UCtrlTreeView uCtrlTreeView;
        public TreeNode treeNode;
        public string functionCollectionId;
        public ListViewItem listViewItem;
        public ItemList itemList;

        public StationPoint[] stationPoints;
        public UserControlProcessMonitor processMonitor;

        /// <summary>
        /// Each state the page takes is sent to the main window (CMD_MCC_MGUI_RefreshDialog), which
        /// offers refresh for the page shown as its state allows.
        /// </summary>
        public eState Status
        {
            get { return status; }
            set
            {
                status = value;
                onUCtrlPageToWizard(new Msg(eCommandID.CMD_MCC_MGUI_RefreshDialog) { userCtrlPage = this });
            }
        }
        private eState status = eState.IDLE;

        /// <summary>
        /// The wizard that owns the page, its info panel and the apply controls the page
        /// registered; lastWriteVisible/lastWriteEnabled are what the page last asked
        /// WriteButtonEnableVisible for, so a change of the connection can apply them again.
        /// </summary>
        public Wizard wizard;
        /// <summary>
        /// Removing the page's device job closes the page's whole wizard too (its other pages clear it).
        /// </summary>
        public bool DoAlsoCloseWizard = true;
        protected UsCtrlInfo uCtrlInfo;
        private List<Control> applyControls = new List<Control>();
        protected bool lastWriteVisible = true;
        protected bool lastWriteEnabled = true;
        /// <summary>
        /// Set by LoadData: the page shows values from a file, not from the device.
        /// </summary>
        public bool IsImported = false;
        /// <summary>
        /// The station point a page with several steps shows next (see onSelfAppearanceChange).
        /// </summary>
        public int FocusedNextSPointID = 0;

        /// <summary>
        /// The link the program is connected over (OnConnectionStatusChanged); writing to the
        /// device is allowed only over a live link.
        /// </summary>
        public static eConnectionSource ConnectionSource = eConnectionSource.UNKNOWN;
        private static List<WeakReference> loadedPages = new List<WeakReference>();

        public UCtrlPage()
        {
            Wizard.onWizardToUCtrlPagesDelegate += onWizardToUCtrlPages;
            Languages.onSwitchGlobalLanguageDelegate += onSwitchGlobalLanguage;
        }

        public UCtrlPage(string pageID) : this()
        {
            this.pageID = pageID;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Wizard.onWizardToUCtrlPagesDelegate -= onWizardToUCtrlPages;
                Languages.onSwitchGlobalLanguageDelegate -= onSwitchGlobalLanguage;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The wizard passes every message for a page to all pages; the one it is addressed to
        /// handles it.
        /// </summary>
        private void onWizardToUCtrlPages(Msg msg)
        {
            if (msg != null && msg.userCtrlPage == this)
            {
                onWizardToUCtrlPage(msg);
            }
        }

        private void onSwitchGlobalLanguage(string lanId)
        {
            CurrentLanguageID = lanId;
            switchToLanguage(lanId);
        }

        public void setWizardRef(Wizard wizard)
        {
            this.wizard = wizard;
        }

        public Wizard getWizardRef()
        {
            return wizard;
        }

        public void setProcessMonitorRef(UserControlProcessMonitor processMonitor)
        {
            this.processMonitor = processMonitor;
        }

        /// <summary>
        /// Adds a station point that stands for this page.
        /// </summary>
        public void setStationPointRef(StationPoint sp)
        {
            List<StationPoint> points = new List<StationPoint>();
            if (stationPoints != null) points.AddRange(stationPoints);
            points.Add(sp);
            stationPoints = points.ToArray();
        }

        /// <summary>
        /// A station point of the step with the given ID (pages with several steps).
        /// </summary>
        public void setStationPointRef(StationPoint sp, int sPointID)
        {
            setStationPointRef(sp);
            stationPointIDs[sPointID] = sp;
        }
        private Dictionary<int, StationPoint> stationPointIDs = new Dictionary<int, StationPoint>();

        public void setUCtrlInfoRef(UsCtrlInfo uCtrlInfo)
        {
            this.uCtrlInfo = uCtrlInfo;
        }

        public UsCtrlInfo getUCtrlInfoRef()
        {
            return uCtrlInfo;
        }

        public string PageID()
        {
            return pageID;
        }

        /// <summary>
        /// Links page after this one in the wizard's chain (and this one before it).
        /// </summary>
        public void addNextPage(UCtrlPage page)
        {
            nextPage = page;
            if (page != null) page.prevPage = this;
        }

        /// <summary>
        /// The next page of the chain, null after the last one.
        /// </summary>
        public virtual UCtrlPage getNextPage(bool linked)
        {
            return nextPage;
        }

        public virtual UCtrlPage getPrevPage()
        {
            return prevPage;
        }

        public void setReferences(UCtrlTreeView uCtrlTreeView, TreeNode treeNode, string functionCollectionId, ListViewItem listViewItem, ItemList itemList)
        {
            this.uCtrlTreeView = uCtrlTreeView;
            this.treeNode = treeNode;
            this.functionCollectionId = functionCollectionId;
            this.listViewItem = listViewItem;
            this.itemList = itemList;
        }

        public bool containsStationPointRef(StationPoint sp)
        {
            if (stationPoints != null)
                foreach (StationPoint own in stationPoints)
                    if (own == sp) return true;
            return false;
        }

        /// <summary>
        /// Shows the page's (first) station point focused in the process monitor.
        /// </summary>
        public void focusStationPoint(bool progressLineAffected, bool arrowAffected)
        {
            if (processMonitor != null && stationPoints != null && stationPoints.Length > 0)
            {
                StationPoint sp;
                if (!stationPointIDs.TryGetValue(CurrentSPointID, out sp)) sp = stationPoints[0];
                processMonitor.focusStationPoint(sp, progressLineAffected, arrowAffected);
            }
        }

        /// <summary>
        /// Makes the step sPointID the page's current one and focuses its station point.
        /// </summary>
        public void focusStationPoint(int sPointID, bool progressLineAffected)
        {
            CurrentSPointID = sPointID;
            focusStationPoint(progressLineAffected, false);
        }

        public void focusStationPoint(bool progressLineAffected)
        {
            focusStationPoint(progressLineAffected, false);
        }

        public virtual void refresh()
        {
        }

        // What a page does with the messages, languages, data and connection changes it is
        // given: the pages override what they handle.
        public virtual void onWizardToUCtrlPage(Msg msg) { }
        public virtual void switchToLanguage(string lanId) { }
        public virtual void onTimeoutOccored(object barker) { }
        public virtual void SaveData(TextWriter tw) { }
        public virtual void LoadData(string xml) { }
        public virtual void OnConnectionStatusChanged(bool connected) { }
        public virtual void OnARCCtrlToUCtrlPage(object[] cmds) { }
        public virtual void onSelfAppearanceChange(object focusedNextSPointID) { }
        public virtual void OnChangeBehavior() { }

        /// <summary>
        /// Disables the pages that follow this one in the wizard's chain.
        /// </summary>
        public void disableChildPages()
        {
            for (UCtrlPage p = nextPage; p != null && p != this; p = p.nextPage)
            {
                p.Enabled = false;
            }
        }

        /// <summary>
        /// Called by a page at the end of its constructor: from then on it follows the
        /// connection state and shows the current language.
        /// </summary>
        protected void OnUCtrlLoaded()
        {
            lock (loadedPages)
            {
                loadedPages.RemoveAll(w => !w.IsAlive);
                loadedPages.Add(new WeakReference(this));
            }
            if (CurrentLanguageID != Languages.CurrentLanguageID) CurrentLanguageID = Languages.CurrentLanguageID;
            switchToLanguage(CurrentLanguageID);
        }

        /// <summary>
        /// The program tells every loaded page that the link changed (Offline when it is lost);
        /// each page then shows its apply controls as the new link allows.
        /// </summary>
        public static void OnConnectionStatusChanged(eConnectionSource connectionSource)
        {
            ConnectionSource = connectionSource;
            List<UCtrlPage> pages = new List<UCtrlPage>();
            lock (loadedPages)
            {
                foreach (WeakReference w in loadedPages)
                {
                    UCtrlPage p = w.Target as UCtrlPage;
                    if (p != null && !p.IsDisposed) pages.Add(p);
                }
            }
            foreach (UCtrlPage p in pages)
            {
                try
                {
                    p.OnConnectionStatusChanged(IsConnected);
                    p.WriteButtonEnableVisible(p.lastWriteVisible, p.lastWriteEnabled);
                }
                catch { }
            }
        }

        public static bool IsConnected
        {
            get
            {
                return ConnectionSource == eConnectionSource.LAN || ConnectionSource == eConnectionSource.IPT ||
                    ConnectionSource == eConnectionSource.MODEM;
            }
        }

        /// <summary>
        /// A control that writes the page's values to the device (its apply button).
        /// </summary>
        protected void registerApplyContol(Control c)
        {
            if (c != null && !applyControls.Contains(c)) applyControls.Add(c);
        }

        /// <summary>
        /// The apply controls are shown on every page; they work only over a live link.
        /// </summary>
        public bool IsWriteVisibleAllowed()
        {
            return true;
        }

        public bool IsWriteEnabledAllowed()
        {
            return IsConnected;
        }

        /// <summary>
        /// Shows and enables the registered apply controls as asked and as allowed; pages with
        /// their own rules override it.
        /// </summary>
        public virtual void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;
            foreach (Control c in applyControls)
            {
                c.Visible = visible && IsWriteVisibleAllowed() && !ApplyButton_ForceInvisible;
                c.Enabled = enabled && IsWriteEnabledAllowed() && !ApplyButton_ForceDisabled;
            }
        }

        /// <summary>
        /// Shows and enables c as asked; an apply control only as writing is allowed.
        /// </summary>
        public void setGuiObjEnableVisible(Control c, bool visible, bool enabled)
        {
            if (c == null) return;
            bool apply = applyControls.Contains(c);
            c.Visible = visible && (!apply || (IsWriteVisibleAllowed() && !ApplyButton_ForceInvisible));
            c.Enabled = enabled && (!apply || (IsWriteEnabledAllowed() && !ApplyButton_ForceDisabled));
        }

        /// <summary>
        /// Centres c horizontally in parent at height top.
        /// </summary>
        public void setPosHorizontalCenter(Control parent, Control c, int top)
        {
            setPosHorizontalCenter(parent, c);
            if (c != null) c.Top = top;
        }

        public void showToolTip(ToolTip toolTip, Control c, string header, string text, int duration)
        {
            toolTip.ToolTipTitle = header;
            toolTip.Show(text, c, c.Width / 2, c.Height, duration);
        }

        public void hideToolTip(ToolTip toolTip, Control c)
        {
            toolTip.Hide(c);
        }

        /// <summary>
        /// Key presses of the page's lists go to the main window as those of the function list
        /// do (to move in the job list).
        /// </summary>
        public void onForwardingKeyEvents(object sender, KeyEventArgs e)
        {
            ItemList.ForwardKeyEvent(sender, e);
        }

        public static void setCommonUCtrlData(string key, object data)
        {
            lock (commonUCtrlData) commonUCtrlData[key] = data;
        }

        public static object getCommonUCtrlData(string key)
        {
            object data;
            lock (commonUCtrlData) commonUCtrlData.TryGetValue(key, out data);
            return data;
        }

        /// <summary>
        /// The page's answer to the automatic remote control (its listeners get cmds).
        /// </summary>
        protected void SendARCCmdsToARCCtrl(params object[] cmds)
        {
            OnUCtrlPageToARCCtrlDelegate d = onUCtrlPageToARCCtrlDelegate;
            if (d != null) d(cmds);
        }

        /// <summary>
        /// A command of the automatic remote control for the page, run on the page's thread.
        /// </summary>
        public void sendARCCmdsToUsCtrl(params object[] cmds)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object[]>(OnARCCtrlToUCtrlPage), new object[] { cmds });
            }
            else
            {
                OnARCCtrlToUCtrlPage(cmds);
            }
        }

        /// <summary>
        /// Sends the page's wizard a device job without a request, marked with source: it comes
        /// back to the page done, and the page carries on from what it already holds (values loaded
        /// from a file, or its own first read).
        /// </summary>
        public void SendDummyDJ(eReadSource source)
        {
            Msg msg = new Msg(eCommandID.CMD_MCC_MGUI_AddDeviceJob);
            msg.userCtrlPage = this;
            msg.wizard = wizard;
            MUCcontrol_DeviceHandler.DeviceJob dj = new MUCcontrol_DeviceHandler.DeviceJob(pageID + "D", "D", this);
            dj.RootMsgReference = msg;
            dj.WizardReference = wizard;
            MUCcontrol_DeviceHandler.MsgJob mj = new MUCcontrol_DeviceHandler.MsgJob(CommonResources.GenerateId(6), this, new TID_List());
            mj.ReadSource = source;
            dj.addMsgJob(mj);
            msg.deviceJob = dj;
            msg.source = source;
            onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Centres c horizontally in parent.
        /// </summary>
        public void setPosHorizontalCenter(Control parent, Control c)
        {
            if (parent != null && c != null)
            {
                c.Left = Math.Max(0, (parent.ClientSize.Width - c.Width) / 2);
            }
        }

        /// <summary>
        /// Marks a field as showing a value from source (the device, a file, a default ...): its
        /// StatusTag belongs to this page and is no longer changed.
        /// </summary>
        public void SetGuiObjTag(Control c, eReadSource source)
        {
            SetGuiObjTag(c, source, null);
        }

        public void SetGuiObjTag(Control c, eReadSource source, string prevValue)
        {
            if (c == null) return;
            StatusTag tag = c.Tag as StatusTag;
            if (tag == null)
            {
                tag = new StatusTag();
                c.Tag = tag;
            }
            tag.ucp = this;
            tag.GUIObj = c;
            tag.changed = false;
            tag.prevBackColor = c.BackColor;
            tag.imported = IsImported || source == eReadSource.IMPORT || source == eReadSource.FILE || source == eReadSource.SCENARIO ||
                source == eReadSource.XmlImport || source == eReadSource.fromXML;
            tag.cache = source == eReadSource.CACHE || source == eReadSource.fromCache;
            tag.prevValue = prevValue ?? GuiObjectText(c);
        }

        private static string GuiObjectText(Control c)
        {
            if (c is CheckBox) return ((CheckBox)c).Checked.ToString();
            if (c is NumericUpDown) return ((NumericUpDown)c).Value.ToString();
            return c.Text;
        }

        public bool ValueToGuiObject(string friendlyName, Control c, ResponseParser parser)
        {
            return ValueToGuiObject(friendlyName, c, parser, "TEXT");
        }

        /// <summary>
        /// Shows the parsed value of friendlyName in c (format "TIME": an SML time in seconds shown
        /// as a date). Returns false, leaving c as it is, when the answer holds no valid value.
        /// </summary>
        public bool ValueToGuiObject(string friendlyName, Control c, ResponseParser parser, string format)
        {
            if (c == null || parser == null || parser.result == null) return false;
            ObisObj obj = parser.result.TryGetObisObj(friendlyName);
            if (obj == null || !obj.ValueIsValid || obj.value == null || obj.HasChildNodes) return false;
            string text = obj.value.ToString();
            if (format == "TIME") text = FormatToTime(text);
            try
            {
                if (c is NumericUpDown)
                {
                    NumericUpDown n = (NumericUpDown)c;
                    decimal d = decimal.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    n.Value = Math.Min(n.Maximum, Math.Max(n.Minimum, d));
                }
                else if (c is CheckBox)
                {
                    bool b;
                    ((CheckBox)c).Checked = bool.TryParse(text, out b) ? b : (text != "" && text != "0");
                }
                else if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    ComboBox cb = (ComboBox)c;
                    int i = cb.FindStringExact(text);
                    if (i < 0) return false;
                    cb.SelectedIndex = i;
                }
                else
                {
                    c.Text = text;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An SML time (seconds since 1970, UTC) as local date and time; other text is returned
        /// as it is.
        /// </summary>
        public string FormatToTime(string seconds)
        {
            long s;
            if (seconds == null || !long.TryParse(seconds, out s)) return seconds;
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(s).ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss");
        }

        /// <summary>
        /// True when every value of a read has its answer and none is an error attention; the
        /// errors are shown in the page's info panel.
        /// </summary>
        public bool CheckReadResponse(ResponseParser parser)
        {
            return CheckResponse(parser, "Lesen\n\n", "Read\n\n");
        }

        /// <summary>
        /// True when the device took every value written: each answered, none with an error
        /// attention; the errors are shown in the page's info panel.
        /// </summary>
        public bool CheckWriteResponse(ResponseParser parser)
        {
            return CheckResponse(parser, "Schreiben\n\n", "Write\n\n");
        }

        /// <summary>
        /// True when the action of that name was answered and not with an error attention.
        /// </summary>
        public bool CheckActionResponse(ResponseParser parser, string actionName)
        {
            if (parser == null || parser.result == null) return false;
            ObisObj obj = parser.result.TryGetObisObj(actionName);
            if (obj == null || !obj.ReceivedResponse) return false;
            return obj.Attention == "" || obj.Attention == Attention.OBIS_SML_OK || obj.Attention == Attention.OBIS_SML_DELAYED_REQ_PROC;
        }

        private bool CheckResponse(ResponseParser parser, string titleDE, string titleEN)
        {
            if (parser == null || parser.result == null || parser.result.searchList == null) return false;
            bool ok = true;
            string textDE = "", textEN = "";
            foreach (ObisObj obj in parser.result.searchList.Entry.Values)
            {
                if (!obj.ReceivedResponse)
                {
                    ok = false;
                }
                else if (obj.Attention != "" && obj.Attention != Attention.OBIS_SML_OK && obj.Attention != Attention.OBIS_SML_DELAYED_REQ_PROC)
                {
                    ok = false;
                    string name = obj.path != null && !string.IsNullOrEmpty(obj.path.obisNr) ? obj.path.obisNr : obj.FriendlyName;
                    ulong no = 0;
                    try { no = Converter.HexStringToULong(obj.Attention); } catch { }
                    textDE += "\"" + name + "\":\n" + Languages.noticeDeviceJobAttentionResponseNo(no, Languages.eLanguages.German) + "\n\n";
                    textEN += "\"" + name + "\":\n" + Languages.noticeDeviceJobAttentionResponseNo(no, Languages.eLanguages.English) + "\n\n";
                }
            }
            if (textDE != "" && uCtrlInfo != null)
            {
                uCtrlInfo.addInfo("DE", titleDE, textDE, Color.DarkRed);
                uCtrlInfo.addInfo("EN", titleEN, textEN, Color.DarkRed);
                uCtrlInfo.flag = "ErrorTextAdded";
                uCtrlInfo.switchToLanguage();
            }
            return ok;
        }

        public virtual void SetStatus(eState status)
        {
            Status = status;
        }

        /// <summary>
        /// Hands msg to the wizard (through the static event), as the pages' device jobs do.
        /// </summary>
        public void onUCtrlPageToWizard(Msg msg)
        {
            if (msg.wizard == null) msg.wizard = wizard;
            if (onUCtrlPageToWizardDelegate != null)
            {
                onUCtrlPageToWizardDelegate(msg);
            }
        }
    }
}
