using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    /// <summary>
    /// The page of the connect wizard: once the link to the device stands, the main window hands it
    /// the device information request (Build_DeviceInfo_Request). The answer fills the device
    /// (server ID, device class -> device type, active firmware) and the main window is told to set
    /// up the tree of that device type (CMD_MCC_MGUI_SetDevice). A refused request (wrong user or
    /// password) is shown in the info panel and the link is closed again (CMD_MCC_MCtrl_CloseTCP).
    /// </summary>
    public class UC_Connect : UC_DevicePage
    {
        private Label labelState;
        private Label labelDevice;
        private string serverIdAnswered;

        public UC_Connect(string pageID) : base(pageID, null)
        {
            labelState = new Label();
            labelState.Location = new Point(20, 20);
            labelState.Size = new Size(420, 40);
            labelState.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            labelDevice = new Label();
            labelDevice.Location = new Point(20, 70);
            labelDevice.Size = new Size(420, 120);
            Controls.Add(labelState);
            Controls.Add(labelDevice);
            Size = new Size(460, 220);
            RefreshAllowed = false;
            setDisconnected(true, null);
        }

        /// <summary>
        /// Sends the device information request for muc (its answer is matched against tids).
        /// </summary>
        public void SendRequest(XmlDocument request, MUC_Device muc, dntlic.Licence.Level licenseLevel, TID_List tids)
        {
            MUC_ref = muc;
            serverIdAnswered = null;
            Status = eState.WAITING;
            labelState.ForeColor = Color.Black;
            labelState.Text = T("MUC wird identifiziert ...", "Identifying the MUC ...");
            labelDevice.Text = "";
            SendJob(request, tids, false, eReadSource.MUC);
        }

        /// <summary>
        /// The link is gone (disconnect or lost): the page shows it; msg is the disconnect message
        /// when there is one.
        /// </summary>
        public void setDisconnected(bool disconnected, Msg msg)
        {
            if (!disconnected) return;
            // a refusal stays readable after the link it closed is gone
            if (Status == eState.ERROR) return;
            Status = eState.IDLE;
            labelState.ForeColor = Color.Black;
            labelState.Text = T("Nicht verbunden", "Not connected");
        }

        protected override bool OnAnswer(MsgJob mj)
        {
            // the open answer names the device's server ID
            foreach (XmlNode node in mj.XSmlResDoc.GetElementsByTagName("serverId"))
                if (node.ParentNode != null && node.ParentNode.Name == "SmlOpenRes" && node.Attributes["Value"] != null)
                    serverIdAnswered = node.Attributes["Value"].Value;
            return base.OnAnswer(mj);
        }

        protected override void OnRead(bool ok)
        {
            if (!ok || MUC_ref == null)
            {
                // the device's reason (its attention), as the info panel shows it too
                Status = eState.ERROR;
                labelState.ForeColor = Color.DarkRed;
                labelState.Text = T("MUC nicht erreicht: ", "MUC not reached: ") + Refusal();
                Msg close = new Msg(eCommandID.CMD_MCC_MCtrl_CloseTCP);
                close.wizard = wizard;
                close.userCtrlPage = this;
                onUCtrlPageToWizard(close);
                return;
            }
            ObisObj klasse = ParserObj.result.TryGetObisObj("GeraeteIdentifikation_GeraeteKlasse");
            ObisObj hersteller = ParserObj.result.TryGetObisObj("GeraeteIdentifikation_Hersteller");
            string deviceClass = Text(klasse);
            MUC_ref.DeviceType_Previous = MUC_ref.DeviceType;
            MUC_ref.DeviceType = DeviceTypeOf(deviceClass);
            MUC_ref.CurrentFirmware = ActiveFirmware(ParserObj.result.TryGetObisObj("GeraeteIdentifikation_FwListe"));
            CommonResources.CurrentDeviceFirmwareVersion = MUC_ref.CurrentFirmware; // the version the pages and the function tree check
            if (!string.IsNullOrEmpty(serverIdAnswered))
            {
                MUC_ref.LastDetectedServerID = MUC_ref.ServerID;
                MUC_ref.ServerID = serverIdAnswered.Replace("0x", ""); // as typed in the connection form: its readers put "0x" before it
            }
            labelState.ForeColor = Color.DarkGreen;
            labelState.Text = T("MUC erreicht", "MUC reached");
            labelDevice.Text = "Server ID: " + MUC_ref.ServerID + "\n" +
                T("Geräteklasse: ", "Device class: ") + deviceClass + "\n" +
                T("Hersteller: ", "Manufacturer: ") + Text(hersteller) + "\n" +
                "Firmware: " + MUC_ref.CurrentFirmware;
            Msg set = new Msg(eCommandID.CMD_MCC_MGUI_SetDevice);
            set.wizard = wizard;
            set.userCtrlPage = this;
            onUCtrlPageToWizard(set);
        }

        /// <summary>
        /// The text of the first error attention the device answered (Languages' text of its number).
        /// </summary>
        public string Refusal()
        {
            if (ParserObj.result != null && ParserObj.result.searchList != null)
                foreach (ObisObj obj in ParserObj.result.searchList.Entry.Values)
                    if (obj.ReceivedResponse && obj.Attention != "" && obj.Attention != Attention.OBIS_SML_OK)
                    {
                        ulong no = 0;
                        try { no = Converter.HexStringToULong(obj.Attention); } catch { }
                        return Languages.noticeDeviceJobAttentionResponseNo(no);
                    }
            return "";
        }

        protected override void OnFailed()
        {
            labelState.ForeColor = Color.DarkRed;
            labelState.Text = T("MUC antwortet nicht", "No answer from the MUC");
        }

        /// <summary>
        /// The device type a device class names: the function collections of the trees are named
        /// after the same words (DC, PLC, DSL, GPRS).
        /// </summary>
        public static eDeviceType DeviceTypeOf(string deviceClass)
        {
            string c = (deviceClass ?? "").ToUpperInvariant();
            if (c.Contains("DC")) return eDeviceType.ORIGA_DC_DEVICE;
            if (c.Contains("PLC")) return c.Contains("POTS") ? eDeviceType.ORIGA_PLC_POTS : eDeviceType.ORIGA_PLC_ETHERNET;
            bool dsl = c.Contains("DSL") || c.Contains("LAN") || c.Contains("ETH");
            if (dsl && c.Contains("GPRS")) return eDeviceType.ORIGA_DSL_ETHERNET_GPRS;
            if (dsl) return eDeviceType.ORIGA_DSL_ETHERNET;
            if (c.Contains("GPRS")) return eDeviceType.ORIGA_GPRS_DEVICE;
            return eDeviceType.UNKNOWN;
        }

        /// <summary>
        /// The text of an octet string value (the answer gives it as hex).
        /// </summary>
        static string Text(ObisObj obj)
        {
            if (obj == null || obj.value == null) return "";
            string v = obj.value.ToString();
            return v.StartsWith("0x") ? Converter.HexStr2OctetStr(v) ?? v : v;
        }

        /// <summary>
        /// The version of the active entry of the firmware list (else of its first entry).
        /// </summary>
        static string ActiveFirmware(ObisObj fwList)
        {
            ObisList list = fwList != null ? fwList.value as ObisList : null;
            if (list == null) return "";
            string first = null;
            foreach (ObisObj entry in list.ElementList.Values)
            {
                ObisList values = entry.value as ObisList;
                if (values == null) continue;
                string version = null;
                bool active = false;
                foreach (ObisObj v in values.ElementList.Values)
                {
                    string obis = v.path != null && v.path.obisNr != null ? v.path.obisNr.ToUpperInvariant() : null;
                    if (obis == null || v.value == null) continue;
                    if (obis.EndsWith("818100020000")) version = Text(v);
                    if (obis.EndsWith("8181C7820EFF")) active = v.value.ToString().ToLowerInvariant() == "true" || v.value.ToString() == "1";
                }
                if (first == null) first = version;
                if (active && version != null) return version;
            }
            return first ?? "";
        }
    }
}
