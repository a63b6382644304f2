using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    // The Settings button of a hosted start (show mode 0, as buildTestInit reads it from the host's
    // command line): the dialog's OK writes device type, ranges and language to the ini, here a copy.
    public class PartI_SettingsTests
    {
        [Fact]
        public void SettingsOkWritesIni()
        {
            string ini = Path.Combine(Path.GetTempPath(), "PartI_defTypeConf.ini");
            File.Copy(Path.Combine(Application.StartupPath, "defTypeConf.ini"), ini, true);
            mainWindow win = new mainWindow();
            win.Show();
            win.m_initConf.loadInitCfg(ini);
            win.m_eShowMode = EnumShowMode.eShowMode_Client;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms["winSettings"];
                if (f == null) return;
                timer.Stop();
                ((RadioButton)f.Controls.Find("rdbSetSmbusType", true)[0]).Checked = true;
                f.Controls.Find("itxtVoltageRange", true)[0].Text = "10";
                f.Controls.Find("itxtElectricRange", true)[0].Text = "20000";
                ((RadioButton)f.Controls.Find("rdbSetLangEnglish", true)[0]).Checked = true;
                ((Button)f.Controls.Find("btnSettingOK", true)[0]).PerformClick();
            };
            timer.Start();
            try
            {
                typeof(mainWindow).GetMethod("btnSettings_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(win, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                timer.Dispose();
                win.Dispose();
                multLangMng.SetLangType(multLangMng.EnumLangType.eLang_Ch);
            }
            var conf = new nbtInitConf();
            conf.loadInitCfg(ini);
            Assert.Equal(new[] { 128, 10, 20000, (int)multLangMng.EnumLangType.eLang_En },
                new[] { conf.TypeCnt.m_devType, conf.valChlRange.VolValue, conf.valChlRange.CurValue, (int)conf.valLangType });
        }
    }
}
