/*
 * Erases the device's logbook with a single write job. The button builds the request from the
 * device's server ID and login and clears the last result. OnWritten and OnFailed then show the
 * outcome in the same label.
 */
using System;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Erases the device's operating logbook: writes the logbook root
    /// (RequestGenerator.Build_WriteLogErase_Request) when the user presses the button.
    /// </summary>
    public partial class UC_Log_erase : UC_DevicePage
    {
        public UC_Log_erase(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            registerApplyContol(buttonErase);
            OnUCtrlLoaded();
        }

        private void buttonErase_Click(object sender, EventArgs e)
        {
            TID_List tids;
            // The logbook root's friendly name is written with the value "1", with no input from
            // the user.
            XmlDocument doc = new RequestGenerator().Build_WriteLogErase_Request(ValuesOf("MUC_Betriebslogbuch_Root", "1"), MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
            labelResult.Text = "";
            // true sends it as a write, so the answer arrives in OnWritten rather than a read
            // handler.
            SendJob(doc, tids, true, eReadSource.MUC);
        }

        protected override void OnWritten(bool ok)
        {
            ShowResult(labelResult, ok, "Logbuch gelöscht.", "Logbook deleted.", "Logbuch nicht gelöscht!", "Logbook not deleted!");
        }

        protected override void OnFailed()
        {
            // A timeout passes no result and empty texts rather than the success or failure
            // messages.
            ShowResult(labelResult, null, "", "", "", "");
        }

        public override void switchToLanguage(string lanId)
        {
            label1.Text = T("Logbuch löschen", "Delete logbook");
            buttonErase.Text = T("Löschen", "Delete");
        }
    }
}
