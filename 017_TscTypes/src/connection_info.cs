/*
 * Pairs a connection number and status with both ends' device records.
 */
using System;

namespace TscTypes
{
    public class connection_info
    {
        public int status;
        public Int64 conid;
        public DeviceInformation device1;
        public DeviceInformation device2;
    }
}
