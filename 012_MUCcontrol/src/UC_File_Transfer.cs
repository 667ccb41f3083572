using System;
using System.IO;
using System.Windows.Forms;
using CommonData;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    /// <summary>
    /// Transfers an SML file to the device as the firmware upload (UC_FW_Upload) does: the device
    /// handler's update handler checks the file (upload type CONFIG: the file as it names its
    /// nodes), prepares its first window, and on the go-ahead sends it window by window, each
    /// answered before the next; the page shows its progress and how it ended.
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
            progressBarTransfer.Value = 0;
            labelResult.Text = "";
            Status = eState.WAITING;
            InputEnable(false);
            SendTransferJob(eCommandID.DEVJOB3W_START, file);
            return true;
        }

        /// <summary>
        /// Sends the file's job to the update handler: start (check and prepare) or its go-ahead.
        /// </summary>
        private void SendTransferJob(eCommandID command, string file)
        {
            Msg msg = new Msg(command);
            msg.userCtrlPage = this;
            msg.wizard = wizard;
            transferJob = new DeviceJob(pageID + "W", "W", this);
            transferJob.RootMsgReference = msg;
            transferJob.WizardReference = wizard;
            transferJob.firmwareUpdate_filePath = file;
            transferJob.uploadType = CommonResources.eUploadType.CONFIG;
            transferJob.uploadVariant = CommonResources.eUploadVariant.Variant_StepByStep;
            transferJob.ResponseTimeoutValue_Max = CommonResources.fileUpload_timeout;
            transferJob.addMsgJob(new MsgJob(CommonResources.GenerateId(6), this, null));
            msg.deviceJob = transferJob;
            onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// The update handler's reports on the transfer's job: its first window is ready (the page
        /// lets it send), a window is answered (progress), the file is sent, or it failed (the file
        /// unreadable or refused by the device). Other jobs (the wizard's dummy) go to the base.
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
                if (dj.firmwareUpdate_requestCount_max > 0)
                    progressBarTransfer.Value = Math.Min(100, 100 * dj.firmwareUpdate_requestCount_handled / dj.firmwareUpdate_requestCount_max);
                switch (msg.CommandID)
                {
                    case eCommandID.hwMsgFileSQAvailable:
                        SendTransferJob(eCommandID.DEVJOB3W_RESUME, dj.firmwareUpdate_filePath);
                        return;
                    case eCommandID.hwMsgUploadCompleted:
                    case eCommandID.hwMsgUploadAbortedFiveResp:
                    case eCommandID.hwMsgsmlFileReadFailure:
                        break;
                    default:
                        return;
                }
                transferJob = null;
                bool ok = msg.CommandID == eCommandID.hwMsgUploadCompleted;
                if (ok) progressBarTransfer.Value = 100;
                Status = eState.DATA_READY;
                InputEnable(true);
                ShowResult(labelResult, ok, "Datei übertragen.", "File transferred.", "Übertragung fehlgeschlagen!", "Transfer failed!");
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
