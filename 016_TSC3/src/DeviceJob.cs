using TSC3.Device;
using TSC3.lib.io;

namespace TSC3
{
    /// <summary>
    /// Base class for 'jobs' run on a device
    /// </summary>
    public abstract class DeviceJob : Job, IDeviceJob
    {
        /// <summary>
        /// Exposes the base Job's JobID through the IDeviceJob interface.
        /// </summary>
        public ulong JobId { get { return JobID; } }

        public DeviceJob(ulong id, MsgNode env)
            : base(id, env)
        {

        }

        /// <summary>
        /// Implementation of 'job' based message handler
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="original_msg"></param>
        /// <returns></returns>
        public abstract bool ProcessMsg(TscDeviceMsg msg, object original_msg);
    }
}
