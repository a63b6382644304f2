using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DownLoadFile;
using Xunit;

namespace PridaLix.Tests
{
    // These run with build-and-test.sh's servers up on 127.0.0.1 (DownLoadFile/with-servers.sh):
    // the SQL Server stand-in over stubs/sqlserver/seed.sql and an FTP server over DownLoadFile/ftproot.
    public class DownLoadFileTests
    {
        static string NewDir()
        {
            return Path.Combine(Path.GetTempPath(), "downloadfile-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void DialogFirstListHoldsTheSeededTestFiles()
        {
            using (var frm = new frmDownloadFile_Lab(NewDir()))
            {
                frm.Show();
                var table = (DataTable)((ComboBox)frm.Controls["cboSupplier"]).DataSource;
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal("/TestFile/LAA160Y318EF/LAA160Y318EF_CV.refdes", table.Rows[0]["BCMC"]);
                Assert.Equal("/ICConfig/LAA213Y24ELN/LAA213Y24ELN_ICConfig.ini", table.Rows[1]["COPFile"]);
            }
        }

        // LoadFile pings the ServerIP setting, finds the barcode's files through the SQL Server
        // stand-in and fetches the test file and the IC configuration by FTP.
        [Fact]
        public void LoadFileFindsTheBarcodesFilesAndFetchesThem()
        {
            string msg;
            string testDir = NewDir(), icDir = NewDir();
            Assert.True(new CDownLoadFile().LoadFile("BC160Y318EF0001", testDir, icDir, out msg), msg);
            Assert.StartsWith("Test file of product LAA160Y318EF", File.ReadAllText(Path.Combine(testDir, "LAA160Y318EF")));
            Assert.StartsWith("IC configuration of product LAA160Y318EF", File.ReadAllText(Path.Combine(icDir, "LAA160Y318EF_ICConfig.ini")));
        }

        // With the barcode's IC configuration gone from the server, LoadFile fails with that
        // download's message, though the test file is there.
        [Fact]
        public void LoadFileReportsAMissingICConfiguration()
        {
            string ini = Path.Combine(Application.StartupPath, "../../../../DownLoadFile/ftproot/ICConfig/LAA213Y24ELN/LAA213Y24ELN_ICConfig.ini");
            File.Move(ini, ini + ".away");
            try
            {
                string msg;
                Assert.False(new CDownLoadFile().LoadFile("BC213Y24ELN0001", NewDir(), NewDir(), out msg));
                Assert.Contains("550", msg);
            }
            finally
            {
                File.Move(ini + ".away", ini);
            }
        }

        // The download that LoadFile makes of each path it finds: directory and name split at '/'
        // (the first part is left out), fetched by FTP into the local folder.
        [Fact]
        public void AnalysisFetchesTheServerFileAndReportsAMissingOne()
        {
            MethodInfo analysis = typeof(CDownLoadFile).GetMethod("Analysis", BindingFlags.NonPublic | BindingFlags.Instance);
            string dir = NewDir();
            object[] args = { "/TestFile/LAA160Y318EF/LAA160Y318EF", dir, null };
            Assert.True((bool)analysis.Invoke(new CDownLoadFile(), args));
            Assert.StartsWith("Test file of product LAA160Y318EF", File.ReadAllText(Path.Combine(dir, "LAA160Y318EF")));

            args = new object[] { "/TestFile/LAA160Y318EF/LAA000", dir, null };
            Assert.False((bool)analysis.Invoke(new CDownLoadFile(), args));
            Assert.Contains("550", (string)args[2]);
            Assert.False(File.Exists(Path.Combine(dir, "LAA000")));
        }
    }
}
