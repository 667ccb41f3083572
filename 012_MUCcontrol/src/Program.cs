using System;
using System.Windows.Forms;

namespace MUCcontrol
{
    static class Program
    {
        /// <summary>
        /// The program's start: it runs the main window, which does the rest itself (licence,
        /// language, function trees, connect wizard).
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMSCfg());
        }
    }
}
