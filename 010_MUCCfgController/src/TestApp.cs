/*
 * Console entry point: creates a message controller, a Controller registered as "MUCCtrl", and a
 * separate idle context with no message handler, then waits for a key.
 */
using System;

using CommonData;

namespace MUCCfgController
{
    class TestApp
    {
        static void Main()
        {
            MsgController msgCtrl = new MsgController();
            MUCCfgController.Controller mmCtrl = new MUCCfgController.Controller("MUCCtrl", msgCtrl);

            CtrlStateContext context = new CtrlStateContext(new CtrlStateIdle(), mmCtrl, null);


            Console.ReadKey();
        }
    }
}
