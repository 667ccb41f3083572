using TSC3.lib.io;

namespace TSC3.Device
{
    /// <summary>
    /// A job that TscDeviceController keeps in its job directory under JobId and hands the
    /// messages of its device to (Job and DeviceJob implement it).
    /// </summary>
    public interface IDeviceJob
    {
        ulong JobId { get; }

        /// <returns>False, if Job is completed and can be deleted</returns>
        bool ProcessMsg(Msg msg);

        bool Cancel();
    }
}
