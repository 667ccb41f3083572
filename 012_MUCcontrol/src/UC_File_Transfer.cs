using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    /// <summary>
    /// Transfers an SML file to the device: the file goes as a device job the device handler's
    /// update handler sends in blocks (DeviceJob.firmwareUpdate_filePath, upload type CONFIG); the
    /// page shows its progress and how it ended.
    /// </summary>
    public partial class UC_File_Transfer : UC_DevicePage
    {
        private DeviceJob transferJob;

        public UC_File_Transfer(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            registerApplyContol(buttonTransfer);
            OnUCtrlLoaded();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "SML (*.sml;*.bin)|*.sml;*.bin|*.*|*.*";
                if (dialog.ShowDialog() == DialogResult.OK) textBoxFile.Text = dialog.FileName;
            }
        }

        private void buttonTransfer_Click(object sender, EventArgs e)
        {
            Transfer(textBoxFile.Text.Trim());
        }

        /// <summary>
        /// Starts the transfer of file; a file that does not exist is refused on the page.
        /// </summary>
        public bool Transfer(string file)
        {
            if (file == "" || !File.Exists(file))
            {
                ReportRefused("Datei nicht gefunden: \"" + file + "\"", "File not found: \"" + file + "\"");
                return false;
            }
            // the command the firmware upload (UC_FW_Upload) starts its file job with
            Msg msg = new Msg(eCommandID.DEVJOB3W_START);
            msg.userCtrlPage = this;
            msg.wizard = wizard;
            transferJob = new DeviceJob(pageID + "W", "W", this);
            transferJob.RootMsgReference = msg;
            transferJob.WizardReference = wizard;
            transferJob.firmwareUpdate_filePath = file;
            transferJob.firmwareUpdate_fileSize = new FileInfo(file).Length;
            transferJob.uploadType = CommonResources.eUploadType.CONFIG;
            transferJob.ResponseTimeoutValue_Max = CommonResources.fileUpload_timeout;
            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, new TID_List());
            mj.ReadSource = eReadSource.MUC;
            transferJob.addMsgJob(mj);
            msg.deviceJob = transferJob;
            progressBarTransfer.Value = 0;
            labelResult.Text = "";
            Status = eState.WAITING;
            InputEnable(false);
            onUCtrlPageToWizard(msg);
            return true;
        }

        /// <summary>
        /// The transfer's job reports its progress; done, it is checked for the device's refusal
        /// (an attention other than OK). Other jobs (the wizard's dummy) go to the base.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            DeviceJob dj = msg.deviceJob as DeviceJob;
            if (dj == null || dj != transferJob)
            {
                base.onWizardToUCtrlPage(msg);
                return;
            }
            try
            {
                if (dj.firmwareUpdate_fileSize > 0)
                    progressBarTransfer.Value = (int)Math.Min(100, 100 * dj.firmwareUpdate_fileSize_handled / dj.firmwareUpdate_fileSize);
                dj.resetSeeking_NextIMsgJob();
                MsgJob mj = dj.getNextMsgJob();
                if (mj == null || mj.current_status != DeviceStatusId.Done) return;
                transferJob = null;
                bool ok = true;
                if (mj.XSmlResDoc != null)
                    foreach (XmlNode no in mj.XSmlResDoc.GetElementsByTagName("attentionNo"))
                    {
                        string code = no.Attributes["Value"] != null ? no.Attributes["Value"].Value : "";
                        if (!string.Equals(code, Attention.OBIS_SML_OK, StringComparison.OrdinalIgnoreCase)) ok = false;
                    }
                if (ok) progressBarTransfer.Value = 100;
                Status = eState.DATA_READY;
                InputEnable(true);
                ShowResult(labelResult, ok, "Datei übertragen.", "File transferred.", "Datei vom Gerät abgelehnt!", "File refused by the device!");
            }
            catch { }
        }

        protected override void OnFailed()
        {
            transferJob = null;
            ShowResult(labelResult, null, "", "", "", "");
        }

        public override void switchToLanguage(string lanId)
        {
            bool de = lanId == "DE";
            label1.Text = de ? "Datei-Transport" : "File transfer";
            labelFile.Text = de ? "SML-Datei" : "SML file";
            buttonBrowse.Text = "...";
            buttonTransfer.Text = de ? "Übertragen" : "Transfer";
        }
    }
}
