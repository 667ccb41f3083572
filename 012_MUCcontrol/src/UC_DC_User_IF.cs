/*
 * Defines a parameter page for the user interface: the constructor binds each device parameter ID
 * to its designer-created label and control through the UC_ParamPage base, then hands the page
 * layout to InitPage. The two overrides supply the XML request for reading and writing these
 * parameters, both built from the device's server ID and credentials held in MUC_ref.
 */
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The customer (user) interface: its IP addresses and the DHCP server it can run.
    /// </summary>
    public partial class UC_DC_User_IF : UC_ParamPage
    {
        public UC_DC_User_IF(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            // Must run before the registrations below, because they pass the designer's controls,
            // which are null until this call creates them.
            InitializeComponent();
            AddField("I3_IF_ownIP", lb_I3_IF_ownIP, tb_I3_IF_ownIP, false, "Aktuelle IP-Adresse");
            // The only field registered as a number, with bounds 0 and 255 matching its label
            // text.
            AddNumber("User_IF_IPsource", lb_User_IF_IPsource, tb_User_IF_IPsource, 0, 255, "Quelle der IP-Adresse (0..255)");
            AddRequired("User_IF_ManualIP", lb_User_IF_ManualIP, tb_User_IF_ManualIP, "IP-Adresse");
            AddRequired("User_IF_NetMask", lb_User_IF_NetMask, tb_User_IF_NetMask, "Subnetzmaske");
            AddField("User_IF_ManualIP_2", lb_User_IF_ManualIP_2, tb_User_IF_ManualIP_2, true, "IP-Adresse 2");
            AddField("User_IF_NetMask_2", lb_User_IF_NetMask_2, tb_User_IF_NetMask_2, true, "Subnetzmaske 2");
            AddField("User_IF_DHCP_Srv_enable", lb_User_IF_DHCP_Srv_enable, cb_User_IF_DHCP_Srv_enable, true, "DHCP-Server");
            AddField("User_IF_DHCP_Srv_NetMask", lb_User_IF_DHCP_Srv_NetMask, tb_User_IF_DHCP_Srv_NetMask, true, "DHCP Subnetzmaske");
            AddField("User_IF_DHCP_Srv_Gateway", lb_User_IF_DHCP_Srv_Gateway, tb_User_IF_DHCP_Srv_Gateway, true, "DHCP Gateway");
            AddField("User_IF_DHCP_Srv_DNSsrv", lb_User_IF_DHCP_Srv_DNSsrv, tb_User_IF_DHCP_Srv_DNSsrv, true, "DHCP DNS-Server");
            AddField("User_IF_DHCP_Srv_IpPoolStart", lb_User_IF_DHCP_Srv_IpPoolStart, tb_User_IF_DHCP_Srv_IpPoolStart, true, "DHCP Adressbereich Anfang");
            AddField("User_IF_DHCP_IpPoolEnd", lb_User_IF_DHCP_IpPoolEnd, tb_User_IF_DHCP_IpPoolEnd, true, "DHCP Adressbereich Ende");
            // Runs after every field is registered, passing the title label, apply button and
            // table panel.
            InitPage(label1, "Schnittstelle", button1, tableLayoutPanel1, "UserIF");
        }

        public void USER_IF_read()
        {
            // Public entry point that reads this page's values from the device.
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            // Fills the transaction ID list through the out parameter.
            return rg.Build_UserIfRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_UserIfWrite_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }
    }
}
