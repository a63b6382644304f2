using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    // The Settings button of a hosted start (show mode 0, as buildTestInit reads it from the host's
    // command line): the dialog's OK writes device type, ranges and language to the ini, here a copy
    // the editor starts from, and keeps the step style stored there (0 standard, 2 special).
    public class SettingsTests
    {
        [Theory, InlineData(0), InlineData(2)]
        public void SettingsOkWritesIni(int style)
        {
            string ini = Path.Combine(Path.GetTempPath(), "Settings_defTypeConf.ini");
            File.Copy(Path.Combine(Application.StartupPath, "defTypeConf.ini"), ini, true);
            new nbtInitConf { iniFilePath = ini }.SaveMainStyleCfg(style);
            mainWindow win = new mainWindow();
            win.m_initConf.iniFilePath = ini;
            win.Show();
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
            Assert.Equal(new[] { 128, 10, 20000, (int)multLangMng.EnumLangType.eLang_En, style },
                new[] { conf.TypeCnt.m_devType, conf.valChlRange.VolValue, conf.valChlRange.CurValue, (int)conf.valLangType, conf.TypeCnt.m_uStyle });
        }
    }
}
