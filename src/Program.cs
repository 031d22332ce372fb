/*
 * Points the data directory and config file at a BatteryAnalyzer folder under common application
 * data, then rewrites both database connection strings to use its rec.sqlite, and then runs one
 * instance. A named mutex decides which instance runs: the first starts at once. A later instance,
 * if no window has the expected title, kills the others and waits for the mutex; otherwise it
 * shows a message.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace belratec
{
    internal static class Program
    {
        public static Form1 main;

        [DllImport("USER32.DLL")]
        public static extern uint FindWindow(string lpClassName, string lpWindowName);

        [DllImport("psapi")]
        public static extern bool EmptyWorkingSet(IntPtr hProcess);

        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            AppDomain.CurrentDomain.SetData("DataDirectory", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\BatteryAnalyzer");
            // Set before the configuration opens below, so it is read and saved in the data
            // directory.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", (string)AppDomain.CurrentDomain.GetData("DataDirectory") + @"\BatteryAnalyzerSW.exe.Config");

            var dbpath = (string)AppDomain.CurrentDomain.GetData("DataDirectory") + @"\rec.sqlite";
            var configuration = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            // Only the data source path changes; the model metadata and SQLite EF6 provider stay
            // fixed.
            configuration.ConnectionStrings.ConnectionStrings["RecEntities"].ConnectionString = "metadata=res://*/DB.RecModel.csdl|res://*/DB.RecModel.ssdl|res://*/DB.RecModel.msl;provider=System.Data.SQLite.EF6;provider connection string=\"data source=" + dbpath + "\";";
            configuration.ConnectionStrings.ConnectionStrings["belratec.Properties.Settings.recConnectionString"].ConnectionString = "data source=" + dbpath;
            configuration.Save(System.Configuration.ConfigurationSaveMode.Modified);
            // Without this refresh, later reads of connectionStrings could return the cached
            // values from before the save.
            System.Configuration.ConfigurationManager.RefreshSection("connectionStrings");

            bool createdNew;
            // Taken already owned; createdNew is false when another process created it first, and
            // then this one does not own it.
            Mutex dup = new System.Threading.Mutex(true, "MyMutex", out createdNew);
            if (createdNew == true)
            {
                StartProgram(dup);
            }
            else
            {
                var hwnd = FindWindow(null, "Battery Analyzer PC S/W");
                // The mutex is held but no window has this title, so the other processes of this
                // program are killed and this instance starts, owning the mutex they leave.
                if (hwnd == 0)
                {
                    var processes = Process.GetProcesses();
                    foreach (var proc in processes)
                    {
                        // Matches any process whose name begins with this prefix, except this one.
                        if (proc.ProcessName.StartsWith("BatteryAnalyzerSW") && proc.Id != Process.GetCurrentProcess().Id)
                        {
                            proc.Kill();
                        }
                    }
                    try
                    {
                        dup.WaitOne();
                    }
                    catch (AbandonedMutexException)
                    {
                        // Left by a killed instance; the wait has taken it all the same.
                    }
                    StartProgram(dup);
                }
                else
                {
                    MessageBox.Show("이미 실행 중 입니다.");
                }
            }
        }

        private static void StartProgram(Mutex dup)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Thread PollingThread = new Thread(ThreadFunc);
            // Background, so it does not keep the process alive once the form closes.
            PollingThread.IsBackground = true;
            PollingThread.Start();
            main = new Form1();
            // A form that disposed itself while being constructed is never run; the mutex is still
            // released.
            if (main.IsDisposed)
            {
                dup.ReleaseMutex();
                return;
            }
            Application.Run(main);
            // Released on the thread that took ownership, after the message loop returns.
            dup.ReleaseMutex();
        }

        private static void ThreadFunc(object state)
        {
            while (true)
            {
                var proc = Process.GetCurrentProcess();
                // Logs every two seconds: GC counts per generation, heap bytes, working set,
                // private bytes.
                Trace.WriteLine($"{GC.CollectionCount(0),6}, {GC.CollectionCount(1),6}, {GC.CollectionCount(2),6}, {GC.GetTotalMemory(false),10}, {proc.WorkingSet64,10}, {proc.PrivateMemorySize64,10}");
                Thread.Sleep(2000);
            }
        }

        /// <summary>
        /// Asks Windows to trim this process's working set; any exception is swallowed.
        /// </summary>
        public static void FreeWorkingSet()
        {
            var proc = Process.GetCurrentProcess();
            try
            {
                EmptyWorkingSet(proc.Handle);
                proc.Refresh();
            }
            catch { }
        }
    }
}
