/*
 * Holds one device's identifying strings together with a grid row reference (null until set) and
 * four integer indices that start at -1.
 */
namespace MUCcontrol
{
    public class DeviceInformation
    {
        public System.Windows.Forms.DataGridViewRow RowRef = null;
        public string ServerID = "";
        public string IP = "";
        public string ModemCallNo = "";
        public string IPTCallNo = "";
        public string Manufactor = "";
        public string DeviceClass = "";

        public int Idx_ServerId = -1;
        public int Idx_IP = -1;
        public int Idx_IPT = -1;
        public int Idx_Modem = -1;
    }
}
