using System;
using System.Drawing;
using System.Windows.Forms;

namespace SearchableControls
{
    /// <summary>
    /// What to find: the text, and whether case must match and the search runs backwards.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        public string FindWhat;
        public bool MatchCase;
        public bool SearchUp;
    }

    /// <summary>
    /// What to find and what to put in its place.
    /// </summary>
    public class ReplaceEventArgs : SearchEventArgs
    {
        public string ReplaceWith;
    }

    /// <summary>
    /// The find dialog of a searchable text box: Find next selects the next match in the box.
    /// </summary>
    public class FindDialog : Form
    {
        public event SearchEventHandler Search;
        private readonly TextBox textFind = new TextBox();
        private readonly CheckBox checkMatchCase = new CheckBox();
        private readonly CheckBox checkUp = new CheckBox();

        public FindDialog()
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 86);
            textFind.SetBounds(8, 8, 200, 20);
            checkMatchCase.Text = "Match case";
            checkMatchCase.SetBounds(8, 36, 140, 20);
            checkUp.Text = "Up";
            checkUp.SetBounds(8, 60, 140, 20);
            Button buttonFind = new Button();
            buttonFind.Text = "Find next";
            buttonFind.SetBounds(214, 6, 78, 24);
            buttonFind.Click += delegate { FindNext(); };
            AcceptButton = buttonFind;
            Controls.AddRange(new Control[] { textFind, checkMatchCase, checkUp, buttonFind });
        }

        public string FindWhat
        {
            get { return textFind.Text; }
            set { textFind.Text = value; }
        }

        public void FindNext()
        {
            if (Search != null && FindWhat != "")
            {
                SearchEventArgs e = new SearchEventArgs();
                e.FindWhat = FindWhat;
                e.MatchCase = checkMatchCase.Checked;
                e.SearchUp = checkUp.Checked;
                Search(this, e);
            }
        }

        // closing only hides the dialog, the box keeps it
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// A rich text box with a find dialog: Ctrl+F opens it, F3 finds the next match. With
    /// HideFormByLostParentControl the dialog is hidden when the box's window is deactivated.
    /// </summary>
    public class SearchableRichTextBox : RichTextBox, ISearchable
    {
        private FindDialog findDialog;
        public bool HideFormByLostParentControl = false;
        private Form parentForm;

        public FindDialog FindDialog
        {
            get
            {
                if (findDialog == null)
                {
                    findDialog = new FindDialog();
                    findDialog.Search += onSearch;
                }
                return findDialog;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F)
            {
                if (SelectionLength > 0) FindDialog.FindWhat = SelectedText;
                FindDialog.Show(FindForm());
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F3)
            {
                FindDialog.FindNext();
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (parentForm != null) parentForm.Deactivate -= onParentDeactivate;
            parentForm = FindForm();
            if (parentForm != null) parentForm.Deactivate += onParentDeactivate;
        }

        private void onParentDeactivate(object sender, EventArgs e)
        {
            if (HideFormByLostParentControl && findDialog != null && !findDialog.ContainsFocus) findDialog.Hide();
        }

        /// <summary>
        /// Selects the next match after (or before) the selection; false when there is none.
        /// </summary>
        public bool Find(SearchEventArgs e)
        {
            RichTextBoxFinds options = (e.MatchCase ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None) |
                (e.SearchUp ? RichTextBoxFinds.Reverse : RichTextBoxFinds.None);
            int start = e.SearchUp ? 0 : Math.Min(TextLength, SelectionStart + SelectionLength);
            int end = e.SearchUp ? SelectionStart : TextLength;
            int found = end > start || e.SearchUp ? base.Find(e.FindWhat, start, end, options) : -1;
            if (found < 0) return false;
            Select(found, e.FindWhat.Length);
            ScrollToCaret();
            return true;
        }

        private void onSearch(object sender, SearchEventArgs e)
        {
            Find(e);
        }
    }
}
