using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Base of the pages that show a set of named device parameters (GSM, GPRS, IPT, DSL, WAN
    /// supervisor, EDL, user interface, 1107, wireless M-Bus, NTP): reading sends the page's read
    /// request as a device job (UC_DevicePage) and shows each answered value in the control
    /// registered for its friendly name; applying checks the inputs, sends the page's write request
    /// with the values the user changed, and shows the device's answer as the other pages do. The
    /// page's values are saved in its PANEL block, one element per name.
    /// </summary>
    public class UC_ParamPage : UC_DevicePage
    {
        /// <summary>
        /// One value of the page: the friendly name of its path in PathList, its control and label,
        /// and the checks an input must pass before it is written (Required: not empty; Min/Max when
        /// Min &lt;= Max: a whole number in that range). InValueList false: the value is written by the page itself
        /// (as part of a list), not as a single value.
        /// </summary>
        protected class Field
        {
            public string Name;
            public Control Control;
            public Label Label;
            public bool Writable;
            public bool Required;
            public bool InValueList = true;
            public long Min = 1;
            public long Max = 0;
            public string Format = "TEXT";
            public string LabelEN;
            public string LabelDE;
        }

        protected List<Field> fields = new List<Field>();
        private Button applyButton;
        private Control inputArea;
        protected bool filling;
        private Label titleLabel;
        private string titleEN, titleDE, panelType;

        /// <summary>
        /// For the forms designer only.
        /// </summary>
        public UC_ParamPage()
        {
        }

        public UC_ParamPage(string pageID, MUC_Device muc) : base(pageID, muc)
        {
        }

        /// <summary>
        /// Called by the page after InitializeComponent and its fields: the title (its designer
        /// text is the English one), the apply button, the control holding the inputs (disabled
        /// while a job runs) and the Type of the page's PANEL block.
        /// </summary>
        protected void InitPage(Label title, string titleDE, Button apply, Control inputs, string panelType)
        {
            titleLabel = title;
            titleEN = title.Text;
            this.titleDE = titleDE;
            applyButton = apply;
            inputArea = inputs;
            this.panelType = panelType;
            applyButton.Click += new EventHandler(applyButton_Click);
            base.registerApplyContol(applyButton);
            base.OnUCtrlLoaded();
        }

        /// <summary>
        /// The label's designer text is its English text.
        /// </summary>
        protected Field AddField(string name, Label label, Control c, bool writable, string labelDE)
        {
            Field f = new Field() { Name = name, Label = label, Control = c, Writable = writable, LabelEN = label.Text, LabelDE = labelDE };
            fields.Add(f);
            if (c is CheckBox) ((CheckBox)c).CheckedChanged += new EventHandler(field_Changed);
            else c.TextChanged += new EventHandler(field_Changed);
            return f;
        }

        protected Field AddRequired(string name, Label label, Control c, string labelDE)
        {
            Field f = AddField(name, label, c, true, labelDE);
            f.Required = true;
            return f;
        }

        protected Field AddNumber(string name, Label label, Control c, long min, long max, string labelDE)
        {
            Field f = AddField(name, label, c, true, labelDE);
            f.Required = true;
            f.Min = min;
            f.Max = max;
            return f;
        }

        /// <summary>
        /// A value the user typed marks its field for the next write.
        /// </summary>
        private void field_Changed(object sender, EventArgs e)
        {
            StatusTag tag = ((Control)sender).Tag as StatusTag;
            if (!filling && tag != null) tag.changed = true;
        }

        protected bool IsChanged(Control c)
        {
            StatusTag tag = c.Tag as StatusTag;
            return tag != null && tag.changed;
        }

        #region Read
        /// <summary>
        /// The page's read request; null when the page has none.
        /// </summary>
        protected virtual XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            tids = null;
            return null;
        }

        /// <summary>
        /// The page's write request for the single values changed and the list the page built
        /// (GetWriteList).
        /// </summary>
        protected virtual XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            tids = null;
            return null;
        }

        public void Read(eReadSource source)
        {
            TID_List tids;
            XmlDocument doc = BuildReadRequest(new RequestGenerator(), out tids);
            if (doc != null) SendRequest(doc, tids, source);
        }

        /// <summary>
        /// Sends a read request as a device job; its answer fills the page. The wizards tag a read
        /// with why it happens (Timer, Manual, a template run ...), while the device handler sends a
        /// job only to the device (MUC) or the cache (CACHE): any other tag reads from the device.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs, eReadSource source)
        {
            SendJob(doc, RequestTIDs, false, source == eReadSource.CACHE ? eReadSource.CACHE : eReadSource.MUC);
        }

        protected override void OnRead(bool ok)
        {
            ShowValues();
        }

        /// <summary>
        /// A write the device took: the values shown are the device's now.
        /// </summary>
        protected override void OnWritten(bool ok)
        {
            if (!ok) return;
            foreach (Field f in fields) SetGuiObjTag(f.Control, eReadSource.MUC);
            ListWritten();
        }

        /// <summary>
        /// Shows every answered value in its control; the page adds what it reads from lists.
        /// </summary>
        protected void ShowValues()
        {
            filling = true;
            try
            {
                foreach (Field f in fields)
                {
                    ObisObj o = ParserObj.result.TryGetObisObj(f.Name);
                    if (o != null && o.ValueIsValid && !o.HasChildNodes && o.value != null)
                    {
                        SetControlValue(f.Control, f.Format == "TIME" ? FormatToTime(o.value.ToString()) : ValueText(o));
                    }
                }
                ShowLists();
                foreach (Field f in fields) SetGuiObjTag(f.Control, eReadSource.MUC);
            }
            finally
            {
                filling = false;
            }
        }

        protected virtual void ShowLists()
        {
        }

        protected virtual void ListWritten()
        {
        }

        /// <summary>
        /// The text of a value: an octet string ("0x..." of type data) as its characters where they
        /// are all printable, else as it came.
        /// </summary>
        protected static string ValueText(ObisObj o)
        {
            string s = o.value.ToString();
            if (o.type == "data" && s.StartsWith("0x"))
            {
                string text = Converter.HexStr2OctetStr(s.Substring(2));
                if (Converter.IsASCIIQualified(text)) return text;
            }
            return s;
        }

        /// <summary>
        /// The text of a leaf of a parsed list; "" for none.
        /// </summary>
        protected static string NodeText(ObisObj o)
        {
            return o != null && o.ValueIsValid && !o.HasChildNodes && o.value != null ? ValueText(o) : "";
        }

        protected static void SetControlValue(Control c, string value)
        {
            if (c is CheckBox)
            {
                bool b;
                ((CheckBox)c).Checked = bool.TryParse(value, out b) ? b : (value != "" && value != "0");
            }
            else
            {
                c.Text = value;
            }
        }

        protected static string GetControlValue(Control c)
        {
            if (c is CheckBox) return ((CheckBox)c).Checked.ToString();
            return c.Text.Trim();
        }

        /// <summary>
        /// The child of a parsed list keyed by the OBIS number obis (the answer's key may differ
        /// in case).
        /// </summary>
        protected static ObisObj ListChild(ObisObj list, string obis)
        {
            if (list == null || !(list.value is ObisList)) return null;
            foreach (KeyValuePair<string, ObisObj> e in ((ObisList)list.value).ElementList)
            {
                if (string.Equals(e.Key, obis, StringComparison.OrdinalIgnoreCase)) return e.Value;
            }
            return null;
        }

        protected static IEnumerable<ObisObj> ListEntries(ObisObj list)
        {
            if (list != null && list.value is ObisList) return ((ObisList)list.value).ElementList.Values;
            return new ObisObj[0];
        }

        /// <summary>
        /// A list node or leaf for a write request: its OBIS number, and its children (an ObisList)
        /// or its value.
        /// </summary>
        protected static ObisObj NewNode(string friendlyName, SearchPath path, object value)
        {
            ObisObj o = new ObisObj();
            o.FriendlyName = friendlyName;
            o.path = path;
            o.value = value;
            o.HasChildNodes = value is ObisList;
            o.ValueIsValid = true;
            o.type = value is ObisList ? "" : "data";
            return o;
        }

        /// <summary>
        /// The path of a list root: PathList's when it names one, else the OBIS number alone.
        /// </summary>
        protected static SearchPath RootPath(string friendlyName, string obis)
        {
            SearchPath sp;
            if (PathList.Path.TryGetValue(friendlyName, out sp)) return sp;
            return new SearchPath(obis);
        }
        #endregion Read

        #region Write
        private void applyButton_Click(object sender, EventArgs e)
        {
            Apply();
        }

        /// <summary>
        /// Writes the changed values; a refused input is reported on the page and nothing is sent.
        /// A value whose name has no OBIS number (PathList) is reported as not writable and left
        /// out (its request would never be sent, nor answered). Returns true when a write request
        /// was sent.
        /// </summary>
        public bool Apply()
        {
            if (!CheckInput()) return false;
            Value_List ValuesToWrite = new Value_List();
            StringBuilder de = new StringBuilder(), en = new StringBuilder();
            foreach (Field f in fields)
            {
                if (f.Writable && f.InValueList && IsChanged(f.Control))
                {
                    if (!PathList.Path.ContainsKey(f.Name))
                    {
                        de.Append("\"" + f.Label.Text + "\": keine OBIS-Nummer.\n");
                        en.Append("\"" + f.Label.Text + "\": no OBIS number.\n");
                        continue;
                    }
                    NameValue nv = new NameValue();
                    nv.FriendlyName = f.Name;
                    nv.Value = GetControlValue(f.Control);
                    ValuesToWrite.Values.Add(nv.FriendlyName, nv);
                }
            }
            if (de.Length > 0) ReportRefused("Nicht schreibbar:\n" + de, "Can't be written:\n" + en);
            ObisObj list = GetWriteList();
            if (ValuesToWrite.Values.Count == 0 && list == null) return false;
            TID_List tids;
            XmlDocument doc = BuildWriteRequest(new RequestGenerator(), ValuesToWrite, list, out tids);
            if (doc == null) return false;
            SendJob(doc, tids, true, eReadSource.MUC);
            return true;
        }

        /// <summary>
        /// The list the page writes with its single values (null: none changed).
        /// </summary>
        protected virtual ObisObj GetWriteList()
        {
            return null;
        }

        /// <summary>
        /// Checks the changed inputs: a required one must not be empty, a number must lie in the
        /// range its label shows. The refused ones are named in the page's info panel.
        /// </summary>
        private bool CheckInput()
        {
            StringBuilder de = new StringBuilder(), en = new StringBuilder();
            foreach (Field f in fields)
            {
                if (!f.Writable || !IsChanged(f.Control) || f.Control is CheckBox) continue;
                string v = GetControlValue(f.Control);
                string label = f.Label != null ? f.Label.Text : f.Name;
                long n;
                if (f.Required && v == "")
                {
                    de.Append("\"" + label + "\": Wert fehlt.\n");
                    en.Append("\"" + label + "\": value missing.\n");
                }
                else if (f.Min <= f.Max && (!long.TryParse(v, out n) || n < f.Min || n > f.Max))
                {
                    de.Append("\"" + label + "\": nur " + f.Min + " bis " + f.Max + " zulässig.\n");
                    en.Append("\"" + label + "\": only " + f.Min + " to " + f.Max + " allowed.\n");
                }
            }
            CheckList(de, en);
            if (de.Length > 0) ReportRefused("Eingabe abgelehnt:\n" + de, "Input refused:\n" + en);
            return de.Length == 0;
        }

        /// <summary>
        /// Checks of the inputs a page holds outside its fields (a table).
        /// </summary>
        protected virtual void CheckList(StringBuilder de, StringBuilder en)
        {
        }
        #endregion Write

        public override void switchToLanguage(string lanId)
        {
            bool de = lanId == "DE";
            foreach (Field f in fields)
            {
                if (f.Label != null) f.Label.Text = de ? f.LabelDE : f.LabelEN;
            }
            if (titleLabel != null) titleLabel.Text = de ? titleDE : titleEN;
            if (applyButton != null) applyButton.Text = de ? "Übernehmen" : "Apply";
        }

        #region State
        public override void InputEnable(bool enable)
        {
            base.InputEnable(enable);
            if (inputArea != null) inputArea.Enabled = enable;
        }

        /// <summary>
        /// Reads again unless a job of the page is still running.
        /// </summary>
        public override void refresh()
        {
            if (Status != eState.WAITING)
            {
                base.refresh();
                Read(eReadSource.MUC);
            }
        }
        #endregion State

        #region SaveData LoadData
        /// <summary>
        /// The page's PANEL block: one element per value, named by its friendly name.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"" + panelType + "\">");
            foreach (Field f in fields)
            {
                tw.WriteLine("\t<" + f.Name + ">" + SecurityElement.Escape(GetControlValue(f.Control)) + "</" + f.Name + ">");
            }
            SaveList(tw);
            tw.WriteLine("</PANEL>");
        }

        protected virtual void SaveList(TextWriter tw)
        {
        }

        /// <summary>
        /// Shows the values of a saved PANEL block; a value that differs from the one shown is
        /// marked for the next write.
        /// </summary>
        public override void LoadData(string xml)
        {
            IsImported = true;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            foreach (Field f in fields)
            {
                SetGuiObjTag(f.Control, eReadSource.IMPORT);
                XmlNodeList nl = doc.GetElementsByTagName(f.Name);
                if (nl.Count > 0) SetControlValue(f.Control, nl[0].InnerText);
            }
            LoadList(doc);
        }

        protected virtual void LoadList(XmlDocument doc)
        {
        }
        #endregion SaveData LoadData
    }
}
