/*
 * Connection window for the main form. The constructor lays out every row once, with the modem
 * rows overlaid on the LAN and IPT rows. ShowFieldsOfSource shows or hides rows for the chosen
 * kind, and Refresh fills them from CommonResources. Init must run before Connect or Stop do
 * anything. DoConnect validates the input, copies the entered values back into CommonResources and
 * calls the main window. On the first connect it also registers a ConnectNode, which moves each
 * incoming message onto the window's thread before OnConnectMsg writes it to the info box.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The connection window of the main window ("Verbindung"): the user picks how the MUC is
    /// reached (LAN, IPT through an IPT master, serial modem, offline), its address and port (the
    /// modem: number, COM port and line settings) and the login; Connect hands them to the main
    /// window (SetMUC_Properties, SetConnectionProperties, ConnectToLAN / ConnectToIPT /
    /// ConnectToMODEM / ConnectToOffline), Stop ends the attempt (StopAttemptConnectTo...). The
    /// window takes the main window's connection messages at the node "GUI_CONNECT" and shows them
    /// in its info text.
    /// </summary>
    public class Connection : Form
    {
        /// <summary>
        /// ConnectNode hands this address to the MsgNode base constructor, so only messages sent to
        /// it reach OnConnectMsg.
        /// </summary>
        public const string NodeAddress = "GUI_CONNECT";

        /// <summary>
        /// Stays null until Init; DoConnect and DoStop return at once while it is null.
        /// </summary>
        private FormMSCfg mainForm;
        /// <summary>
        /// Created on the first successful RegisterNode and kept afterwards, so the window
        /// registers with the message control only once.
        /// </summary>
        private ConnectNode node;

        public ComboBox comboBoxType;
        public TextBox textBoxAddress, textBoxPort, textBoxUser, textBoxPassword, textBoxServerId;
        public TextBox textBoxGate, textBoxGatePassword, textBoxCallId;
        public TextBox textBoxDialNumber, textBoxComPort;
        public ComboBox comboBoxBaudrate, comboBoxDatabits, comboBoxParity, comboBoxStopbits, comboBoxFlowcontrol;
        public TextBox textBoxInfo;
        public CheckBox checkBoxSSL;
        public Button buttonConnect, buttonStop, buttonClose;

        /// <summary>
        /// Index-aligned with the four items of comboBoxType: Source reads SelectedIndex through
        /// this array, and SwitchToConnectionSource maps back with IndexOf, so both lists must keep
        /// the same order.
        /// </summary>
        private static readonly eConnectionSource[] Sources = { eConnectionSource.LAN, eConnectionSource.IPT, eConnectionSource.MODEM, eConnectionSource.OFFLINE };

        // The modem's line settings as the remote control's jobs give them (CommonResources.modem...).
        private static readonly string[] StopbitNames = { "1", "1.5", "2" };
        /// <summary>
        /// Parallel to StopbitNames: DoConnect indexes this array with the stop-bit list's
        /// SelectedIndex, so choosing "1.5" (index 1) yields StopBits.OnePointFive.
        /// </summary>
        private static readonly StopBits[] StopbitValues = { StopBits.One, StopBits.OnePointFive, StopBits.Two };
        private static readonly string[] FlowcontrolNames = { "None", "Hardware", "Xon/Xoff" };
        /// <summary>
        /// Parallel to FlowcontrolNames in the same way: "Hardware" (index 1) yields
        /// Handshake.RequestToSend.
        /// </summary>
        private static readonly Handshake[] FlowcontrolValues = { Handshake.None, Handshake.RequestToSend, Handshake.XOnXOff };

        public Connection()
        {
            Text = "Verbindung / Connection";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 428);

            comboBoxType = new ComboBox();
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.Items.AddRange(new object[] { "LAN (TCP/IP)", "IPT", "Modem", "Offline" });
            // The index is set before the handler is attached, so ShowFieldsOfSource does not run
            // before the text boxes it touches exist.
            comboBoxType.SelectedIndex = 0;
            comboBoxType.SelectedIndexChanged += delegate { ShowFieldsOfSource(); };

            // Running top of the next row; each AddRow advances it by 28, so the type row sits at
            // 10 and the first field row at 38.
            int y = 10;
            AddRow("Verbindung / Type", comboBoxType, ref y);
            // Marks the address row (y 38), where the modem's dial number, COM port and baud rate
            // rows start.
            int yLan = y;
            textBoxAddress = AddBox("Adresse / Address", "", ref y);
            textBoxPort = AddBox("Port", "", ref y);
            checkBoxSSL = new CheckBox();
            AddRow("SSL (LAN)", checkBoxSSL, ref y);
            textBoxServerId = AddBox("Server ID", "", ref y);
            textBoxUser = AddBox("Benutzer / User", "", ref y);
            textBoxPassword = AddBox("Passwort / Password", "", ref y);
            textBoxPassword.UseSystemPasswordChar = true;
            // Marks the IPT gate row (y 206, after six rows of 28 from 38), where the modem's
            // remaining line settings start.
            int yIpt = y;
            textBoxGate = AddBox("IPT Gate", "", ref y);
            textBoxGatePassword = AddBox("IPT Gate-Passwort", "", ref y);
            textBoxGatePassword.UseSystemPasswordChar = true;
            textBoxCallId = AddBox("IPT Rufnummer / Number", "", ref y);
            // The modem's rows lie on those of the LAN and IPT fields it has no use for, and one more.
            y = yLan;
            textBoxDialNumber = AddBox("Rufnummer / Number", "", ref y);
            textBoxComPort = AddBox("COM-Port", "", ref y);
            comboBoxBaudrate = AddList("Baudrate", new string[] { "1200", "2400", "3600", "4800", "9600", "19200", "38400", "57600", "115200" }, ref y);
            // The data bits, parity and stop bits rows cover the gate, gate password and call ID
            // rows at 206, 234 and 262. Flow control adds the extra row at 290, so y ends at 318
            // for the buttons. Server ID, user and password keep their rows for the modem.
            y = yIpt;
            comboBoxDatabits = AddList("Datenbits / Data bits", new string[] { "5", "6", "7", "8" }, ref y);
            // The list holds the Parity enum names, so DoConnect can turn the chosen text back
            // into the enum with Enum.Parse.
            comboBoxParity = AddList("Parität / Parity", Enum.GetNames(typeof(Parity)), ref y);
            comboBoxStopbits = AddList("Stoppbits / Stop bits", StopbitNames, ref y);
            comboBoxFlowcontrol = AddList("Flusskontrolle / Flow", FlowcontrolNames, ref y);

            buttonConnect = new Button();
            buttonConnect.Text = "Verbinden / Connect";
            buttonConnect.SetBounds(10, y, 136, 26);
            // The info box is cleared first, so it shows only this attempt's messages.
            buttonConnect.Click += delegate { ClearInfoTextBox(); DoConnect(); };
            buttonStop = new Button();
            buttonStop.Text = "Stopp / Stop";
            buttonStop.SetBounds(152, y, 90, 26);
            buttonStop.Click += delegate { DoStop(); };
            buttonClose = new Button();
            buttonClose.Text = "Schließen / Close";
            buttonClose.SetBounds(248, y, 122, 26);
            // Close only hides the window, so the same instance and its field contents are reused
            // the next time it is shown.
            buttonClose.Click += delegate { Hide(); };
            Controls.Add(buttonConnect);
            Controls.Add(buttonStop);
            Controls.Add(buttonClose);
            y += 34;

            textBoxInfo = new TextBox();
            textBoxInfo.Multiline = true;
            textBoxInfo.ReadOnly = true;
            textBoxInfo.ScrollBars = ScrollBars.Vertical;
            // The info box fills the rest of the client area: with buttons at 318 it starts at 352
            // and is 428 − 352 − 10 = 66 pixels high.
            textBoxInfo.SetBounds(10, y, 360, ClientSize.Height - y - 10);
            Controls.Add(textBoxInfo);

            // Pressing Enter in any field starts a connect.
            AcceptButton = buttonConnect;
            // First the rows for the default LAN choice are shown, then they are filled from
            // CommonResources.
            ShowFieldsOfSource();
            Refresh();
        }

        private void AddRow(string label, Control c, ref int y)
        {
            Label l = new Label();
            l.Text = label;
            l.SetBounds(10, y + 3, 150, 20);
            c.SetBounds(170, y, 200, 22);
            // The label is kept in the field's Tag so ShowRow can hide the field and its label
            // together.
            c.Tag = l;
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

        private ComboBox AddList(string label, string[] items, ref int y)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            AddRow(label, c, ref y);
            return c;
        }

        /// <summary>
        /// Shows or hides a row: the field and its label (AddRow keeps the label in the field's Tag).
        /// </summary>
        private static void ShowRow(bool show, params Control[] fields)
        {
            // Every control passed here must have been added through AddRow; otherwise its Tag
            // holds no label and the cast fails.
            foreach (Control c in fields)
                c.Visible = ((Control)c.Tag).Visible = show;
        }

        private void ShowFieldsOfSource()
        {
            // Rows that stay visible for a kind that doesn't use them are disabled rather than
            // hidden. For example, the gate fields stay visible but greyed for LAN, and address
            // and port stay visible but greyed for Offline.
            bool ipt = Source == eConnectionSource.IPT;
            textBoxGate.Enabled = textBoxGatePassword.Enabled = textBoxCallId.Enabled = ipt;
            textBoxAddress.Enabled = textBoxPort.Enabled = Source != eConnectionSource.OFFLINE;
            checkBoxSSL.Enabled = Source == eConnectionSource.LAN;
            bool modem = Source == eConnectionSource.MODEM;
            // The modem's rows lie on the same positions as the LAN and IPT rows, so one set is
            // hidden whenever the other is shown.
            ShowRow(!modem, textBoxAddress, textBoxPort, checkBoxSSL, textBoxGate, textBoxGatePassword, textBoxCallId);
            ShowRow(modem, textBoxDialNumber, textBoxComPort, comboBoxBaudrate, comboBoxDatabits, comboBoxParity, comboBoxStopbits, comboBoxFlowcontrol);
        }

        /// <summary>
        /// Takes the addresses and ports (LAN, or the IPT master's while IPT is chosen), the IPT gate
        /// and the modem's settings from the settings again, as after Datei > Einstellungen...
        /// </summary>
        public new void Refresh()
        {
            // Only IPT shows the IPT master's address and port; LAN, modem and offline all show
            // the TCP server's.
            bool ipt = Source == eConnectionSource.IPT;
            int port = ipt ? CommonResources.iptMaster_Port : CommonResources.tcpServerPort;
            textBoxAddress.Text = ipt ? CommonResources.iptMaster_IP : CommonResources.tcpServerIP;
            // A port of 0 or less leaves the field empty instead of showing "0".
            textBoxPort.Text = port > 0 ? port.ToString() : "";
            textBoxGate.Text = CommonResources.iptMaster_Gatename;
            textBoxDialNumber.Text = CommonResources.modemDialingnumber;
            textBoxComPort.Text = CommonResources.modemComPort;
            // The lists are selected by item text, so a modemBaudrate of 9600 selects the item
            // "9600".
            comboBoxBaudrate.SelectedItem = CommonResources.modemBaudrate.ToString();
            comboBoxDatabits.SelectedItem = CommonResources.modemDatabits.ToString();
            comboBoxParity.SelectedItem = CommonResources.modemParity;
            // The stored stop-bit and flow-control strings must match the texts in StopbitNames
            // and FlowcontrolNames to be selected.
            comboBoxStopbits.SelectedItem = CommonResources.modemStopbits;
            comboBoxFlowcontrol.SelectedItem = CommonResources.modemFlowcontrol;
            // Because Refresh is declared with new, a call through a Control or Form reference
            // reaches only this repaint, not the reload above.
            base.Refresh();
        }

        public eConnectionSource Source
        {
            // A SelectedIndex of −1 (nothing chosen) is read as index 0, LAN.
            get { return Sources[Math.Max(0, comboBoxType.SelectedIndex)]; }
        }

        /// <summary>
        /// The main window the connection works for; the window hides instead of closing.
        /// </summary>
        public void Init(FormMSCfg form)
        {
            mainForm = form;
            // As an owned window, it stays in front of the main window and is minimised with it.
            Owner = form;
            FormClosing += delegate (object s, FormClosingEventArgs e)
            {
                // Only a close by the user is turned into Hide; other close reasons, such as the
                // application exiting, close the window for real.
                if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); }
            };
        }

        public void SwitchToConnectionSource(eConnectionSource source)
        {
            // A source not in Sources leaves the choice unchanged. A changed index runs
            // ShowFieldsOfSource through the SelectedIndexChanged handler.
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
            else if (CommonResources.ISCurrentlyARC_Scripting && source == eConnectionSource.MODEM)
            {
                // For the modem, Refresh loads the dial number, COM port and line settings from
                // CommonResources. Only the login fields are then set here.
                Refresh();
                textBoxServerId.Text = CommonResources.modemServerId;
                textBoxUser.Text = CommonResources.modemUser_Name;
                textBoxPassword.Text = CommonResources.modemUser_Password;
            }
        }

        public void ClearInfoTextBox()
        {
            textBoxInfo.Text = "";
        }

        private void AddInfo(string de, string en)
        {
            // The English text is used only when the language ID is exactly "EN"; any other
            // language gets the German text.
            textBoxInfo.AppendText((Languages.CurrentLanguageID == "EN" ? en : de) + Environment.NewLine);
        }

        /// <summary>
        /// Starts the connect of the chosen kind with the values entered; an empty address or a port
        /// that is no number above 0 is refused (the main window would send nothing for it).
        /// </summary>
        public void DoConnect()
        {
            if (mainForm == null) return;
            // The node is registered before any connect call, so the responses to this attempt can
            // already reach the window.
            RegisterNode();
            eConnectionSource source = Source;
            string address = textBoxAddress.Text.Trim();
            int port;
            // Address and port are checked only for LAN and IPT. The port must be a whole number
            // from 1 to 65535: " 8080 " passes after Trim, while "0" and "70000" are refused.
            if (source != eConnectionSource.OFFLINE && source != eConnectionSource.MODEM)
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

            // Carries only the LAN and IPT values. The modem's line settings go to ConnectToMODEM
            // as arguments, and the SSL box's state is passed even when it is disabled.
            ConnectionParameters param = new ConnectionParameters();
            param.TCP_Address = address;
            param.TCP_Port = port;
            param.TCP_SSL = checkBoxSSL.Checked;
            param.IPT_CallingID = textBoxCallId.Text.Trim();
            // The login is given to the main window before the connection properties and before
            // any connect call. The server ID is trimmed; user and password are passed as typed.
            mainForm.SetMUC_Properties(textBoxServerId.Text.Trim(), textBoxUser.Text, textBoxPassword.Text);
            mainForm.SetConnectionProperties(param);

            switch (source)
            {
                case eConnectionSource.LAN:
                    CommonResources.LastConnectionVariant = "LAN";
                    // The entered values are written back to CommonResources, where Refresh and
                    // Configuration.saveConfig read them.
                    CommonResources.tcpServerIP = address;
                    CommonResources.tcpServerPort = port;
                    AddInfo("Verbinde mit " + address + ":" + port + " ...", "Connecting to " + address + ":" + port + " ...");
                    mainForm.ConnectToLAN();
                    break;
                case eConnectionSource.IPT:
                    CommonResources.LastConnectionVariant = "IPT";
                    CommonResources.iptMaster_IP = address;
                    CommonResources.iptMaster_Port = port;
                    CommonResources.iptMaster_Gatename = textBoxGate.Text.Trim();
                    AddInfo(Languages.noticeIPTMasterConnect(address), Languages.noticeIPTMasterConnect(address));
                    // The gate password goes straight to the main window and is not kept in
                    // CommonResources.
                    mainForm.ConnectToIPT(address, port, CommonResources.iptMaster_Gatename, textBoxGatePassword.Text);
                    break;
                case eConnectionSource.MODEM:
                    // The program sends to and closes the port in CommonResources.modemComPort.
                    CommonResources.LastConnectionVariant = "MODEM";
                    CommonResources.modemDialingnumber = textBoxDialNumber.Text.Trim();
                    CommonResources.modemComPort = textBoxComPort.Text.Trim();
                    // Each list needs an item chosen: with none, the list's Text is empty and
                    // int.Parse throws, and SelectedIndex −1 does not index the value arrays
                    // below.
                    CommonResources.modemBaudrate = int.Parse(comboBoxBaudrate.Text);
                    CommonResources.modemDatabits = int.Parse(comboBoxDatabits.Text);
                    CommonResources.modemParity = comboBoxParity.Text;
                    CommonResources.modemStopbits = comboBoxStopbits.Text;
                    CommonResources.modemFlowcontrol = comboBoxFlowcontrol.Text;
                    AddInfo(Languages.noticeCSDConnect(), Languages.noticeCSDConnect());
                    mainForm.ConnectToMODEM(CommonResources.modemComPort, CommonResources.modemBaudrate, CommonResources.modemDatabits,
                        (Parity)Enum.Parse(typeof(Parity), comboBoxParity.Text), StopbitValues[comboBoxStopbits.SelectedIndex],
                        FlowcontrolValues[comboBoxFlowcontrol.SelectedIndex], CommonResources.modemDialingnumber);
                    break;
                case eConnectionSource.OFFLINE:
                    CommonResources.LastConnectionVariant = "Offline";
                    // Offline needs no address and adds no info line.
                    mainForm.ConnectToOffline();
                    break;
            }
        }

        /// <summary>
        /// Ends the attempt to connect of the chosen kind.
        /// </summary>
        private void DoStop()
        {
            if (mainForm == null) return;
            // Offline has no attempt to stop. For the modem, the COM port is taken from the
            // field's current text.
            switch (Source)
            {
                case eConnectionSource.LAN: mainForm.StopAttemptConnectToLAN(); break;
                case eConnectionSource.IPT: mainForm.StopAttemptConnectToIPT(); break;
                case eConnectionSource.MODEM: mainForm.StopAttemptConnectToMODEM(textBoxComPort.Text.Trim()); break;
            }
        }

        /// <summary>
        /// The main window reached the device and set up its tree.
        /// </summary>
        public void OnDevConnnected(MUC_Device muc)
        {
            // The info text stays when the window hides, and it is shown again on the next open
            // until Connect clears it.
            AddInfo("MUC " + muc.ServerID + " erreicht (Firmware " + muc.CurrentFirmware + ")",
                    "MUC " + muc.ServerID + " reached (firmware " + muc.CurrentFirmware + ")");
            Hide();
        }

        private void RegisterNode()
        {
            // If the main window has no message control yet, nothing is registered and the next
            // DoConnect tries again.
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
            // The message command picks the info line; commands not listed here are ignored.
            switch (msg.CommandID)
            {
                case eCommandID.Rsp_ConnectToLan:
                case eCommandID.Rsp_ConnectToSerialModem:
                case eCommandID.Rsp_ConnectToIPTClient:
                    if (msg.bData)
                        AddInfo("Verbunden, MUC wird identifiziert ...", "Connected, identifying the MUC ...");
                    else
                        AddInfo("Verbindung fehlgeschlagen", "Connection failed");
                    break;
                case eCommandID.Rsp_ConnectToIPTMaster:
                    AddInfo(Languages.noticeIPTMasterConnected(msg.bData), Languages.noticeIPTMasterConnected(msg.bData));
                    // IPT connects in two steps. After the master accepts, the client call uses
                    // the gate name DoConnect stored and the server ID and call ID currently in
                    // the fields.
                    if (msg.bData)
                        mainForm.IPTClientCall(CommonResources.iptMaster_Gatename, textBoxServerId.Text.Trim(), textBoxCallId.Text.Trim());
                    break;
                case eCommandID.CONNECTION_LOST:
                case eCommandID.Cmd_Device_Disconnected:
                    AddInfo("Verbindung beendet", "Connection terminated");
                    break;
            }
        }

        /// <summary>
        /// Bridges the message system to the window: it receives messages at NodeAddress and queues
        /// them onto the window's thread.
        /// </summary>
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
                    // Messages arriving before the window's handle exists are dropped. BeginInvoke
                    // returns without waiting for OnConnectMsg, and any exception it raises is
                    // swallowed here.
                    if (form.IsHandleCreated)
                        form.BeginInvoke(new Action<Msg>(form.OnConnectMsg), msg);
                }
                catch { }
            }
        }
    }
}
