/*
 * Resting state that waits for a start command; constructing it clears the pause flag and the
 * SkipNextReading flags of the rights, mirror and push states. Only TEMPLATE_START changes state;
 * CANCEL is accepted without effect and other commands return false.
 */
using CommonData;
using MUCcontrol.Template;
using System.Windows.Forms;

namespace MUCcontrol
{
    public class CtrlStateIdle : CtrlState
    {

        public CtrlStateIdle(IUserCtrl TW_REF)
            : base(TW_REF)
        {
            CommonTemplateProperties.PAUSE = false;
            CtrlStateRights.SkipNextReading = false;
            CtrlStateMirror.SkipNextReading = false;
            CtrlStatePush.SkipNextReading = false;
        }
        public override bool Process(Msg msg)
        {
            bool result = true;
            Msg retMsg;
            eCommandID cmd = msg.CommandID;

            switch (cmd)
            {
                case eCommandID.CANCEL:
                    break;
                case eCommandID.TEMPLATE_START:
                    // Unlike the base class, this needs a non-null page control.
                    if (TW_REF.GetSourceDirPath() != null && CommonTemplateProperties.AccessFilepath != null)
                    {
                        retMsg = new Msg(eCommandID.TEMPLATE_RUN);
                        // The switch comes first so the TEMPLATE_RUN message is processed by the
                        // new start state at once.
                        context.CurrentState = new CtrlStateStart(TW_REF);
                        context.Process(retMsg);
                    }
                    else
                    { 
                        showCanNotOpenAccessFileMsg();
                    }
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }
    }
}
