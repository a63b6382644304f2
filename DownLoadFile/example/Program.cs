using System;
using System.IO;
using System.Windows.Forms;
using DownLoadFile;

namespace DownLoadFileExample
{
    /// <summary>
    /// Example host of DownLoadFile: fetches the test file and the IC configuration of a barcode
    /// (the first argument) with CDownLoadFile.LoadFile, then opens the download dialog.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string dir = Path.Combine(Application.StartupPath, "Download");
            try
            {
                string msg;
                bool ok = new CDownLoadFile().LoadFile(args.Length > 0 ? args[0] : "BC160Y318EF0001", Path.Combine(dir, "TestFile"), Path.Combine(dir, "ICConfig"), out msg);
                Console.WriteLine("LoadFile: " + ok + " " + msg);
            }
            catch (Exception ex)
            {
                Console.WriteLine("LoadFile: " + ex.GetType().Name + ": " + ex.Message);
            }
            using (frmDownloadFile_Lab frm = new frmDownloadFile_Lab(dir))
            {
                Console.WriteLine("Dialog: " + frm.ShowDialog());
            }
        }
    }
}
