using System;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Miscellaneous settings: the logbook's recording period and the WAN interface's reboot
    /// period, with the WAN interface's name and firmware, which are shown only
    /// (RequestGenerator.Build_Misc_Request / Build_MiscWrite_Request). The remote control sets the
    /// two periods (SETPARS) and is told how the write ended.
    /// </summary>
    public partial class UC_Misc : UC_ParamPage
    {
        private bool arcRunning;

        public UC_Misc(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddNumber("MUC_Betriebslogbuch_Periode", labelLogPeriod, textBoxLogPeriod, 0, 4294967295, "Logbuch-Periode (0..4294967295 s)");
            AddNumber("WAN_Param_RebootPeriod", labelRebootPeriod, textBoxRebootPeriod, 0, 4294967295, "WAN Reboot-Periode (0..4294967295 s)");
            AddField("WAN_IF_Name", labelWanName, textBoxWanName, false, "WAN Schnittstelle");
            AddField("WAN_IF_FwVers", labelWanFw, textBoxWanFw, false, "WAN Firmware");
            InitPage(label1, "Sonstiges", buttonApply, panelInputs, "Misc");
        }

        public void MISC_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_Misc_Request(MUC_ref.DeviceType, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_MiscWrite_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// SETPARS from the remote control: cmds[1] the logbook period, cmds[2] the WAN reboot
        /// period (null: left as it is).
        /// </summary>
        public override void OnARCCtrlToUCtrlPage(object[] cmds)
        {
            if (cmds == null || cmds.Length < 3 || cmds[0].ToString().ToUpper() != "SETPARS") return;
            setValue(textBoxLogPeriod, cmds[1]);
            setValue(textBoxRebootPeriod, cmds[2]);
            arcRunning = true;
            if (!Apply()) reportARC("Error");
        }

        private void setValue(System.Windows.Forms.Control c, object value)
        {
            if (value == null) return;
            SetGuiObjTag(c, eReadSource.USER);
            c.Text = value.ToString();
            ((StatusTag)c.Tag).changed = true;
        }

        protected override void OnWritten(bool ok)
        {
            base.OnWritten(ok);
            reportARC(ok ? "OK" : "Error");
        }

        protected override void OnFailed()
        {
            reportARC("Timeout");
        }

        private void reportARC(string result)
        {
            if (!arcRunning) return;
            arcRunning = false;
            SendARCCmdsToARCCtrl(new object[] { this, result });
        }
    }
}
