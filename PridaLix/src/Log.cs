/*
 * Appends timestamped, level-tagged lines to a log file under the application's startup folder,
 * with one file per day and per process. Each public method finds its caller through the stack
 * trace and passes a level tag, the caller's name and the message to Record. Record serializes
 * writes with a shared lock, creates the folder if needed, appends one line and returns silently
 * if anything throws.
 */
using System;
using System.Windows.Forms;

namespace PridaLix
{
    public static class Log
    {
        /// <summary>
        /// Each tag starts with a space so it sits between the timestamp and the closing bracket of
        /// the line prefix.
        /// </summary>
        static String errWarn = " 警告";
        static String errNote = " 提示";
        static String errError = " 错误";
        static String errPrint = " 打印";

        /// <summary>
        /// Shared by every entry point so concurrent callers never open or write the same file at
        /// once.
        /// </summary>
        static Object locker = new Object();

        //警告
        public static void WarnRecord(String message)
        {
            // Skipping one frame makes frame 0 the caller of WarnRecord rather than WarnRecord
            // itself.
            System.Diagnostics.StackFrame oStackFrame = new System.Diagnostics.StackTrace(1, true).GetFrame(0);
            String funName = string.Format("{0}", oStackFrame.GetMethod());
            Record(errWarn, funName, message);
        }
        //提示
        public static void NoteRecord(String message)
        {
            System.Diagnostics.StackFrame oStackFrame = new System.Diagnostics.StackTrace(1, true).GetFrame(0);
            String funName = string.Format("{0}", oStackFrame.GetMethod());
            Record(errNote, funName, message);
        }
        //错误
        public static void ErrorRecord(String message)
        {
            System.Diagnostics.StackFrame oStackFrame = new System.Diagnostics.StackTrace(1, true).GetFrame(0);
            String funName = string.Format("{0}", oStackFrame.GetMethod());
            Record(errError, funName, message);
        }
        //打印
        public static void PrintRecord(String message)
        {
            System.Diagnostics.StackFrame oStackFrame = new System.Diagnostics.StackTrace(1, true).GetFrame(0);
            String funName = string.Format("{0}", oStackFrame.GetMethod());
            Record(errPrint, funName, message);
        }
        //写日志
        private static void Record(String msgType, String funName, String message)
        {
            lock (locker)
            {
                String logPath = "";
                // Read once so the file name and the line's timestamp agree, even near midnight.
                DateTime date = DateTime.Now;
                try
                {
                    //检查文件夹是否存在，若不存在则创建该文件夹
                    logPath = Application.StartupPath + "\\log";
                    if (!System.IO.Directory.Exists(logPath))
                    {
                        System.IO.Directory.CreateDirectory(logPath);
                    }
                    //检查文件是否存在，若不存在则创建该文件
                    logPath = logPath + "\\BuildTest" + date.ToString("yyyyMMdd") + "_" + System.Diagnostics.Process.GetCurrentProcess().Id + ".log";

                    // Append mode creates the file if missing and otherwise adds to its end.
                    System.IO.StreamWriter LogStreamWriter = new System.IO.StreamWriter(logPath, true);
                    LogStreamWriter.WriteLine("[" + date.ToString("yyyy-MM-dd HH:mm:ss") + msgType + "] " + funName + " " + message);
                    LogStreamWriter.Close();
                    return;
                }
                catch (Exception e1)
                {
                    // Any failure is discarded, so logging never throws into the caller.
                    String aa = e1.Message.ToString();
                    return;
                }
            }
        }
    }
}
