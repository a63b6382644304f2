using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PridaLix;
using Xunit;

namespace PridaLix.Tests
{
    // The hosted start: the host hands the channel over in a named file mapping (a file under /dev/shm)
    // and answers the editor's connect with Msg_WinConnect, posted to the main window as the host
    // posts it; WndProc switches to client mode and getShareMemory puts the channel's plan in the step list.
    public class HostedTests
    {
        [Fact]
        public void HostConnectLoadsChannelFromMapping()
        {
            ChlInfo chl = new ChlInfo(0);
            chl.m_StepTS = new StepInfoTS(0);
            chl.m_TestInfo = new TestInfo();
            foreach (EnumStepType type in new[] { EnumStepType.stRest, EnumStepType.stDChgCurr })
            {
                chl.m_StepTS.m_vcStep.Add(new StepInfoT { dwStepID = chl.m_StepTS.m_vcStep.Count + 1, btStepType = type });
            }
            chl.SetEncodeMask(false, false, false, true, true, false);
            // getShareMemory copies 8 MiB; after the ChlInfo all is 0 (unit info, protections, permission code, ...).
            byte[] map = new byte[8388608];
            string err = "";
            Assert.NotEqual(0, chl.Encode(ref map, map.Length, ref err));
            File.WriteAllBytes("/dev/shm/Hosted_channel", map);

            mainWindow win = new mainWindow();
            win.Show();
            win.m_mapName = "Hosted_channel";
            mainWindow.PostMessage(win.Handle, (int)win.WM_COMMUNICATION, (int)EnumMsgType.Msg_WinConnect, 0);
            for (int i = 0; i < 100 && EnumShowMode.eShowMode_Client != win.m_eShowMode; i++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            ListView list = (ListView)typeof(ucDefaultStepStyleWindow).GetField("listDftStyleStepCfg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(win.dftStyleWindow);
            Assert.Equal(EnumShowMode.eShowMode_Client, win.m_eShowMode);
            Assert.Equal(new[] { Misc.EnumStepTypeToStr(EnumStepType.stRest), Misc.EnumStepTypeToStr(EnumStepType.stDChgCurr) },
                new[] { list.Items[0].SubItems[2].Text, list.Items[2].SubItems[2].Text });
            win.Dispose();
            File.Delete("/dev/shm/Hosted_channel");
        }
    }
}
