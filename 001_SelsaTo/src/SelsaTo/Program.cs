/*
 * Starts the application as a single instance. Main holds a named mutex "SelsaTo" while the main
 * form runs. A second launch finds that name already taken, shows an already-running notice and
 * brings to the front the first process named SelsaTo that has a main window handle. Any exception
 * raised during startup or the run is shown in a message box asking the user to start the program
 * again.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security.Principal;

namespace SelsaTo
{
    static class Program
    {
        [DllImport("user32.dll")] internal static extern IntPtr SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")] internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// The main entry point for the application.
        [STAThread]
        static void Main()
        {
            string[] strArrFileList = { "KTOpenAPI.dll", "KTPAddr.dll", "KTPData.dll", "KTPFax.dll", "KTPImport.dll", "KTPSock.dll" };

            string strDrive = System.IO.Path.GetPathRoot(System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName));
            string strSysPath = @"C:\WINDOWS\";
            // strSysPath is overwritten with the root of the drive that holds the running
            // executable.
            strSysPath = strDrive;

            bool bCreatedNew = true;

            try
            {
                string strPath = Path.Combine(strSysPath, strArrFileList[0]);

                Mutex mutex = new Mutex(

                    true,
                    "SelsaTo",

                    out bCreatedNew);

                // The using block keeps the mutex alive until Application.Run returns, so any
                // launch during that time sees bCreatedNew as false.
                using (mutex)
                {
                    if (bCreatedNew)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new frmMain());
                    }
                    else
                    {
                        MessageBox.Show("프로그램이 이미 실행중입니다.",

                               "SelsaTo",

                                System.Windows.Forms.MessageBoxButtons.OK,

                                System.Windows.Forms.MessageBoxIcon.Hand);


                        // The loop stops at the first matching process whose main window handle is
                        // non-zero; processes without a main window report zero.
                        Process[] processes = Process.GetProcessesByName("SelsaTo");

                        int CMD_SHOW = 9;

                        if (processes.Length > 0)
                        {
                            foreach (Process process in processes)
                            {
                                // screen to handle for WIN32 call pinvoke               

                                IntPtr handle = process.MainWindowHandle;

                                if (handle != IntPtr.Zero)
                                {
                                    SetForegroundWindow(handle);

                                    // show window into foreground

                                    ShowWindow(handle, CMD_SHOW);

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (DivideByZeroException de)
            {
                // Both handlers show the same restart message followed by the exception text.
                Util.MessageBoxShow("프로그램을 다시 실행해 주세요\n" + de.ToString(), "Program");
            }
            catch (System.Exception ex)
            {
                Util.MessageBoxShow("프로그램을 다시 실행해 주세요\n" + ex.ToString(), "Program");
            }
        }

        /// <summary>
        /// Returns true when more than one process shares the current process name, counting the
        /// current one. Any exception is shown and treated as not running.
        /// </summary>
        public static bool IsAppRunning() //프로그램 중복실행 체크
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();
                string processName = currentProcess.ProcessName;
                if (Process.GetProcessesByName(processName).Length > 1)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                Util.MessageBoxShow(ex.ToString(), "Program");
                return false;
            }
        }
    }
}
