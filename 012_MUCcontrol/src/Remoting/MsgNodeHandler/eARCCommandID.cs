/*
 * Lists command identifiers for job and panel progress, connection state, timers, progress-bar
 * handling and completion, with a separately marked group of outbound connection and wizard
 * commands.
 */
using System.Windows.Forms;

using System.Net.Sockets;
using System.Runtime.Remoting.Channels;    // Fuer die Kanaele
using System.Runtime.Remoting.Channels.Tcp;// TCP-Kanal
using System.Runtime.Remoting;             // Fuer den Client

namespace MUCcontrol.Remoting.MsgNodeHandler
{
    /// <summary>
    /// Members have no explicit values, so each one gets its position in the declaration, starting
    /// at zero. Inserting or reordering a member renumbers every member after it.
    /// </summary>
    public enum eARCCommandID
    {
        Cmd_Ping,
        Cmd_Finished,
        Cmd_FileImported,
        Cmd_Start,
        Cmd_GotNextJob,
        Cmd_NotOkGoToNextJob,
        Cmd_Timeout,
        Cmd_Connected,
        Cmd_Disconnect,
        Cmd_NotConnected,
        Cmd_SettingsOK,
        Cmd_ProcessNextJobs,
        Cmd_GotNextPannelJob,
        Cmd_PanelJobDone,
        Cmd_PanelPrepared,
        //extern OUTBOUND
        OWCmd_ConnectToLAN,
        OWCmd_ConnectToIPT,
        OWCmd_ConnectToMODEM,
        OWCmd_UndisplayConnectionWindow,
        OWCmd_Connected,
        OWCmd_NotConnected,
        OWCmd_Disconnect,
        OWCmd_ShowWizard,
        OWRsp_ShowWizard,
        Cmd_StatusChanged,
        Cmd_NextJobStartTimer, 
        Cmd_ResetProgressBarTimeout,
        Cmd_DisableProgressBarTimeout,
        Cmd_AllDone
    }
}
