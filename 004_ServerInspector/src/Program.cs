using System;
using System.Windows.Forms;

namespace ServerInspector
{
    static class Program
    {
        /// <summary>
        /// The start of the configuration console.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
