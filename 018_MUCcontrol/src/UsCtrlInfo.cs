using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CommonData;




/* Anforderungen an die Kontroll-Infostruktur
 * 
 * -- das System bestaht aus 3 Ebenen Msg, optionalMsg, Langauge
 * nachrichten sind objekte in einer bestimmten Sprache mit einer bestimten Farbe und ggf mit einem Anhängsel
 * 
 * Akzeptierer praefixe "" header, title
 * 
 * führen glocking aus in die zu richtenden text box ausgeben zu können, diezugriffe koordinieren
 * 
 * 
 * der titel wird in dikiter schrift ausgeägegebne,
 * der nachrichtentext in regular
 */

namespace MUCcontrol
{
    public partial class UsCtrlInfo : UserControl
    {
        /// <summary>
        /// dies ist die aktuelle sprache die ausgegeben wird, nicht die nachfolgenden Optionen
        /// </summary>
        public static String CurrentLanguageID = "DE";

        /// <summary>
        /// OptionalItem is one extra line shown after a language's main message, in its own colour.
        /// </summary>
        public class OptionalItem
        {
            // message attributes, default values intialized
            public String msg = null;
            public Color color = System.Drawing.Color.Black;
        }

        public class LanguageItem
        {
            // optional attribute, key will be taken as search tag
            public String lanId = null;

            // message attributes, default values intialized
            public String title = null; // means ignore

            public String msg = null;
            public Color color = System.Drawing.Color.Black;
            public Dictionary<String, OptionalItem> optionalItems = null;   // sorting is not quarented? while adding and remvong etc it can change the order
                                                                            // also not the original will be restored not important at the moment
        }

        /// <summary>
        /// This map holds the current entry per lanId and is what switchToLanguage draws from.
        /// </summary>
        private Dictionary<String, LanguageItem> LanguageList;

        private List<LanguageItem> LanguageList_Original;
        private object printStatusLock;

        /// <summary>
        /// konstruktore setzt den abgehörten ereignishanslder -- ist der sprach wechsel zu gehören hörerf statusmessageds delegte das aufgerufen wirods
        /// </summary>
        public UsCtrlInfo()
        {
            printStatusLock = new object();

            LanguageList = new Dictionary<string, LanguageItem>();
            LanguageList_Original = new List<LanguageItem>();
            // Subscribing here makes a global language switch redraw this panel with the new
            // language's entry.
            CommonData.Languages.onSwitchGlobalLanguageDelegate += switchToLanguage;
            Disposed += (s, e) => CommonData.Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
            InitializeComponent();
        }


        ~UsCtrlInfo()
        {
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= switchToLanguage;
        }



        public void addInfo(String lanId, String title, String msg, Color color)      // all languages
        {
            LanguageItem languageItem = new LanguageItem() { lanId = lanId, title = title, msg = msg, color = color };
            // Remove is false only for a new lanId, so the original list keeps just the first
            // entry per language. Later calls replace the current entry without touching that
            // list.
            if (!LanguageList.Remove(lanId))
                LanguageList_Original.Add(languageItem);   // only first languages will be shown
            LanguageList.Add(lanId, languageItem);
        }





        /// <param name="key">this string will be taken as key for searching applied Optional tems</param>
        public void appendInfo(String lanId, String msg, string key, Color color)
        {
            // With no addInfo for this lanId, the line is dropped silently.
            LanguageItem languageItem = getLanguageItem(lanId);
            if (languageItem != null)
            {
                OptionalItem optionalItem = new OptionalItem() { msg = msg, color = color };
                if (languageItem.optionalItems == null)
                    languageItem.optionalItems = new Dictionary<string, OptionalItem>();
                // Removing first lets a repeated key replace its line. Dictionary.Add alone would
                // throw ArgumentException on a duplicate.
                languageItem.optionalItems.Remove(key);
                languageItem.optionalItems.Add(key, optionalItem);
            }
        }

        private void restoreFirstEntries()
        {
            // Every lanId here is already a key, so addInfo replaces the entry and never grows the
            // original list. The new items start with optionalItems null, which drops any appended
            // lines.
            foreach (var entry in LanguageList_Original)
                addInfo(entry.lanId, entry.title, entry.msg, entry.color);
        }


        public LanguageItem getLanguageItem(String lanId)
        {
            LanguageItem languageItem;
            // An unknown lanId gives null. A null lanId makes TryGetValue throw
            // ArgumentNullException.
            LanguageList.TryGetValue(lanId, out languageItem);
            return languageItem;
        }

        public void switchToLanguage(String lanId)
        {
            CurrentLanguageID = lanId;
          
            LanguageItem value;
            // For an unknown lanId, CurrentLanguageID still changes, but the box is neither
            // cleared nor redrawn, so the previous text stays.
            if (LanguageList.TryGetValue(lanId, out value))
            {
                richTextBoxInfo.Clear();

                appendText(value.title, value.msg, value.color);

                // Optional lines get an empty header, so they are body-styled only and come in
                // dictionary enumeration order.
                if (value.optionalItems != null && value.optionalItems.Count > 0)
                    foreach (OptionalItem item in value.optionalItems.Values)
                        appendText("", item.msg, item.color);
            }
        }

