using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Analyzer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belratec.Tests
{
    /// <summary>
    /// What the tests share: a data folder with a fresh database (set as Program.Main sets it),
    /// one UI thread, and the analyzer stand-in behind the serial port /dev/ttyUSB9.
    /// </summary>
    public static class Harness
    {
        public static readonly string Root = Path.GetDirectoryName(typeof(Harness).Assembly.Location);
        public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "batest-" + Guid.NewGuid().ToString("N"));
        public static readonly Server Analyzer;
        private static readonly Control Marshal;
        private static int _serial;
        private static Exception _uiError;
        private static readonly StringWriter Sent = new StringWriter();

        static Harness()
        {
            Directory.CreateDirectory(DataDir);
            using (var connection = new SQLiteConnection("data source=" + Path.Combine(DataDir, "rec.sqlite")))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = File.ReadAllText(Path.Combine(Root, "rec.sql"));
                command.ExecuteNonQuery();
            }
            foreach (var report in Directory.GetFiles(Root, "CheckReport_*.rdlc"))
            {
                File.Copy(report, Path.Combine(DataDir, Path.GetFileName(report)));
            }
            AppDomain.CurrentDomain.SetData("DataDirectory", DataDir);

            var ready = new ManualResetEvent(false);
            Control marshal = null;
            var ui = new Thread(() =>
            {
                Application.EnableVisualStyles();
                // Mono ends the message loop on an exception that no handler takes, and every
                // later test would wait on it; Close throws it in the test that caused it.
                Application.ThreadException += (s, e) => _uiError = e.Exception;
                marshal = new Control();
                marshal.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            Marshal = marshal;

            Analyzer = new Server(0, new Memory());
            Analyzer.Start();
            Analyzer.Log = TextWriter.Synchronized(Sent);
            // socat ends when the program closes the port, so it is started again each time.
            var socat = Process.Start(new ProcessStartInfo("sh", $"-c \"while :; do socat pty,raw,echo=0,link=/dev/ttyUSB9 tcp:127.0.0.1:{Analyzer.Port} >/dev/null 2>&1; sleep 0.2; done\"") { UseShellExecute = false });
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                // Mono's message loop can wait without a time-out, where the unload cannot end it.
                Marshal.Invoke(new Action(Application.ExitThread));
                socat.Kill();
                Process.Start("pkill", "-f link=/dev/ttyUSB9").WaitForExit();
            };
            Thread.Sleep(500);
        }

        /// <summary>
        /// How many times the stand-in has received this command line.
        /// </summary>
        public static int Received(string line)
        {
            lock (Analyzer.Log)
            {
                return Sent.ToString().Split('\n').Count(l => l.TrimEnd('\r') == "> " + line);
            }
        }

        public static void Ui(Action action) => Marshal.Invoke(action);

        public static T Ui<T>(Func<T> func) => (T)Marshal.Invoke(func);

        /// <summary>
        /// Runs a handler on the UI thread without waiting, for handlers that open a dialog.
        /// </summary>
        public static IAsyncResult Begin(Action action) => Marshal.BeginInvoke(action);

        public static void End(IAsyncResult result) => Marshal.EndInvoke(result);

        /// <summary>
        /// Calls a form's own event handler, as its button does.
        /// </summary>
        public static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        /// <summary>
        /// Waits for an open window with this caption and returns it.
        /// </summary>
        public static Form WaitForm(string caption) => WaitForm(f => f.Text == caption);

        public static Form WaitForm(Func<Form, bool> match)
        {
            Form form = null;
            WaitUntil(() => (form = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f)))) != null);
            return form;
        }

        /// <summary>
        /// Answers the next message box (with this caption, if given) and returns its text.
        /// </summary>
        public static string Answer(string caption, DialogResult result = DialogResult.OK)
        {
            var box = WaitForm(f => f.GetType().Name == "MessageBoxForm" && (caption == null || f.Text == caption));
            var text = Field<string>(box, "msgbox_text");
            Ui(() => box.DialogResult = result);
            return text;
        }

        /// <summary>
        /// Answers the save dialog with this path and returns the file name it suggested.
        /// </summary>
        public static string SaveAs(string path)
        {
            var dialog = WaitForm("Save As");
            return Ui(() =>
            {
                var name = dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox));
                var suggested = name.Text;
                name.Text = path;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                return suggested;
            });
        }

        public static T Db<T>(Func<DB.RecEntities, T> query)
        {
            using (var db = new DB.RecEntities())
            {
                return query(db);
            }
        }

        public static void WaitUntil(Func<bool> condition, int timeoutMs = 15000)
        {
            var until = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException();
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Opens the main window as Program.Main does.
        /// </summary>
        public static Form1 Open()
        {
            _uiError = null;
            return Ui(() =>
            {
                var form = new Form1();
                Program.main = form;
                form.Show();
                return form;
            });
        }

        public static void Close(Form1 form)
        {
            Ui(() => form.Close());
            if (_uiError != null)
            {
                throw new InvalidOperationException("The UI thread threw.", _uiError);
            }
        }

        /// <summary>
        /// Loads the sample memory into the stand-in under a serial number of its own, so each
        /// test has its own rows in the database.
        /// </summary>
        public static string NewDevice()
        {
            var memory = Memory.Load(Path.Combine(Root, "sample.dat"));
            memory.Serial = "T" + Interlocked.Increment(ref _serial) + "-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Analyzer.Memory = memory;
            return memory.Serial;
        }

        /// <summary>
        /// Connects over the serial port (the connect pane's USB button) and waits until the
        /// string list has been read.
        /// </summary>
        public static Form1 Connect()
        {
            var serial = NewDevice();
            var form = Open();
            Ui(() => Click(form.ConnectDock, "toolStripButton2_Click"));
            WaitUntil(() => form.cmd.CurrentDevSerialNum == serial);
            Idle(form);
            return form;
        }

        /// <summary>
        /// Waits until every queued command has been answered and the Wait window is gone.
        /// </summary>
        public static void Idle(Form1 form)
        {
            Thread.Sleep(100);
            WaitUntil(() => form.cmd.RemainCommand() == 0 && form.cmd.Responce && !Ui(() => form.WaitWin.Visible));
        }
    }
}
