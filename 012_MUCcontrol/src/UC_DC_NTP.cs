/*
 * NTP parameter page. The constructor binds each device value to its control, and the page calls
 * the overrides to build read and write requests from the device's server ID and credentials. The
 * four server addresses stay out of the plain value list. After a read, ShowLists fills them from
 * the children of NTP_ServerIP_root, and on write GetWriteList sends them as one list node. UTC
 * time and operating seconds are added with false and are read-only in the designer.
 */
using System.Windows.Forms;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// NTP settings: on/off, up to four servers and their port, and the device's time offset, with
    /// its UTC time and operating seconds, which are shown only.
    /// </summary>
    public partial class UC_DC_NTP : UC_ParamPage
    {
        /// <summary>
        /// The server boxes in list order: index i maps to child OBIS PathList.OBIS_NTP_Server_Head
        /// plus i+1 as two hex digits, so index 0 gives ...01 and index 3 gives ...04.
        /// </summary>
        private TextBox[] servers;

        public UC_DC_NTP(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            servers = new TextBox[] { tb_NTP_Server1, tb_NTP_Server2, tb_NTP_Server3, tb_NTP_Server4 };
            AddField("NTP_Enable", lb_NTP_Enable, cb_NTP_Enable, true, "NTP ein");
            // InValueList = false keeps the servers out of the value list; GetWriteList sends them
            // instead.
            AddField("NTP_Server1", lb_NTP_Server1, tb_NTP_Server1, true, "Server 1").InValueList = false;
            AddField("NTP_Server2", lb_NTP_Server2, tb_NTP_Server2, true, "Server 2").InValueList = false;
            AddField("NTP_Server3", lb_NTP_Server3, tb_NTP_Server3, true, "Server 3").InValueList = false;
            AddField("NTP_Server4", lb_NTP_Server4, tb_NTP_Server4, true, "Server 4").InValueList = false;
            AddNumber("NTP_ServerPort", lb_NTP_ServerPort, tb_NTP_ServerPort, 0, 65535, "Port (0..65535)");
            AddNumber("MUC_Time_Offset", lb_MUC_Time_Offset, tb_MUC_Time_Offset, -1440, 1440, "Zeitversatz (-1440..1440 min)");
            AddField("MUC_UTC_Time", lb_MUC_UTC_Time, tb_MUC_UTC_Time, false, "Gerätezeit (UTC)").Format = "TIME";
            AddField("MUC_Betriebssekundenzaehler", lb_MUC_Betriebssekundenzaehler, tb_MUC_Betriebssekundenzaehler, false, "Betriebssekunden");
            InitPage(label1, "NTP", button1, tableLayoutPanel1, "NTP");
        }

        public void NTP_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_ReadNTP_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_NTPWrite_Request(values, list, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override void ShowLists()
        {
            ObisObj root = ParserObj.result.TryGetObisObj("NTP_ServerIP_root");
            // A missing or invalid root leaves the server boxes unchanged.
            if (root == null || !root.ValueIsValid) return;
            for (int i = 0; i < servers.Length; i++)
            {
                servers[i].Text = NodeText(ListChild(root, PathList.OBIS_NTP_Server_Head + (i + 1).ToString("X2")));
            }
        }

        /// <summary>
        /// When a server changed, all four are written, so the device holds the list shown.
        /// </summary>
        protected override ObisObj GetWriteList()
        {
            bool changed = false;
            // Every box is checked; one changed box is enough to send all four.
            foreach (TextBox tb in servers) changed |= IsChanged(tb);
            // With no server changed, no list node is built.
            if (!changed) return null;
            ObisList list = new ObisList();
            for (int i = 0; i < servers.Length; i++)
            {
                string obis = PathList.OBIS_NTP_Server_Head + (i + 1).ToString("X2");
                // Trimmed text is written, so a box holding only spaces is sent as an empty value.
                list.ElementList.Add(obis, NewNode(obis, new SearchPath(obis), servers[i].Text.Trim()));
            }
            return NewNode("NTP_ServerIP_root", RootPath("NTP_ServerIP_root", PathList.OBIS_NTP_Server_Root), list);
        }
    }
}
