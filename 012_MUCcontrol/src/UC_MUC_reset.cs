/*
 * Restarts the device through one write job. The button writes the reset command's root with the
 * value "1", using the device's server ID and login. OnWritten or OnFailed then shows the outcome
 * in the result label.
 */
using System;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Restarts the device: writes its reset command (Kommando_Reset_Root) when the user presses
    /// the button.
    /// </summary>
    public partial class UC_MUC_reset : UC_DevicePage
    {
        public UC_MUC_reset(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            registerApplyContol(buttonReset);
            OnUCtrlLoaded();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            TID_List tids;
            // The reset uses the status write request, not a parameter write; the value "1" is
            // fixed.
            XmlDocument doc = new RequestGenerator().Build_WriteStatus_Request(ValuesOf("Kommando_Reset_Root", "1"), MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
            labelResult.Text = "";
            // true sends the job as a write, so its answer is handled by OnWritten.
            SendJob(doc, tids, true, eReadSource.MUC);
        }

        protected override void OnWritten(bool ok)
        {
            ShowResult(labelResult, ok, "Neustart ausgelöst.", "Restart triggered.", "Neustart nicht ausgelöst!", "Restart not triggered!");
        }

        protected override void OnFailed()
        {
            // A timeout shows no confirmed result, only the empty texts.
            ShowResult(labelResult, null, "", "", "", "");
        }

        public override void switchToLanguage(string lanId)
        {
            label1.Text = T("MUC Reset", "MUC reset");
            buttonReset.Text = T("Neustart", "Restart");
        }
    }
}
