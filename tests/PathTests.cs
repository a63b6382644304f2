using System.IO;
using Xunit;

namespace PridaLix.Tests
{
    // Paths as Mono's file dialogs give them, with '/'.
    public class PathTests
    {
        [Fact]
        public void MainWindowSaveWritesSlashPath()
        {
            // A folder long enough that a whole path would not fit the plan's 64-byte file name.
            string dir = Path.Combine(Path.GetTempPath(), "Path test folder of the plans that the main window's Save button writes");
            string file = Path.Combine(dir, "plan.njob");
            Directory.CreateDirectory(dir);
            File.Delete(file);
            var f = new MainWindowTests();
            f.Start();
            f.BuildPlan("1");
            // As after a first save: no dialog, the file is the current one.
            f.win.dftStyleWindow.bHasSaveName = true;
            f.win.dftStyleWindow.m_currStepFile = file;
            f.CloseDialogsDuring(() => f.win.btnSaveStepFile_Click(null, null));
            f.win.Dispose();
            Assert.True(File.Exists(file));
        }
    }
}
