/*
 * Builds a display-only status page: the constructor binds four device values to read-only text
 * boxes, hooks the button to a read, then passes the title, button and panel to InitPage. Every
 * read goes through Read(eReadSource.MUC), and BuildReadRequest supplies a status request built
 * from the device's server ID and credentials.
 */
using System;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Reads the device's global status word with its operating seconds, UTC time and time offset
    /// (RequestGenerator.Build_Status_Request); all shown only.
    /// </summary>
    public partial class UC_Status : UC_ParamPage
    {
        public UC_Status(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField("MUC_Statuswort", labelStatusWord, textBoxStatusWord, false, "Statuswort");
            AddField("MUC_Betriebssekundenzaehler", labelSeconds, textBoxSeconds, false, "Betriebssekunden");
            // Only the UTC time field gets Format "TIME"; the other three fields keep the default
            // format.
            AddField("MUC_UTC_Time", labelUtcTime, textBoxUtcTime, false, "UTC Zeit").Format = "TIME";
            AddField("MUC_Time_Offset", labelTimeOffset, textBoxTimeOffset, false, "Zeitversatz (min)");
            buttonRead.Click += new EventHandler(buttonRead_Click);
            InitPage(label1, "Status", buttonRead, panelInputs, "Status");
        }

        /// <summary>
        /// Public, so other code can start the same read as the button.
        /// </summary>
        public void STATUS_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_Status_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// The page writes nothing: its button reads.
        /// </summary>
        private void buttonRead_Click(object sender, EventArgs e)
        {
            STATUS_read();
        }

        public override void switchToLanguage(string lanId)
        {
            base.switchToLanguage(lanId);
            // Any lanId other than "DE" gets the English caption.
            buttonRead.Text = lanId == "DE" ? "Lesen" : "Read";
        }
    }
}
