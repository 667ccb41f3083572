using System;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The connection window of the main window ("Verbindung"): the user picks how the MUC is
    /// reached (LAN, IPT through an IPT master, offline), its address and port and the login; Connect
    /// hands them to the main window (SetMUC_Properties, SetConnectionProperties, ConnectToLAN /
    /// ConnectToIPT / ConnectToOffline). The window takes the main window's connection messages at
    /// the node "GUI_CONNECT" and shows them in its info text.
    /// </summary>
    public class Connection : Form
    {
        public const string NodeAddress = "GUI_CONNECT";

        private FormMSCfg mainForm;
        private ConnectNode node;

        public ComboBox comboBoxType;
        public TextBox textBoxAddress, textBoxPort, textBoxUser, textBoxPassword, textBoxServerId;
        public TextBox textBoxGate, textBoxGatePassword, textBoxCallId;
        public TextBox textBoxInfo;
        public CheckBox checkBoxSSL;
        public Button buttonConnect, buttonClose;

        private static readonly eConnectionSource[] Sources = { eConnectionSource.LAN, eConnectionSource.IPT, eConnectionSource.OFFLINE };

        public Connection()
        {
            Text = "Verbindung / Connection";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 428);

            comboBoxType = new ComboBox();
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.Items.AddRange(new object[] { "LAN (TCP/IP)", "IPT", "Offline" });
            comboBoxType.SelectedIndex = 0;
            comboBoxType.SelectedIndexChanged += delegate { ShowFieldsOfSource(); };

            int y = 10;
            AddRow("Verbindung / Type", comboBoxType, ref y);
            textBoxAddress = AddBox("Adresse / Address", CommonResources.tcpServerIP, ref y);
            textBoxPort = AddBox("Port", CommonResources.tcpServerPort > 0 ? CommonResources.tcpServerPort.ToString() : "", ref y);
            checkBoxSSL = new CheckBox();
            AddRow("SSL (LAN)", checkBoxSSL, ref y);
            textBoxServerId = AddBox("Server ID", "", ref y);
            textBoxUser = AddBox("Benutzer / User", "", ref y);
            textBoxPassword = AddBox("Passwort / Password", "", ref y);
            textBoxPassword.UseSystemPasswordChar = true;
            textBoxGate = AddBox("IPT Gate", CommonResources.iptMaster_Gatename, ref y);
            textBoxGatePassword = AddBox("IPT Gate-Passwort", "", ref y);
            textBoxGatePassword.UseSystemPasswordChar = true;
            textBoxCallId = AddBox("IPT Rufnummer / Number", "", ref y);

            buttonConnect = new Button();
            buttonConnect.Text = "Verbinden / Connect";
            buttonConnect.SetBounds(10, y, 170, 26);
            buttonConnect.Click += delegate { ClearInfoTextBox(); DoConnect(); };
            buttonClose = new Button();
            buttonClose.Text = "Schließen / Close";
            buttonClose.SetBounds(200, y, 170, 26);
            buttonClose.Click += delegate { Hide(); };
            Controls.Add(buttonConnect);
            Controls.Add(buttonClose);
            y += 34;

            textBoxInfo = new TextBox();
            textBoxInfo.Multiline = true;
            textBoxInfo.ReadOnly = true;
            textBoxInfo.ScrollBars = ScrollBars.Vertical;
            textBoxInfo.SetBounds(10, y, 360, ClientSize.Height - y - 10);
            Controls.Add(textBoxInfo);

            AcceptButton = buttonConnect;
            ShowFieldsOfSource();
        }

        private void AddRow(string label, Control c, ref int y)
        {
            Label l = new Label();
            l.Text = label;
            l.SetBounds(10, y + 3, 150, 20);
            c.SetBounds(170, y, 200, 22);
            Controls.Add(l);
            Controls.Add(c);
            y += 28;
        }

        private TextBox AddBox(string label, string text, ref int y)
        {
            TextBox t = new TextBox();
            t.Text = text ?? "";
            AddRow(label, t, ref y);
            return t;
        }

        private void ShowFieldsOfSource()
        {
            bool ipt = Source == eConnectionSource.IPT;
            textBoxGate.Enabled = textBoxGatePassword.Enabled = textBoxCallId.Enabled = ipt;
            textBoxAddress.Enabled = textBoxPort.Enabled = Source != eConnectionSource.OFFLINE;
            checkBoxSSL.Enabled = Source == eConnectionSource.LAN;
        }

        public eConnectionSource Source
        {
            get { return Sources[Math.Max(0, comboBoxType.SelectedIndex)]; }
        }

        /// <summary>
        /// The main window the connection works for; the window hides instead of closing.
        /// </summary>
        public void Init(FormMSCfg form)
        {
            mainForm = form;
            Owner = form;
            FormClosing += delegate (object s, FormClosingEventArgs e)
            {
                if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); }
            };
        }

        public void SwitchToConnectionSource(eConnectionSource source)
        {
            int i = Array.IndexOf(Sources, source);
            if (i >= 0) comboBoxType.SelectedIndex = i;
            // The remote controller (ARC) connects through this window with the values of its job
            // (CtrlStateSetConnectPars puts them in CommonResources).
            if (CommonResources.ISCurrentlyARC_Scripting && source == eConnectionSource.LAN)
            {
                textBoxAddress.Text = CommonResources.tcpServerIP;
                textBoxPort.Text = CommonResources.tcpServerPort.ToString();
                checkBoxSSL.Checked = false;
                textBoxServerId.Text = CommonResources.tcpServerId;
                textBoxUser.Text = CommonResources.tcpUser_Name;
                textBoxPassword.Text = CommonResources.tcpUser_Password;
            }
            else if (CommonResources.ISCurrentlyARC_Scripting && source == eConnectionSource.IPT)
            {
                textBoxAddress.Text = CommonResources.iptMaster_IP;
                textBoxPort.Text = CommonResources.iptMaster_Port.ToString();
                textBoxGate.Text = CommonResources.iptMaster_Gatename;
                textBoxGatePassword.Text = CommonResources.iptMaster_Password;
                textBoxCallId.Text = CommonResources.iptClient_CallId;
                textBoxServerId.Text = CommonResources.iptServerId;
                textBoxUser.Text = CommonResources.iptUser_Name;
                textBoxPassword.Text = CommonResources.iptUser_Password;
            }
        }

        public void ClearInfoTextBox()
        {
            textBoxInfo.Text = "";
        }

        private void AddInfo(string de, string en)
        {
            textBoxInfo.AppendText((Languages.CurrentLanguageID == "EN" ? en : de) + Environment.NewLine);
        }

        /// <summary>
        /// Starts the connect of the chosen kind with the values entered; an empty address or a port
        /// that is no number above 0 is refused (the main window would send nothing for it).
        /// </summary>
        public void DoConnect()
        {
            if (mainForm == null) return;
            RegisterNode();
            eConnectionSource source = Source;
            string address = textBoxAddress.Text.Trim();
            int port;
            if (source != eConnectionSource.OFFLINE)
            {
                if (address.Length == 0)
                {
                    AddInfo(Languages.noticeInputInvalidIPAdress(), Languages.noticeInputInvalidIPAdress());
                    return;
                }
                if (!int.TryParse(textBoxPort.Text.Trim(), out port) || port <= 0 || port > 65535)
                {
                    AddInfo(Languages.noticeInputInvalidPortNumber(), Languages.noticeInputInvalidPortNumber());
                    return;
                }
            }
            else
                port = 0;

            ConnectionParameters param = new ConnectionParameters();
            param.TCP_Address = address;
            param.TCP_Port = port;
            param.TCP_SSL = checkBoxSSL.Checked;
            param.IPT_CallingID = textBoxCallId.Text.Trim();
            mainForm.SetMUC_Properties(textBoxServerId.Text.Trim(), textBoxUser.Text, textBoxPassword.Text);
            mainForm.SetConnectionProperties(param);

            switch (source)
            {
                case eConnectionSource.LAN:
                    CommonResources.LastConnectionVariant = "LAN";
                    CommonResources.tcpServerIP = address;
                    CommonResources.tcpServerPort = port;
                    AddInfo("Verbinde mit " + address + ":" + port + " ...", "Connecting to " + address + ":" + port + " ...");
                    mainForm.ConnectToLAN();
                    break;
                case eConnectionSource.IPT:
                    CommonResources.LastConnectionVariant = "IPT";
                    CommonResources.iptMaster_Gatename = textBoxGate.Text.Trim();
                    AddInfo(Languages.noticeIPTMasterConnect(address), Languages.noticeIPTMasterConnect(address));
                    mainForm.ConnectToIPT(address, port, CommonResources.iptMaster_Gatename, textBoxGatePassword.Text);
                    break;
                case eConnectionSource.OFFLINE:
                    CommonResources.LastConnectionVariant = "Offline";
                    mainForm.ConnectToOffline();
                    break;
            }
        }

        /// <summary>
        /// The main window reached the device and set up its tree.
        /// </summary>
        public void OnDevConnnected(MUC_Device muc)
        {
            AddInfo("MUC " + muc.ServerID + " erreicht (Firmware " + muc.CurrentFirmware + ")",
                    "MUC " + muc.ServerID + " reached (firmware " + muc.CurrentFirmware + ")");
            Hide();
        }

        private void RegisterNode()
        {
            if (node != null || mainForm.MsgCtrl == null) return;
            node = new ConnectNode(this);
            mainForm.MsgCtrl.RegisterMsgNode(node);
            node.Start();
        }

        /// <summary>
        /// A message the main window passed on to "GUI_CONNECT" (on the UI thread).
        /// </summary>
        private void OnConnectMsg(Msg msg)
        {
            switch (msg.CommandID)
            {
                case eCommandID.Rsp_ConnectToLan:
                case eCommandID.Rsp_ConnectToIPTClient:
                    if (msg.bData)
                        AddInfo("Verbunden, MUC wird identifiziert ...", "Connected, identifying the MUC ...");
                    else
                        AddInfo("Verbindung fehlgeschlagen", "Connection failed");
                    break;
                case eCommandID.Rsp_ConnectToIPTMaster:
                    AddInfo(Languages.noticeIPTMasterConnected(msg.bData), Languages.noticeIPTMasterConnected(msg.bData));
                    if (msg.bData)
                        mainForm.IPTClientCall(CommonResources.iptMaster_Gatename, textBoxServerId.Text.Trim(), textBoxCallId.Text.Trim());
                    break;
                case eCommandID.CONNECTION_LOST:
                case eCommandID.Cmd_Device_Disconnected:
                    AddInfo("Verbindung beendet", "Connection terminated");
                    break;
            }
        }

        private class ConnectNode : MsgNode
        {
            private readonly Connection form;

            public ConnectNode(Connection form) : base(NodeAddress)
            {
                this.form = form;
            }

            public override void OnRecvMsg(Msg msg)
            {
                try
                {
                    if (form.IsHandleCreated)
                        form.BeginInvoke(new Action<Msg>(form.OnConnectMsg), msg);
                }
                catch { }
            }
        }
    }
}
