using System;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Sets the device's UTC time to the PC's (RequestGenerator.Build_WriteSetTime_Request, the
    /// time in seconds since 1970) and shows the device's time before and after
    /// (Build_Status_Request); both times are shown in local time.
    /// </summary>
    public partial class UC_SetTime : UC_ParamPage
    {
        public UC_SetTime(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField("MUC_UTC_Time", labelDeviceTime, textBoxDeviceTime, false, "Gerätezeit").Format = "TIME";
            AddField("MUC_Time_Offset", labelTimeOffset, textBoxTimeOffset, false, "Zeitversatz (min)");
            InitPage(label1, "UTC Zeit setzen", buttonSet, panelInputs, "SetTime");
            showPcTime();
        }

        private void showPcTime()
        {
            textBoxPcTime.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
        }

        /// <summary>
        /// The wizard's start: the device's time is read.
        /// </summary>
        protected override void OnDummy(eReadSource source)
        {
            showPcTime();
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_Status_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// The time to write: the PC's UTC time when the button is pressed.
        /// </summary>
        protected override ObisObj GetWriteList()
        {
            DateTime now = DateTime.UtcNow;
            textBoxPcTime.Text = now.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss");
            long seconds = (long)(now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return NewNode("MUC_UTC_Time", null, seconds.ToString());
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            NameValue nv = new NameValue();
            nv.FriendlyName = "MUC_UTC_Time";
            nv.Value = list.value.ToString();
            return rg.Build_WriteSetTime_Request(nv, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override void OnWritten(bool ok)
        {
            base.OnWritten(ok);
            if (ok) Read(eReadSource.MUC);
        }

        public override void switchToLanguage(string lanId)
        {
            base.switchToLanguage(lanId);
            labelPcTime.Text = lanId == "DE" ? "PC Zeit" : "PC time";
            buttonSet.Text = lanId == "DE" ? "Zeit setzen" : "Set time";
        }
    }
}
