/*
 * Parameter page for two numeric EDL interface settings. The constructor registers them with their
 * ranges, and the base class's read and write flow calls the two overrides to build requests with
 * the device's server ID and credentials.
 */
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The EDL meter interface: protocol mode and baud rate.
    /// </summary>
    public partial class UC_EDL_IF : UC_ParamPage
    {
        public UC_EDL_IF(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddNumber("IF_EDL_ProtocolMode", lb_IF_EDL_ProtocolMode, tb_IF_EDL_ProtocolMode, 0, 255, "Protokollmodus (0..255)");
            // The upper bound is the largest 32-bit unsigned value.
            AddNumber("IF_EDL_Baudrate", lb_IF_EDL_Baudrate, tb_IF_EDL_Baudrate, 0, 4294967295, "Baudrate (0..4294967295)");
            InitPage(label1, "EDL", button1, tableLayoutPanel1, "MeterIF");
        }

        /// <summary>
        /// Runs the base read, which uses BuildReadRequest below.
        /// </summary>
        public void EDL_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_ReadEDL_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_WriteEDL_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }
    }
}
