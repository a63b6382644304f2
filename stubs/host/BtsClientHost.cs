/*
 * Stands in for the host client (the BTS client, window title "Bramedor BTS9 Client"), which is not
 * on this machine: it hands the editor a channel through a named file mapping (a file under
 * /dev/shm), starts PridaLix.exe with the hosted command line that mainWindow.buildTestInit reads,
 * answers the connect and permission requests, posts the commands given on its own command line,
 * and prints every message of the editor and, at the exit code, the plan that came back.
 * It encodes and decodes with the editor's own classes. Usage:
 *   BtsClientHost.exe [PLAN.njob] [-editor PridaLix.exe] [-map NAME] [-show N] [-mode N] [-lang N]
 *                     [-code N] [-server N] [-post CODE[:LPARAM]]...
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PridaLix
{
    class BtsClientHost : Form
    {
        // getShareMemory copies nMaxStepBufLen bytes from the mapping.
        const int nMapLen = 8388608;
        // The editor's message ids and the reading code of its step window.
        readonly mainWindow editor = new mainWindow();
        readonly ucDefaultStepStyleWindow stepWindow;
        readonly Dictionary<string, string> opts = new Dictionary<string, string>
        {
            { "-editor", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PridaLix.exe") },
            { "-map", "BTSStepMap" }, { "-show", "1" }, { "-mode", "1" }, { "-lang", "0" },
            // Bits 3, 4, 5 and 8: WndProc shifts the code 32 up, where bEditStepPopedom,
            // bSaveStepFilePopedom, bLoadStepFilePopedom and bDeleteStepPopedom test bits 35, 36, 37 and 40.
            { "-code", "312" }, { "-server", "9" },
        };
        readonly List<string> posts = new List<string>();
        string plan;
        IntPtr editorWnd;

        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new BtsClientHost(args));
        }

        BtsClientHost(string[] args)
        {
            Text = "Bramedor BTS9 Client";
            stepWindow = new ucDefaultStepStyleWindow(editor);
            for (int i = 0; i < args.Length; i++)
            {
                if ("-post" == args[i]) posts.Add(args[++i]);
                else if (args[i].StartsWith("-")) opts[args[i]] = args[++i];
                else plan = args[i];
            }
        }

        string MapFile { get { return "/dev/shm/" + opts["-map"]; } }

        object CallStepWindow(string method, object[] args)
        {
            return typeof(ucDefaultStepStyleWindow).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(stepWindow, args);
        }

        // The channel in the layout getShareMemory reads: ChlInfo with the plan and its test info,
        // UNIT_INFO, the charge/discharge/rest protections, the data-file length, the DA path (256
        // chars), the permission code, the range-unit count and the SIM count; all but the ChlInfo
        // and the permission code left 0.
        unsafe byte[] Channel()
        {
            object[] read = { plan, true, new StepInfoTS(0), new TestInfo() };
            if (null != plan && !(bool)CallStepWindow("readStepTFile", read))
            {
                throw new IOException("cannot read " + plan);
            }
            ChlInfo chl = new ChlInfo(0);
            chl.m_StepTS = (StepInfoTS)read[2];
            chl.m_TestInfo = (TestInfo)read[3];
            chl.SetEncodeMask(false, false, false, true, true, false);
            byte[] buf = new byte[nMapLen];
            string err = "";
            int n = chl.Encode(ref buf, buf.Length, ref err);
            if (0 == n)
            {
                throw new InvalidDataException(err);
            }
            // UNIT_INFO (all 0) is as long as the editor's decoder reads it.
            fixed (byte* p = &buf[n])
            {
                n += new UNIT_INFO().Decode(p, buf.Length - n, ref err, false);
            }
            n += 3 * Marshal.SizeOf(typeof(CDefPrmPrt.SPrmPrt)) + 4 + 256;
            BitConverter.GetBytes((ulong)uint.Parse(opts["-code"]) << 32).CopyTo(buf, n);
            return buf;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            File.WriteAllBytes(MapFile, Channel());
            string line = string.Format("\"{0}\" -hwnd {1} -map {2} -show {3} -mode {4} -lang {5} -code {6} -server {7}", opts["-editor"], Handle,
                opts["-map"], opts["-show"], opts["-mode"], opts["-lang"], opts["-code"], opts["-server"]);
            ProcessStartInfo start = new ProcessStartInfo("mono", line) { UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process.Start(start);
            Console.WriteLine("started: mono " + line);
        }

        void Post(uint msg, int wParam, int lParam)
        {
            mainWindow.PostMessage(editorWnd, (int)msg, wParam, lParam);
        }

        // What came back at the exit code: the ChlInfo the editor wrote, then its step code (as in
        // a .njob after the test info); where the editor wrote nothing, the channel handed over.
        void PrintPlan()
        {
            byte[] buf = File.ReadAllBytes(MapFile);
            ChlInfo chl = new ChlInfo(0);
            string err = "";
            int n = chl.Decode(buf, buf.Length, ref err);
            StepInfoTS steps = chl.m_StepTS;
            if (null == steps)
            {
                object[] read = { new byte[buf.Length - n], new StepInfoTS(0) };
                Array.Copy(buf, n, (byte[])read[0], 0, buf.Length - n);
                CallStepWindow("readCodeFile", read);
                steps = (StepInfoTS)read[1];
            }
            Console.WriteLine("plan: {0} steps, start step {1}", steps.m_vcStep.Count, chl.m_TestInfo.dwStartFirstStepID);
            foreach (StepInfoT step in steps.m_vcStep)
            {
                Console.WriteLine("step {0}: {1}", step.dwStepID, step.btStepType);
            }
        }

        protected override void WndProc(ref Message m)
        {
            int wParam = (int)m.WParam, lParam = (int)m.LParam;
            if (editor.WM_COMMUNICATION == m.Msg)
            {
                Console.WriteLine("Communication {0} ({1}) lParam {2}", wParam, (EnumMsgType)wParam, lParam);
                if ((int)EnumMsgType.Msg_WinConnect == wParam)
                {
                    editorWnd = m.LParam;
                }
                else if ((int)EnumMsgType.Msg_TCP_BuildTest == wParam)
                {
                    Post(editor.WM_COMMUNICATION, (int)EnumMsgType.Msg_WinConnect, 0);
                    foreach (string post in posts)
                    {
                        string[] code = post.Split(':');
                        Post(editor.WM_COMMUNICATION, (int)Enum.Parse(typeof(EnumMsgType), code[0]), code.Length > 1 ? int.Parse(code[1]) : 0);
                    }
                }
                else if ((int)EnumMsgType.msgexit == wParam)
                {
                    PrintPlan();
                    File.Delete(MapFile);
                    Close();
                }
            }
            else if (editor.WM_BTSCBTCMT == m.Msg)
            {
                Console.WriteLine("BTSBulidCmt {0} ({1}) lParam {2}", wParam, (EnumBTSBCMsg)wParam, lParam);
                if ((int)EnumBTSBCMsg.msgBT_IdenPopedom == wParam)
                {
                    editorWnd = m.LParam;
                }
                else if ((int)EnumBTSBCMsg.msgBT_GetPopedom == wParam)
                {
                    Post(editor.WM_BTSCBTCMT, (int)EnumBTSBCMsg.msgBTSC_SendPopedom, int.Parse(opts["-code"]));
                }
            }
            base.WndProc(ref m);
        }
    }
}
