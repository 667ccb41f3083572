/*
 * Sets up a parameter page that ties each LAN/DSL setting key to its label, its input control and
 * a display name, then lets the base page's read and write go through RequestGenerator. The
 * constructor registers every field and then calls InitPage. The two overrides build the request
 * document from the device's server ID and the login held in MUC_ref, and return the TID list
 * through the out parameter.
 */
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// LAN/DSL settings: host name, addresses (fixed or by DHCP), ping answer and PPPoE login,
    /// with the addresses the device uses now. Firmware from 1.301 on keeps the PPPoE password
    /// under a new OBIS number (Build_DslRead_Request).
    /// </summary>
    public partial class UC_DSL : UC_ParamPage
    {
        public UC_DSL(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            // The password field key is chosen once, at construction, from CurrentFirmware. A
            // CompareVersion result below zero takes the _old key, and zero or above takes the
            // _new key, so a firmware change needs the page to be built again.
            string pppoePassword = CommonResources.CompareVersion(MUC_ref.CurrentFirmware, "1.301") < 0 ? "LAN_DSL_PPPoE_Passwort_old" : "LAN_DSL_PPPoE_Passwort_new";
            AddField("LAN_DSL_RechnerName", lb_LAN_DSL_RechnerName, tb_LAN_DSL_RechnerName, true, "Rechnername");
            AddField("LAN_DSL_DHCP_Enabled", lb_LAN_DSL_DHCP_Enabled, cb_LAN_DSL_DHCP_Enabled, true, "DHCP");
            // The own IP address and the subnet mask are registered through AddRequired, unlike
            // the gateway and DNS fields.
            AddRequired("LAN_DSL_OwnIP", lb_LAN_DSL_OwnIP, tb_LAN_DSL_OwnIP, "IP-Adresse");
            AddRequired("LAN_DSL_SubMask", lb_LAN_DSL_SubMask, tb_LAN_DSL_SubMask, "Subnetzmaske");
            AddField("LAN_DSL_GatewayIP", lb_LAN_DSL_GatewayIP, tb_LAN_DSL_GatewayIP, true, "Gateway");
            AddField("LAN_DSL_DNS1", lb_LAN_DSL_DNS1, tb_LAN_DSL_DNS1, true, "DNS 1");
            AddField("LAN_DSL_DNS2", lb_LAN_DSL_DNS2, tb_LAN_DSL_DNS2, true, "DNS 2");
            AddField("LAN_DSL_DNS3", lb_LAN_DSL_DNS3, tb_LAN_DSL_DNS3, true, "DNS 3");
            AddField("LAN_DSL_ICMP_Response", lb_LAN_DSL_ICMP_Response, cb_LAN_DSL_ICMP_Response, true, "Ping beantworten (ICMP)");
            AddField("LAN_DSL_PPPoE_Enabled", lb_LAN_DSL_PPPoE_Enabled, cb_LAN_DSL_PPPoE_Enabled, true, "PPPoE");
            // The PPPoE mode is the page's one numeric field, bounded through AddNumber to 0..255
            // as its label says.
            AddNumber("LAN_DSL_PPPoE_Modus", lb_LAN_DSL_PPPoE_Modus, tb_LAN_DSL_PPPoE_Modus, 0, 255, "PPPoE-Modus (0..255)");
            AddField("LAN_DSL_PPPoE_Username", lb_LAN_DSL_PPPoE_Username, tb_LAN_DSL_PPPoE_Username, true, "PPPoE-Benutzer");
            AddField(pppoePassword, lb_LAN_DSL_PPPoE_Passwort, tb_LAN_DSL_PPPoE_Passwort, true, "PPPoE-Passwort");
            // The Dyn_ fields pass false where the setting fields pass true; they show the
            // addresses the device uses now.
            AddField("LAN_DSL_Dyn_OwnIP", lb_LAN_DSL_Dyn_OwnIP, tb_LAN_DSL_Dyn_OwnIP, false, "Aktuelle IP-Adresse");
            AddField("LAN_DSL_Dyn_SubMask", lb_LAN_DSL_Dyn_SubMask, tb_LAN_DSL_Dyn_SubMask, false, "Aktuelle Subnetzmaske");
            AddField("LAN_DSL_Dyn_GatewayIP", lb_LAN_DSL_Dyn_GatewayIP, tb_LAN_DSL_Dyn_GatewayIP, false, "Aktuelles Gateway");
            AddField("LAN_DSL_Dyn_DNS1", lb_LAN_DSL_Dyn_DNS1, tb_LAN_DSL_Dyn_DNS1, false, "Aktueller DNS 1");
            AddField("LAN_DSL_Dyn_DNS2", lb_LAN_DSL_Dyn_DNS2, tb_LAN_DSL_Dyn_DNS2, false, "Aktueller DNS 2");
            AddField("LAN_DSL_Dyn_DNS3", lb_LAN_DSL_Dyn_DNS3, tb_LAN_DSL_Dyn_DNS3, false, "Aktueller DNS 3");
            // InitPage is called after every field has been added, and it hands over the title
            // label, the apply button and the table layout.
            InitPage(label1, "DSL", button1, tableLayoutPanel1, "DSL");
        }

        /// <summary>
        /// Public entry point that reads the page's values from the device itself
        /// (eReadSource.MUC).
        /// </summary>
        public void USER_IF_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            // CurrentFirmware goes to the read request as well, the same value the constructor
            // used to pick the password key.
            return rg.Build_DslRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, MUC_ref.CurrentFirmware, out tids);
        }

        /// <summary>
        /// RequestGenerator has no DSL writer of its own; the user interface's writer sends each
        /// value at its PathList path, which is what this page needs.
        /// </summary>
        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            // The generator fills tids for the request it builds.
            return rg.Build_UserIfWrite_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }
    }
}
