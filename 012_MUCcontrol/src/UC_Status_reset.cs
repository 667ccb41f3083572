using System;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Resets the global status word: its button writes the word to 0
    /// (RequestGenerator.Build_WriteStatus_Request) and then reads it back
    /// (Build_Status_Request) to show what the device holds.
    /// </summary>
    public partial class UC_Status_reset : UC_ParamPage
    {
        public UC_Status_reset(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField("MUC_Statuswort", labelStatusWord, textBoxStatusWord, true, "Statuswort");
            // runs before the apply handler InitPage adds: the word to write is 0
            buttonReset.Click += new EventHandler(buttonReset_Click);
            InitPage(label1, "Status zurücksetzen", buttonReset, panelInputs, "StatusReset");
        }

        /// <summary>
        /// The wizard's start (its dummy job marked as a status read): the word is read.
        /// </summary>
        protected override void OnDummy(eReadSource source)
        {
            Read(eReadSource.MUC);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            SetGuiObjTag(textBoxStatusWord, eReadSource.USER);
            textBoxStatusWord.Text = "0";
            ((StatusTag)textBoxStatusWord.Tag).changed = true;
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_Status_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_WriteStatus_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override void OnWritten(bool ok)
        {
            base.OnWritten(ok);
            if (ok) Read(eReadSource.MUC);
        }

        public override void switchToLanguage(string lanId)
        {
            base.switchToLanguage(lanId);
            buttonReset.Text = lanId == "DE" ? "Zurücksetzen" : "Reset";
        }
    }
}
