using System;
using System.Windows.Forms;
using seltetor.common;
using System.Runtime.InteropServices;

namespace seltetor
{
    static class Program
    {
        private const int ERROR_ALREADY_EXISTS = 183;
        public class SECURITY_ATTRIBUTES
        {
            public int nLength;
            public int lpSecurityDescriptor;
            public int bInheritHandle;

            public SECURITY_ATTRIBUTES()
            {
            }
        }

        public static Config config = null;
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetLastError();
        [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true)]
        private static extern IntPtr CreateMutex(SECURITY_ATTRIBUTES lpMutexAttributes, bool bInitialOwner, string lpName);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int ReleaseMutex(IntPtr hMutex);
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The named mutex allows only one running instance; its handle stays open for the life
            // of the process.
            IntPtr hmutex = CreateMutex(null, false, "ExampleCoSanhuid7301");
            // CreateMutex still returns a handle when the name exists; SetLastError = true is what
            // lets GetLastWin32Error report that case.
            if (Marshal.GetLastWin32Error() == ERROR_ALREADY_EXISTS)
            {
                MessageBox.Show("本程序只允许允许一个");
                ReleaseMutex(hmutex);
                // Returning before the try keeps a second instance out of the finally block, so it
                // never saves over the running instance's config.
                return;
            }
            try
            {
                config = Config.read();
                if (config == null)
                {
                    config = new Config();
                }
                config.trunc.outSort();
                qs.file.Log.日志初始化(Application.StartupPath + "\\log", qs.file.LogFileType.TimesOfDay);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
            catch (Exception e)
            {
                CShowLog.msg(e.ToString(), EConfigLogLevel.必须4);
                CShowLog.clear();
            }
            finally
            {
                // Runs after the form closes and after a crash, so the first instance writes its
                // config and flushes buffered log text on every exit.
                Config.save(config);
                CShowLog.clear();
            }
        }
    }
}
