/*
 * Declares helper types nested in the partial FormMSCfg form. There is a static instance reference
 * and panel flag, holder classes that bundle arguments into one object, and delegate types that
 * take such an object state. A string-keyed table stores one text and color per GUI object, and an
 * enum gives the panel states. Win32 key-message constants and a POINT struct round it out, and
 * POINT converts implicitly to and from System.Drawing.Point.
 */
using System.Drawing;
using System.Windows.Forms;

using System.Timers;

using System.Runtime.InteropServices;  // for struct POINT

using CommonData;
using MUCcontrol_DeviceHandler;


using MUCcontrol.Remoting;
using System.Collections.Generic;
using MUCcontrol.Remoting.MsgNodeHandler;
using MUCcontrol.Remoting.FileHandler;
using MUCcontrol;


namespace MUCcontrol
{
    /// <summary>
    /// Zusammenfassung für FormMSCfg.
    /// </summary>
    public partial class FormMSCfg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so it is shared by every FormMSCfg; it stays null until something assigns it.
        /// </summary>
        public static FormMSCfg SingleInstanceReference = null;
        public static bool ARCShowConnectPanel = true;
     
        internal class OnARCCtrlToGUI_ResponseObj
        {
            public MUCcontrol.Remoting.ARCCtrlStateContext context;
            public ARCMsg msg;
        }

        internal class MethodeArgumentObj_WizardToGUI
        {
            public CommonData.Msg ucMsg;
        }

        internal class MethodeArgumentObj_CtrlToGUI
        {
            public MUCCfgController.CtrlStateContext context;
            public CommonData.Msg msg;
        }

        internal class MethodeArgumentObj_DataGridView
        {
        }

        private delegate void OnARCCtrlToGUI_InvokeRequired(object state);
        private delegate void InvokerDelegate_DeviceJobToGUI(DeviceJob deviceJob, DeviceJob.eCommandID cmd);
        private delegate void InvokerDelegate_ConnectIconBlinking(object sender, System.Timers.ElapsedEventArgs e);
        private delegate void InvokerDelegate_CtrlToGUI(object state);
        private delegate void InvokerDelegate_DataGridView(object state);
        private delegate void InvokerDelegate_SelectedItemChanged();
        private delegate void InvokerDelegate_WizardToGUI(object state);

        /// <summary>
        /// Keeps one text and one color for each GUI object, looked up by a string id.
        /// </summary>
        private class LanguageCollection
        {
            public LanguageCollection()
            {
                LanguageList = new Dictionary<string, FormMSCfg.LanguageItem>();
            }

            public Dictionary<string, LanguageItem> LanguageList;

            /// <summary>
            /// Removing first makes a second call with the same id replace the entry instead of
            /// throwing ArgumentException from Add. A color passed as anything other than a boxed
            /// System.Drawing.Color is ignored, and the item keeps its default Black.
            /// </summary>
            public void addLanguageItem(string guiObjId, object guiObj, string text, object color)
            {
                LanguageList.Remove(guiObjId);
                LanguageItem item = new LanguageItem();
                item.guiObj = guiObj;
                item.text = text;
                if (color != null && color is System.Drawing.Color)
                {
                    item.color = (System.Drawing.Color)color;
                }
                LanguageList.Add(guiObjId, item);
                return;
            }

            /// <summary>
            /// Returns null for an id that was never added, because TryGetValue leaves the out
            /// value at its default.
            /// </summary>
            public LanguageItem getLanguageItem(string guiObjId)
            {
                LanguageItem returnItem;
                LanguageList.TryGetValue(guiObjId, out returnItem);
                return returnItem;
            }
        }

        private class LanguageItem
        {
            public object guiObj;
            public string text;
            public System.Drawing.Color color = Color.Black;
        }

        private enum eMainPanelState:int
        { 
            unknown,
            expanded,
            collapsed,
            max,
        }

        #region PInvoke
        // window messages of a key press (ProcessCmdKey)
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// Sequential layout of two 32-bit ints matches the Win32 POINT structure, so it can be
        /// passed to native calls. The implicit operators let code use it and System.Drawing.Point
        /// interchangeably.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        { 
            public int X; 
            public int Y; 

            public POINT(int x, int y) 
            { 
                X = x; 
                Y = y; 
            } 

            public static implicit operator Point(POINT p) 
            { 
                return new Point(p.X, p.Y); 
            } 

            public static implicit operator POINT(Point p) 
            { 
                return new POINT(p.X, p.Y); 
            } 
        }
        #endregion
    }
}
