/*
 * Declares the states a device job can be in and the contract every device job offers: status and
 * start-time tracking, a progress value, a collection of message jobs read through separate
 * get-next and reset methods for handled and unhandled jobs, and request and response counts.
 */
namespace CommonData
{
    /// <summary>
    /// Only Idle has an explicit value; the other members count up from it, so inserting a member
    /// shifts the number of every member after it.
    /// </summary>
    public enum DeviceStatusId
    {
        Idle = 0,
        Initialized,
        WaitingForRsp,
        Processing,
        NoConnection,
        ConnectionLost,
        LoginRejected,
        ResponseTimeout,
        Done,
        Abbort,
        Once,
        NoMore,
        // names the program's screens use (012)
        DeviceResponsed,
        // names the main window (FormMSCfg) uses (012)
        Canceled
    }

    public interface IDeviceJob 
    {
        void setStatus(DeviceStatusId next_status);
        int getProgressValue();
        void setStartTime();
        string getStartTime();
        string getStartSince();

        bool addMsgJob(IMsgJob msgJob);

        IMsgJob getNextHandledIMsgJob();
        IMsgJob getNextUnhandledIMsgJob();

        void resetSeeking_NextHandledIMsgJob();
        void resetSeeking_NextUnhandledIMsgJob();

        int getXSMLReqMsgCount();
        int getXSMLRspMsgCount();

        void Clear();

    }
}
