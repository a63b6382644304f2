using System;
using System.Windows.Forms;

namespace PridaLix
{
    static class Program
    {
        /// <summary>
        /// The editor's start: mainWindow reads its own command line (buildTestInit).
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainWindow());
        }
    }
}
