/*
 * A parameter page for the IPT connection, built on UC_ParamPage. The constructor registers each
 * value by friendly name. The two overrides build the device requests, passing only the device's
 * server ID and login. Answered values reach their controls through ShowValues, which matches them
 * by name. Apply writes only the writable fields the user changed, once CheckInput has passed
 * them. Fields must be added after InitializeComponent, because AddField takes the label's
 * designer text as the English text, and before InitPage, which hooks up the apply button and
 * loads the page.
 */
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// IPT settings: the primary and secondary IPT master (address, ports, login) and the TCP
    /// timeout and repeats, with the connection the device has now.
    /// </summary>
    public partial class UC_IPT : UC_ParamPage
    {
        public UC_IPT(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            // The three status fields are not writable, so Apply and CheckInput skip them. They
            // only show what the device reports.
            AddField("IPT_Status_DstIP", lb_IPT_Status_DstIP, tb_IPT_Status_DstIP, false, "Verbunden mit");
            AddField("IPT_Status_DstPort", lb_IPT_Status_DstPort, tb_IPT_Status_DstPort, false, "Verbunden mit Port");
            AddField("IPT_Status_SrcPort", lb_IPT_Status_SrcPort, tb_IPT_Status_SrcPort, false, "Eigener Port");
            // AddNumber makes the field required and range-checked, so "70000" or an empty box
            // refuses the whole write before anything is sent.
            AddNumber("IPT_Param_TCP_Timeout", lb_IPT_Param_TCP_Timeout, tb_IPT_Param_TCP_Timeout, 0, 65535, "TCP-Timeout (0..65535 s)");
            AddNumber("IPT_Param_TCP_RepeatCnt", lb_IPT_Param_TCP_RepeatCnt, tb_IPT_Param_TCP_RepeatCnt, 0, 255, "TCP-Wiederholungen (0..255)");
            // Required only: any non-empty text passes, with no format check.
            AddRequired("IPT_Param_Primary_DstIP", lb_IPT_Param_Primary_DstIP, tb_IPT_Param_Primary_DstIP, "Primärer Master Adresse");
            AddNumber("IPT_Param_Primary_DstPort", lb_IPT_Param_Primary_DstPort, tb_IPT_Param_Primary_DstPort, 0, 65535, "Primärer Master Port (0..65535)");
            AddNumber("IPT_Param_Primary_ScrPort", lb_IPT_Param_Primary_ScrPort, tb_IPT_Param_Primary_ScrPort, 0, 65535, "Primärer eigener Port (0..65535)");
            AddRequired("IPT_Param_Primary_Username", lb_IPT_Param_Primary_Username, tb_IPT_Param_Primary_Username, "Primärer Benutzer");
            // Writable but not required, so an empty password is accepted and written as "".
            AddField("IPT_Param_Primary_Password", lb_IPT_Param_Primary_Password, tb_IPT_Param_Primary_Password, true, "Primäres Passwort");
            // Every secondary value is optional text, apart from the two ports. Those still need a
            // whole number from 0 to 65535 once changed.
            AddField("IPT_Param_Secondary_DstIP", lb_IPT_Param_Secondary_DstIP, tb_IPT_Param_Secondary_DstIP, true, "Sekundärer Master Adresse");
            AddNumber("IPT_Param_Secondary_DstPort", lb_IPT_Param_Secondary_DstPort, tb_IPT_Param_Secondary_DstPort, 0, 65535, "Sekundärer Master Port (0..65535)");
            AddNumber("IPT_Param_Secondary_ScrPort", lb_IPT_Param_Secondary_ScrPort, tb_IPT_Param_Secondary_ScrPort, 0, 65535, "Sekundärer eigener Port (0..65535)");
            AddField("IPT_Param_Secondary_Username", lb_IPT_Param_Secondary_Username, tb_IPT_Param_Secondary_Username, true, "Sekundärer Benutzer");
            AddField("IPT_Param_Secondary_Password", lb_IPT_Param_Secondary_Password, tb_IPT_Param_Secondary_Password, true, "Sekundäres Passwort");
            // Must come last: it reads the title's designer text and registers the apply button
            // after all fields exist.
            InitPage(label1, "IPT", button1, tableLayoutPanel1, "IPT");
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_IPT_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            // The list argument is not passed on, since this page builds none (GetWriteList stays
            // null). Only the changed single values are written.
            return rg.Build_IptWrite_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }
    }
}
