/*
 * Sets up the parameter page of the 1107 meter interface. The constructor binds each device
 * parameter name to its label and control, with a German caption and, for numbers, a range;
 * InitPage then gets the title, apply button and layout panel. Read and write requests carry the
 * device's server ID and credentials. ShowLists fills the read-only meter box by walking the
 * parsed result tree.
 */
using System.Collections.Generic;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The IEC 62056-21 (1107) meter interface: on/off, protocol mode, RS485 and its timeouts, with
    /// the meters it reads, which are shown only.
    /// </summary>
    public partial class UC_1107 : UC_ParamPage
    {
        public UC_1107(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField("IF_1107_Enabled", lb_IF_1107_Enabled, cb_IF_1107_Enabled, true, "Schnittstelle ein");
            AddNumber("IF_1107_ProtocolMode", lb_IF_1107_ProtocolMode, tb_IF_1107_ProtocolMode, 0, 255, "Protokollmodus (0..255)");
            AddField("IF_1107_RS485", lb_IF_1107_RS485, cb_IF_1107_RS485, true, "RS485");
            AddNumber("IF_1107_LoopTimeout", lb_IF_1107_LoopTimeout, tb_IF_1107_LoopTimeout, 0, 65535, "Loop-Timeout (0..65535)");
            AddNumber("IF_1107_Retries", lb_IF_1107_Retries, tb_IF_1107_Retries, 0, 255, "Wiederholungen (0..255)");
            AddNumber("IF_1107_MinTimeout", lb_IF_1107_MinTimeout, tb_IF_1107_MinTimeout, 0, 65535, "Min. Timeout (0..65535)");
            AddNumber("IF_1107_MaxAnswerTimeout", lb_IF_1107_MaxAnswerTimeout, tb_IF_1107_MaxAnswerTimeout, 0, 65535, "Max. Antwortzeit (0..65535)");
            AddNumber("IF_1107_MaxDatabytes", lb_IF_1107_MaxDatabytes, tb_IF_1107_MaxDatabytes, 0, 65535, "Max. Datenbytes (0..65535)");
            // Flagged with InValueList false, which sets it apart from the single values; its text
            // comes from ShowLists instead.
            AddField("IF_1107_Meter_Root", lb_IF_1107_Meter_Root, tb_IF_1107_Meter_Root, false, "Zähler (ID, Baud, Adresse)").InValueList = false;
            InitPage(label1, "1107", button1, tableLayoutPanel1, "MeterIF");
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_Read1107_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_Write1107_Request(values, list, new List<int>(), MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// One line per meter (a node of the list holding a meter ID, below the list's element
        /// node): ID, baud rate, address.
        /// </summary>
        protected override void ShowLists()
        {
            List<string> lines = new List<string>();
            AddMeters(ParserObj.result.TryGetObisObj("IF_1107_Meter_Root"), lines);
            // The multiline TextBox needs "\r\n" to break lines. With no meters, the box is left
            // empty.
            tb_IF_1107_Meter_Root.Text = string.Join("\r\n", lines.ToArray());
        }

        /// <summary>
        /// Recursive: a list entry that has a meter ID child gives one line, and any other entry is
        /// searched further down. For example, ID "1", baud "9600" and address "5" give "1, 9600,
        /// 5".
        /// </summary>
        static void AddMeters(ObisObj node, List<string> lines)
        {
            foreach (ObisObj child in ListEntries(node))
            {
                if (ListChild(child, PathList.OBIS_IF_1107_MeterId) != null)
                    lines.Add(NodeText(ListChild(child, PathList.OBIS_IF_1107_MeterId)) + ", " + NodeText(ListChild(child, PathList.OBIS_IF_1107_Meter_Baud)) +
                        ", " + NodeText(ListChild(child, PathList.OBIS_IF_1107_Meter_Address)));
                else
                    AddMeters(child, lines);
            }
        }
    }
}
