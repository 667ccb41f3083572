/*
 * Shows sniffed request and response XML messages in two side-by-side rich text boxes and colors
 * their XML syntax in the background. Static delegates in CommonData.CommonResources call
 * appendReqMsg and appendResMsg, which move onto the UI thread, append the pretty-printed message
 * and queue an RTBStatus holding the offsets of the appended text. Each side has one worker thread
 * that sleeps on an AutoResetEvent, then walks a snapshot of its queue and calls HighlightXml,
 * which reads and colors the text through Invoke. The queues are shared between the UI thread and
 * the workers, and the lists themselves are only changed under a lock on the list. Stop runs on
 * closing and on dispose so that the workers leave their loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Threading;
using System.Windows.Forms;

namespace MUCcontrol
{
    /// <summary>
    /// Zeigt die empfangenen bzw gesendeten SML-Meldungen an.
    /// </summary>
    public partial class DebugWindow : Form
    {
        /// <summary>
        /// One appended message waiting to be highlighted. lastTextLength and currentTextLength are
        /// the start and end offsets of its text in the box. paused is set while highlighting is
        /// switched off. disposed is set once the box was cleared, because the offsets then no
        /// longer point at that text.
        /// </summary>
        public class RTBStatus
        {
            public bool disposed;
            public bool paused;
            public int lastTextLength;
            public int currentTextLength;

        }

        /// <summary>
        /// Colors that HighlightXml assigns to tag names, quoted attribute values, attribute names,
        /// the body of tags opening with '&lt;!', and the text between tags.
        /// </summary>
        public class HighlightColors
        {
            public static Color HC_NODE = Color.Firebrick;
            public static Color HC_STRING = Color.Blue;
            public static Color HC_ATTRIBUTE = Color.Red;
            public static Color HC_COMMENT = Color.GreenYellow;
            public static Color HC_INNERTEXT = Color.Black;
        }

        /// <summary>
        /// Original geometry of a control, stored in its Tag by setControlFromRightToLeft; only
        /// xRight, the original right edge, is read back.
        /// </summary>
        class ControlProperties
        {
            public Point location;
            public Size size;
            public int xRight;
            public int yRight;
            public int xLeft;
            public int yLeft;
        }
        #region de-/constructer

        /// <summary>
        /// Wires the form to the sniffer delegates, creates the shared queues and wake-up events,
        /// then starts the two workers. The threads are started last because their loops use the
        /// events and lists at once.
        /// </summary>
        public DebugWindow()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //Register for the Disposed-Event
            this.Disposed += new EventHandler(OnDisposing);

            _StopThreadRes = false;
            _StopThreadReq = false;

            labelReq_Counter.Text = (0).ToString() + " / ";
            labelRes_Counter.Text = (0).ToString() + " / ";

            CommonData.CommonResources.delOnRegisterSnifferReqMsg += new CommonData.CommonResources.OnRegisterSnifferReqMsgDelegate(appendReqMsg);
            CommonData.CommonResources.delOnRegisterSnifferRespMsg += new CommonData.CommonResources.OnRegisterSnifferRespMsgDelegate(appendResMsg);


            autoEventRes = new AutoResetEvent(false);
            autoEventReq = new AutoResetEvent(false);

            lastResRTBStatus = new List<RTBStatus>();
            lastReqRTBStatus = new List<RTBStatus>();

            // Selecting index 4 ("1000000") raises SelectedIndexChanged, so the MaxLength of each
            // box becomes 1000000 instead of the designer's 500000.
            comboBoxReq_Counter.SelectedIndex = 4;
            comboBoxRes_Counter.SelectedIndex = 4;

            // These are foreground threads, so they keep the process alive until Stop makes them
            // leave their loops.
            threadRes = new System.Threading.Thread(methodeRes);
            threadRes.Start();

            threadReq = new System.Threading.Thread(methodeReq);
            threadReq.Start();
        }

        /// <summary>
        /// Removes the handlers added in the constructor; a new delegate for the same method and
        /// instance matches the registered one and removes it.
        /// </summary>
        ~DebugWindow()
        {
            CommonData.CommonResources.delOnRegisterSnifferReqMsg -= new CommonData.CommonResources.OnRegisterSnifferReqMsgDelegate(appendReqMsg);
            CommonData.CommonResources.delOnRegisterSnifferRespMsg -= new CommonData.CommonResources.OnRegisterSnifferRespMsgDelegate(appendResMsg);
        }
        #endregion

        #region public method
        /// <summary>
        /// Repeats up to 100 times, about 100 ms apart, so it waits at most roughly ten seconds. It
        /// raises both stop flags and sets both events, because a worker blocked in WaitOne only
        /// sees its flag after being woken. The loop ends early once both threads have finished,
        /// and any exception ends the wait silently.
        /// </summary>
        public void Stop()
        {
            try
            {
                int i = 100;
                while (i-- > 0 && (threadReq.IsAlive || threadRes.IsAlive))
                {
                    _StopThreadRes = true;
                    _StopThreadReq = true;
                    System.Threading.Thread.Sleep(100);
                    autoEventRes.Set();
                    autoEventReq.Set();
                    // Lets pending Invoke calls from the workers run so they can reach their stop check.
                    Application.DoEvents();

                    System.Console.WriteLine(threadReq.IsAlive + " " + threadRes.IsAlive + " " + i);
                }
                System.Console.WriteLine(threadReq.IsAlive + " " + threadRes.IsAlive + " " + i);
            }
            catch
            { }

        }
        #endregion
        #region private method

        /// <summary>
        /// Copies the list under its own lock so that callers can iterate while other threads add
        /// or remove entries. The RTBStatus objects are shared, not copied, so flag changes made
        /// through the copy reach the queued entries.
        /// </summary>
        private static List<RTBStatus> snapshotLocked(List<RTBStatus> list)
        {
            lock (list)
            {
                return new List<RTBStatus>(list);
            }
        }

        /// <summary>
        /// Response worker: each wake handles every entry queued at that moment. Several Set calls
        /// before WaitOne collapse into one wake, which is enough because the whole queue is
        /// walked; a Set made during a pass leaves the event signaled, so the next pass starts at
        /// once.
        /// </summary>
        private void methodeRes(object parameter)
        {
            while (!_StopThreadRes)
            {
                autoEventRes.WaitOne();
                RTBStatus curRegisteredSml = null;
                try
                {
                    foreach (RTBStatus registeredSml in snapshotLocked(lastResRTBStatus))
                    {
                        if (_StopThreadRes)
                        {
                            break;
                        }

                        // An unpaused entry is removed after one attempt; a paused one stays
                        // queued for when highlighting is switched on again, unless its text is
                        // gone.
                        if (!registeredSml.paused)
                        {
                            curRegisteredSml = registeredSml;
                            if (!registeredSml.disposed)
                            {
                                HighlightXml(richTextBoxResp, registeredSml.lastTextLength, registeredSml.currentTextLength);
                                // Pauses between messages so that the many Invoke calls of
                                // HighlightXml leave the UI thread time to run.
                                System.Threading.Thread.Sleep(150);
                            }
                            lock (lastResRTBStatus) lastResRTBStatus.Remove(registeredSml);
                        }
                        else if (registeredSml.disposed)
                        {
                            lock (lastResRTBStatus) lastResRTBStatus.Remove(registeredSml);
                        }
                    }
                }
                catch
                {
                    // Drops the entry that failed so it is not retried on every later wake.
                    try
                    {
                        if (curRegisteredSml != null)
                        {
                            lock (lastResRTBStatus) lastResRTBStatus.Remove(curRegisteredSml);
                        }
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Same loop as methodeRes, but for the request box, autoEventReq and lastReqRTBStatus;
        /// keep both loops in step when changing either.
        /// </summary>
        private void methodeReq(object parameter)
        {
            while (!_StopThreadReq)
            {
                autoEventReq.WaitOne();
                RTBStatus curRegisteredSml = null;
                try
                {
                    foreach (RTBStatus registeredSml in snapshotLocked(lastReqRTBStatus))
                    {
                        if (_StopThreadReq)
                        {
                            break;
                        }

                        if (!registeredSml.paused)
                        {
                            curRegisteredSml = registeredSml;
                            if (!registeredSml.disposed)
                            {
                                HighlightXml(richTextBoxReq, registeredSml.lastTextLength, registeredSml.currentTextLength);
                                System.Threading.Thread.Sleep(150);
                            }
                            lock (lastReqRTBStatus) lastReqRTBStatus.Remove(registeredSml);

                        }
                        else if (registeredSml.disposed)
                        {
                            lock (lastReqRTBStatus) lastReqRTBStatus.Remove(registeredSml);
                        }
                    }
                }
                catch
                {
                    try
                    {
                        if (curRegisteredSml != null)
                        {
                            lock (lastReqRTBStatus) lastReqRTBStatus.Remove(curRegisteredSml);
                        }
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Colors the text between startParse and endParse by scanning tags from '&lt;' to '&gt;'.
        /// The text is copied once through Invoke, and every coloring step is again marshaled with
        /// Invoke. Invoke blocks until the UI thread has run the step, so the captured loop
        /// variables still hold their current values. Offsets into str are relative and selections
        /// in rtb are absolute, hence the repeated +/- startParse. The method returns at the first
        /// missing '&lt;' or '&gt;', leaving the rest uncolored.
        /// </summary>
        public void HighlightXml(SearchableControls.SearchableRichTextBox rtb, int startParse, int endParse)
        {

            int offset = 0;
            int start, end;

            int lastEnd = -1;

            string str = "";
            MethodInvoker deleg = delegate() { str = rtb.Text.Substring(startParse, endParse - startParse); };
            Invoke(deleg);
            while (offset < str.Length)
            {
                start = str.IndexOf('<', offset);
                if (start < 0) return;
                start = start + startParse;
                #region Show additionally text
                // From the second tag on, the text between the previous '>' and this '<' gets the
                // inner-text color.
                if (lastEnd > 0)
                {
                    deleg = delegate() { rtb.Select(lastEnd + 1, start - lastEnd - 1); rtb.SelectionColor = HighlightColors.HC_INNERTEXT; };
                    Invoke(deleg);
                }
                #endregion
                end = str.IndexOf('>', start - startParse + 1);
                if (end < 0) return;
                end = end + startParse;
                // offset moves just past '>' so the next search starts after this tag.
                offset = end - startParse + 1;

                lastEnd = end;

                // For a tag whose first character after '<' is '!', the whole body between '<' and
                // '>' is colored as a comment.
                if (str[start - startParse + 1] == '!')
                {
                    deleg = delegate() { rtb.Select(start + 1, end - start - 1); rtb.SelectionColor = HighlightColors.HC_COMMENT; };
                    Invoke(deleg);
                }
                else
                {
                    //get node/attribute or {white space}
                    //Parse "<.. >"
                    string nodeText = str.Substring(start - startParse + 1, end - startParse - (start - startParse) - 1);
                    bool stringBlock = false;
                    int lastSt = -1;
                    // Example with startParse 100 and the text <b x="1"> at 100..108: nodeText is
                    // b x="1" and starts at absolute 101. State 1 colors the b at 101 when it
                    // reaches the space. State 3 selects 102..103 (the space and the x) when it
                    // reaches '='. The opening quote at nodeText index 4 sets lastSt, and the
                    // closing quote at index 6 colors 106, the 1, as a string before state 4
                    // returns to state 2.
                    int parseState = 0; // 0=whitespace, 1=node, 2=whitespace, 3=attribute, 4=attr_equal
                    int startNodeName = 0, startAtt = 0;

                    for (int i = 0; i < nodeText.Length; i++)
                    {
                        // stringBlock flips on every quote, so after the flip it is true at an
                        // opening quote and false at a closing one; the closing branch colors only
                        // the characters between the two quotes.
                        if (nodeText[i] == '"')
                        {
                            stringBlock = !stringBlock;
                        }
                        if (stringBlock && nodeText[i] == '"')
                        {
                            lastSt = i;
                        }
                        else if (nodeText[i] == '"')
                        {
                            deleg = delegate() { rtb.Select(lastSt + start + 2, i - lastSt - 1); rtb.SelectionColor = HighlightColors.HC_STRING; };
                            Invoke(deleg);

                        }

                        // continue and break have the same effect here, since nothing follows the
                        // switch in the loop body.
                        switch (parseState)
                        {
                            case 0: // whitespace
                                if (char.IsWhiteSpace(nodeText, i))
                                {
                                    continue;
                                }
                                else
                                {
                                    startNodeName = i;
                                    parseState = 1;
                                }
                                break;
                            case 1: // node
                                // The name ends at the first whitespace; its characters start at
                                // absolute start + 1 + startNodeName.
                                if (char.IsWhiteSpace(nodeText, i))
                                {
                                    deleg = delegate() { rtb.Select(startNodeName + start + 1, i - startNodeName); rtb.SelectionColor = HighlightColors.HC_NODE; };
                                    Invoke(deleg);

                                    parseState = 2;
                                }
                                else
                                {
                                    continue;
                                }
                                break;
                            case 2: //whitespace
                                if (!char.IsWhiteSpace(nodeText, i))
                                {
                                    startAtt = i;
                                    parseState = 3;
                                }
                                break;
                            case 3: // attribute
                                // The selected range starts one character before the attribute
                                // name and ends at its last character, so the '=' is not part of
                                // it.
                                if (char.IsWhiteSpace(nodeText, i) || nodeText[i] == '=')
                                {
                                    deleg = delegate() { rtb.Select(startAtt + start, i - startAtt + 1); rtb.SelectionColor = HighlightColors.HC_ATTRIBUTE; };
                                    Invoke(deleg);
                                    parseState = 4;
                                }
                                else
                                {
                                    continue;
                                }
                                break;
                            case 4:
                                // Only a closing quote ends the value. A space between the name
                                // and '=' also leads here, so this state waits for the value's
                                // closing quote.
                                if (nodeText[i] == '"' && !stringBlock)
                                {
                                    parseState = 2;
                                }
                                break;
                        }
                    }


                    // A tag without whitespace, such as <b> or </b>, never leaves state 1, so its
                    // whole body is colored as a node name.
                    if (parseState == 1)
                    {
                        deleg = delegate() { rtb.Select(start + 1, nodeText.Length); rtb.SelectionColor = HighlightColors.HC_NODE; };
                        Invoke(deleg);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the children of xmlElement recursively. For each child whose SML name, as reported
        /// by getXmlAttributes, equals hideName, it overwrites the Value attribute with "....". The
        /// passed document is changed in place, and a null element does nothing.
        /// </summary>
        private void replaceXML_AttributeValue(XmlNode xmlElement, string hideName)
        {
            bool textNodeSet = false;
            string lastType, lastName, lastValue;
            if (xmlElement != null)
                foreach (XmlNode node in xmlElement.ChildNodes)
                {
                    // Versteckt die Values von SML-Elementen, die interne Daten tragen.
                    if (SMLInteropt.SML.getXmlAttributes(node, out lastType, out lastName, out lastValue) && lastName == hideName)
                    {
                        foreach (XmlAttribute attribute in node.Attributes)
                        {
                            if (attribute.Name == "Value")
                            {
                                attribute.Value = "....";
                                break;
                            }
                        }
                    }

                    if (!textNodeSet && node.HasChildNodes)
                    {
                        replaceXML_AttributeValue(node, hideName);
                    }
                }
        }
        /// <summary>
        /// Appends one message to the box and reports the offsets before and after the append. If
        /// the new text plus the current length exceeds MaxLength, the box is cleared first, so
        /// lastTextLength comes back as 0. Example: with MaxLength 1000000, a box holding 999000
        /// characters and an entry of 2000, the box is cleared. Objects that are neither
        /// XmlDocument nor string append nothing and return 0 and 0.
        /// </summary>
        private void appendTextRichTextBoxOnCheckMaxLength(RichTextBox richTextBox, object objToAdd, bool hideSmlMsgRawData, out int lastTextLength, out int currentTextLength)
        {
            lastTextLength = 0;
            currentTextLength = 0;
            if (objToAdd is System.Xml.XmlDocument)
            {
                System.Xml.XmlElement root = ((System.Xml.XmlDocument)objToAdd).DocumentElement;
                if (hideSmlMsgRawData == true)
                {
                    replaceXML_AttributeValue(root, "SmlMsgRawData");
                }
                // Masking runs before pretty-printing, so the masked values are what appears in
                // the box.
                string xmlEntry = Wizard.PrettyPrintXML((System.Xml.XmlDocument)objToAdd, System.Text.Encoding.Unicode);
                if (xmlEntry.Length + richTextBox.TextLength > richTextBox.MaxLength)
                {
                    lastTextLength = 0;
                    richTextBox.Clear();
                }

                lastTextLength = richTextBox.TextLength;

                richTextBox.AppendText("--------------------------- " + DateTime.Now.ToString() + " ---------------------------\n");
                richTextBox.AppendText(xmlEntry);
                richTextBox.AppendText("\n\n");

                currentTextLength = richTextBox.TextLength;
            }
            else if (objToAdd is String)
            {
                string textEntry = (string)objToAdd;

                if (textEntry.Length + richTextBox.TextLength > richTextBox.MaxLength)
                {
                    lastTextLength = 0;
                    richTextBox.Clear();
                }
                lastTextLength = richTextBox.TextLength;
                richTextBox.AppendText(textEntry);
                currentTextLength = richTextBox.TextLength;
            }

        }

        /// <summary>
        /// Records in cursorAtCaret whether the caret sits before the end of the text, and in
        /// scrollToXY its index.
        /// </summary>
        private void scrollToCaretPrepare(RichTextBox rtb)
        {
            cursorAtCaret = rtb.SelectionStart < rtb.TextLength ? true : false;
            scrollToXY = rtb.SelectionStart <= rtb.TextLength ? rtb.SelectionStart : rtb.SelectionStart;
        }

        /// <summary>
        /// Places an empty selection at the end and scrolls it into view, so the newest message is
        /// visible.
        /// </summary>
        private void scrollToCaret(RichTextBox rtb)
        {
            rtb.Select(rtb.TextLength, 0);
            rtb.ScrollToCaret();
        }

        /// <summary>
        /// Handler for sniffed request messages. It may be called from any thread; it does its work
        /// on the UI thread through Invoke, which blocks the caller until done. While Continue is
        /// unchecked the message is dropped, not buffered. Any exception is swallowed.
        /// </summary>
        public void appendReqMsg(XmlDocument xmlMsgDoc)
        {
            MethodInvoker deleg = null;
            try
            {
                if (IsDisposed)
                {
                    return;
                }
                if (deleg == null) deleg = delegate()
                {
                    if (checkBoxReqContinue.Checked)
                    {
                        if (checkBoxReqAutoscroll.Checked)
                        {
                            scrollToCaretPrepare(richTextBoxReq);
                        }
                        int lastTextLength, currentTextLength;
                        appendTextRichTextBoxOnCheckMaxLength(richTextBoxReq, xmlMsgDoc, checkBoxReqHideSmlMsgRawData.Checked, out lastTextLength, out currentTextLength);

                        // A start offset of 0 means the box was just cleared or was empty, so all
                        // queued ranges are marked disposed. The new entry is added afterwards and
                        // stays valid.
                        if (lastTextLength == 0)
                        {
                            foreach (RTBStatus it in snapshotLocked(lastReqRTBStatus))
                            {
                                it.disposed = true;
                            }
                        }
                        // The label shows the current text length, followed by the MaxLength
                        // choice in the combo box next to it.
                        labelReq_Counter.Text = (currentTextLength).ToString() + " / ";

                        RTBStatus st = new RTBStatus();
                        st.lastTextLength = lastTextLength;
                        st.currentTextLength = currentTextLength;
                        lock (lastReqRTBStatus) lastReqRTBStatus.Add(st);
                        // The entry is queued even while highlighting is off; it is handled once
                        // highlighting is turned on, which sets the event.
                        if (checkBoxReqXMLHighLight.Checked)
                        {
                            autoEventReq.Set();
                        }

                        if (checkBoxReqAutoscroll.Checked)
                        {
                            scrollToCaret(richTextBoxReq);
                        }
                    }
                };
                Invoke(deleg);
            }
            catch
            { }
        }

        /// <summary>
        /// Response counterpart of appendReqMsg, using the response controls, queue and event.
        /// </summary>
        public void appendResMsg(XmlDocument xmlMsgDoc)
        {
            MethodInvoker deleg = null;
            try
            {
                if (IsDisposed)
                {
                    return;
                }
                if (deleg == null) deleg = delegate()
                {
                    if (checkBoxResContinue.Checked)
                    {
                        if (checkBoxRespAutoscroll.Checked)
                        {
                            scrollToCaretPrepare(richTextBoxResp);
                        }

                        int lastTextLength, currentTextLength;
                        appendTextRichTextBoxOnCheckMaxLength(richTextBoxResp, xmlMsgDoc, checkBoxResHideSmlMsgRawData.Checked, out lastTextLength, out currentTextLength);

                        if (lastTextLength == 0)
                        {
                            foreach (RTBStatus it in snapshotLocked(lastResRTBStatus))
                            {
                                it.disposed = true;
                            }
                        }

                        labelRes_Counter.Text = (currentTextLength).ToString() + " / ";

                        RTBStatus st = new RTBStatus();
                        st.lastTextLength = lastTextLength;
                        st.currentTextLength = currentTextLength;
                        lock (lastResRTBStatus) lastResRTBStatus.Add(st);
                        if (checkBoxResXMLHighLight.Checked)
                        {
                            autoEventRes.Set();
                        }
                        if (checkBoxRespAutoscroll.Checked)
                        {
                            scrollToCaret(richTextBoxResp);
                        }
                    }
                };
                Invoke(deleg);
            }
            catch
            { }
        }
        /// <summary>
        /// Empties the box and drops every queued entry, since their offsets point into the removed
        /// text.
        /// </summary>
        private void buttonReqClear_Click(object sender, EventArgs e)
        {
            richTextBoxReq.Clear();
            lock (lastReqRTBStatus) lastReqRTBStatus.Clear();
            labelReq_Counter.Text = (0).ToString() + " / ";
        }

        private void buttonRespClear_Click(object sender, EventArgs e)
        {
            richTextBoxResp.Clear();
            lock (lastResRTBStatus) lastResRTBStatus.Clear();
            labelRes_Counter.Text = (0).ToString() + " / ";
        }

        private void splitContainer1_Panel1_SizeChanged(object sender, EventArgs e)
        {
        }

        private void splitContainer1_Panel2_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Switching highlighting on unpauses all queued entries and wakes the worker; switching it
        /// off pauses them so the worker leaves them queued.
        /// </summary>
        private void checkBoxResXMLHighLight_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxResXMLHighLight.Checked)
            {
                foreach (RTBStatus registeredSml in snapshotLocked(lastResRTBStatus))
                {
                    registeredSml.paused = false;
                }
                autoEventRes.Set();
            }
            else
            {
                foreach (RTBStatus registeredSml in snapshotLocked(lastResRTBStatus))
                {
                    registeredSml.paused = true;
                }
            }
        }

        private void checkBoxReqXMLHighLight_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxReqXMLHighLight.Checked)
            {
                foreach (RTBStatus registeredSml in snapshotLocked(lastReqRTBStatus))
                {
                    registeredSml.paused = false;
                }
                autoEventReq.Set();
            }
            else
            {
                foreach (RTBStatus registeredSml in snapshotLocked(lastReqRTBStatus))
                {
                    registeredSml.paused = true;
                }
            }
        }

        /// <summary>
        /// Stop runs both on dispose and on closing; a second call returns at once when both
        /// threads have already ended.
        /// </summary>
        private void OnDisposing(object sender, EventArgs e)
        {
            Stop();
        }

        private void DebugWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Uses the chosen text as the box's MaxLength; text that does not parse leaves MaxLength
        /// unchanged.
        /// </summary>
        private void comboBoxReq_Counter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                richTextBoxReq.MaxLength = System.Convert.ToInt32(comboBoxReq_Counter.Text);
            }
            catch
            { }
        }

        private void comboBoxRes_Counter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                richTextBoxResp.MaxLength = System.Convert.ToInt32(comboBoxRes_Counter.Text);
            }
            catch
            { }
        }

        /// <summary>
        /// Keeps a control's right edge fixed while its width changes. The first call stores its
        /// geometry in Tag, and later calls move the control by the change in width. Example: a
        /// label at X 226 with width 21 stores xRight 247; at width 40 it moves to X 207. A Tag of
        /// any other type leaves the control untouched.
        /// </summary>
        private void setControlFromRightToLeft(Control ctr)
        {
            if (ctr.Tag == null)
            {
                ControlProperties ctrProp = new ControlProperties();
                ctrProp.size = ctr.Size;
                ctrProp.location = ctr.Location;
                ctrProp.xLeft = ctrProp.location.X;
                ctrProp.xRight = ctrProp.location.X + ctrProp.size.Width;
                ctrProp.yLeft = ctrProp.location.Y;
                ctrProp.yRight = ctrProp.location.Y + ctrProp.size.Height;

                ctr.Tag = ctrProp;
            }
            else if (ctr.Tag != null && ctr.Tag is ControlProperties)
            {
                ControlProperties ctrProp = (ControlProperties)ctr.Tag;
                ctr.Location = new Point(ctrProp.xRight - ctr.Size.Width, ctr.Location.Y); ;
            }
        }

        /// <summary>
        /// Raised when the AutoSize label grows or shrinks with its text, so the counter stays
        /// right-aligned against the combo box.
        /// </summary>
        private void labelReq_Counter_SizeChanged(object sender, EventArgs e)
        {
            setControlFromRightToLeft(labelReq_Counter);
        }

        private void labelRes_Counter_SizeChanged(object sender, EventArgs e)
        {
            setControlFromRightToLeft(labelRes_Counter);
        }
        #endregion

    }
}