        /// <summary>
        /// With true, each language goes back to its first entry without optional lines, and then
        /// the current language is redrawn.
        /// </summary>
        public void switchToLanguage(Boolean restoreFirstEntries)
        {

            if (restoreFirstEntries)
                this.restoreFirstEntries();

            switchToLanguage(CurrentLanguageID);

        }

        public void switchToLanguage()
        {

            switchToLanguage(CurrentLanguageID);

        }

        #region ------------- ui/win object operation -------------------------------


        // scrollig stuff

        private bool cursorAtCaret;
        private int scrollToXY;

        private void scrollToCaretPrepare(RichTextBox rtb)
        {
            cursorAtCaret = (rtb.SelectionStart < rtb.TextLength) ? true : false;
            scrollToXY = (rtb.SelectionStart <= rtb.TextLength) ? rtb.SelectionStart : rtb.SelectionStart;
        }


        private void scrollToCaret(RichTextBox rtb)
        {
            // Putting the caret at the end makes ScrollToCaret show the last line.
            rtb.Select(rtb.TextLength, 0);
            rtb.ScrollToCaret();
        }

        /// <summary>
        /// First, the RichTextBox is locked to prevent this control from drawing payt allways at the end of text
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr LockWindow(IntPtr Handle);


        /// <summary>
        /// Overflow is handled by clearing everything first, so only the new text remains. It is
        /// never trimmed.
        /// </summary>
        private void appendTextRichTextBoxOnCheckMaxLength(RichTextBox richTextBox, String textToAdd)
        {
            //Prüfen ob volle länge überschritten ist 
            if (textToAdd.Length + richTextBox.TextLength > richTextBox.MaxLength)
                richTextBox.Clear();
            richTextBox.AppendText(textToAdd);
        }


        // print text with style stuff
        public Font fontFormatTitle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold);
        public Font fontFormatBody = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Regular);

        public Object flag;

        public void appendText(String text)
        {
            // All append paths share this lock, so a block and its styling are not interleaved
            // with another append.
            lock (printStatusLock)
            {
                scrollToCaretPrepare(richTextBoxInfo);

                // erase text for overflow
                appendTextRichTextBoxOnCheckMaxLength(richTextBoxInfo, text);

                scrollToCaret(richTextBoxInfo);
            }
        }


        public void appendText(String msgHeader, String msg, Color textcolor)
        {
            appendText(msgHeader, msg, "", textcolor);
        }

        public void appendText(String msgHeader, String msg)
        {
            appendText(msgHeader, msg, "", Color.Black);
        }


        public void appendText(String msgHeader, String msg, String delimiter)
        {
            appendText(msgHeader, msg, delimiter, Color.Black);
        }

        public void appendText(String msgHeader, String msg, String delimiter, Color textcolor)
        {
            lock (printStatusLock)
            {
                bool locked = false;
                try
                {
                    // LockWindowUpdate stops redrawing while the selection jumps around for
                    // styling. Passing IntPtr.Zero below unlocks it.
                    LockWindow(richTextBoxInfo.Handle);
                    locked = true;

                    int CursorPosition = richTextBoxInfo.SelectionStart;
                    int oldSelectionLength = richTextBoxInfo.SelectionLength;

                    scrollToCaretPrepare(richTextBoxInfo);

                    // Header, message and delimiter go in as one append, so the length check
                    // clears or keeps them together.
                    String appendMsg = msgHeader + msg + delimiter;

                    // set fomat os header
                    appendTextRichTextBoxOnCheckMaxLength(richTextBoxInfo, appendMsg);

                    // format styling

                    if (msgHeader != null && msgHeader.Length > 0)
                    {
                        richTextBoxInfo.Select(richTextBoxInfo.TextLength - appendMsg.Length, msgHeader.Length);
                        richTextBoxInfo.SelectionFont = fontFormatTitle;
                        richTextBoxInfo.SelectionColor = textcolor;

                        //Remove selection
                        richTextBoxInfo.Select(richTextBoxInfo.TextLength, 0);
                    }
                    if (appendMsg != null && appendMsg.Length > 0)
                    {
                        // A null header counts as length 0. Concatenation above treats null as an
                        // empty string.
                        int headerLength = (msgHeader == null) ? 0 : msgHeader.Length;
                        // The body starts right after the header inside the block just appended.
                        // For example, with TextLength 50, header "Hi: " (4), msg "ok" (2) and an
                        // empty delimiter, appendMsg is 6 long, so the selection is (48, 2).
                        richTextBoxInfo.Select(richTextBoxInfo.TextLength - (appendMsg.Length - headerLength), (appendMsg.Length - headerLength));
                        richTextBoxInfo.SelectionFont = fontFormatBody;
                        richTextBoxInfo.SelectionColor = textcolor;

                        //Remove selection
                        richTextBoxInfo.Select(richTextBoxInfo.TextLength, 0);
                    }
                    richTextBoxInfo.SelectionStart = CursorPosition;
                    richTextBoxInfo.SelectionLength = oldSelectionLength;
                    LockWindow(IntPtr.Zero);
                    locked = false;

                    // scroll
                    scrollToCaret(richTextBoxInfo);
                }
                catch
                {
                }
                finally
                {
                    if (locked)
                        LockWindow(IntPtr.Zero);
                }
            }
        }


        #endregion
    }
}
