using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The device the program is connected to (or set up offline): its server ID and login, the
    /// device type and firmware it reported, and the connection parameters it was reached with.
    /// LastDetectedServerID keeps the server ID of the device before the last one set.
    /// </summary>
    public class MUC_Device
    {
        public string ServerID = "";
        public string Username = "";
        public string Password = "";
        public string LastDetectedServerID = "";
        public eDeviceType DeviceType = eDeviceType.UNKNOWN;
        public eDeviceType DeviceType_Previous = eDeviceType.UNKNOWN;
        public string CurrentFirmware = "";
        public ConnectionParameters ConParam = new ConnectionParameters();
    }
}
