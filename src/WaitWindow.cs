/*
 * Runs a caller-supplied worker method on a background thread while a borderless form near the
 * top-right of the primary screen shows its progress. WaitWindow holds the worker delegate, its
 * argument list and a cancel flag. WaitWindowGui starts the worker with an asynchronous delegate
 * call once the form is shown. When the call ends, it moves back to the UI thread, stores the
 * returned Result or the thrown Error, and closes. While running, the worker can call SetProgress
 * from its own thread, which marshals each control update through Invoke and restarts a timer that
 * reveals the cancel button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace belratec
{
    /// <summary>
    /// What WaitWindowGui runs: the worker method with its arguments, and the cancel request.
    /// </summary>
    public class WaitWindow
    {
        public delegate void MethodInvoker<T>(T parameter1);

        public EventHandler<WaitWindowEventArgs> WorkerMethod;
        public List<object> Args = new List<object>();

        /// <summary>
        /// Setting this does not stop the worker thread; the worker reaches this object through
        /// WaitWindowEventArgs.Window and can read the flag.
        /// </summary>
        public bool Cancelled { get; private set; }

        public void Cancel()
        {
            Cancelled = true;
        }
    }

    public class WaitWindowEventArgs : EventArgs
    {
        public WaitWindowEventArgs(WaitWindow GUI, List<object> args)
        {
            this.Window = GUI;
            this.Arguments = args;
        }

        // GUI window
        public WaitWindow Window { get; private set; }

        // Arguments passed to DoWorkEventHandler
        public List<object> Arguments { get; private set; }

        // Value that should be returned by DoWorkEventHandler
        public object Result { get; set; }
    }

    internal class WaitWindowGui : Form
    {
        private readonly WaitWindow _parent;
        private IAsyncResult _threadResult;
        private delegate T FunctionInvoker<T>();
        internal Exception Error;

        private DateTime estimatedEndTime;
        private TimeSpan estimatedRemain;
        private double estimatedRemainSec;
        private int procMax;
        private int procVal;
        internal object Result;
        private DateTime startTime;
        private int remainJob;

        private IContainer components;
        public Label MessageLabel;
        private Button button1;
        private System.Windows.Forms.Timer timer1;
        public ProgressBar Marque;
        public Label labelProcess;
        public Label labelTimeLeft;
        public Label labelTimeVal;
        public Label labelProcVal;
        public Label label1;

        public WaitWindowGui(WaitWindow parent)
        {
            InitializeComponent();

            _parent = parent;

            // Places the form 32 pixels in from the top and right edges of the primary screen's
            // working area.
            Top = Screen.PrimaryScreen.WorkingArea.Top + 32;
            Left = Screen.PrimaryScreen.WorkingArea.Right - Width - 32;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Raised);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            FunctionInvoker<object> deleg = DoWork;
            // The delegate is passed as the async state so WorkComplete can cast it back and call
            // EndInvoke. Starting here means the form is already visible before the work begins.
            _threadResult = deleg.BeginInvoke(WorkComplete, deleg);
        }

        internal object DoWork()
        {
            var args = new WaitWindowEventArgs(_parent, _parent.Args);
            // With no worker set, the call returns null at once and the form closes.
            if (_parent.WorkerMethod != null)
                _parent.WorkerMethod(this, args);
            return args.Result;
        }

        private void WorkComplete(IAsyncResult results)
        {
            // The cancel button may already have closed the form, so a late completion must not
            // touch it.
            if (IsDisposed)
                return;

            if (InvokeRequired)
            {
                // Invoke re-enters this method on the UI thread, where EndInvoke runs and Close is
                // allowed.
                Invoke(new WaitWindow.MethodInvoker<IAsyncResult>(WorkComplete), new object[] {results});
                return;
            }

            try
            {
                // EndInvoke rethrows any exception from the worker, which is kept in Error instead
                // of escaping.
                Result = ((FunctionInvoker<object>) (results.AsyncState)).EndInvoke(results);
            }
            catch (Exception ex)
            {
                Error = ex;
            }

            Close();
        }

        public void SetProgress(int val, int max, int remainJob)
        {
            // Only the first call with a nonzero max records the start time and reveals the
            // progress labels.
            if (procMax == 0 && max != 0)
            {
                startTime = DateTime.Now;
                this.Invoke(new MethodInvoker(() =>
                {
                    labelProcess.Visible = true;
                    labelProcVal.Visible = true;
                    labelTimeLeft.Visible = true;
                    labelTimeVal.Visible = true;
                }));
            }

            if (val != 0)
            {
                // The stall timer is restarted only when val changes, so the cancel button appears
                // 3 seconds after the last change.
                if (procVal != val)
                {
                    // The timer belongs to the UI thread, so it is restarted there.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        timer1.Stop();
                        timer1.Interval = 3000;
                        timer1.Start();
                    }));
                    procVal = val;
                }

                var ms = DateTime.Now.Subtract(startTime).TotalMilliseconds;
                // This scales elapsed time linearly. For example, 10 s elapsed at 25 of 100 gives
                // an end 40 s after start, 30 s remaining, shown as 00:00:31 because of the +1 and
                // truncation.
                estimatedEndTime = startTime.AddMilliseconds(ms * max / val);
                estimatedRemainSec = estimatedEndTime.Subtract(DateTime.Now).TotalSeconds;
                estimatedRemain = new TimeSpan(0, 0, (int) (estimatedRemainSec + 1));
            }
            this.remainJob = remainJob;
            procMax = max;

            this.Invoke(new MethodInvoker(() =>
            {
                Marque.Maximum = max;
            }));
            this.Invoke(new MethodInvoker(() => { Marque.Value = val; }));
            this.Invoke(new MethodInvoker(() => { Marque.Style = ProgressBarStyle.Continuous; }));
            // The percentage is truncated, so 37 of 120 shows 30%.
            this.Invoke(new MethodInvoker(() => { labelProcVal.Text = $"{(int) (val * 100.0 / max)}%"; }));
            this.Invoke(new MethodInvoker(() => { labelTimeVal.Text = $"{estimatedRemain}"; }));

            // A nonzero remainJob count is shown in label1; zero clears it.
            if (remainJob != 0)
                this.Invoke(new MethodInvoker(() => { label1.Text = $"{remainJob} 남음"; }));
            else
                this.Invoke(new MethodInvoker(() => { label1.Text = ""; }));
        }

        internal void SetMessage(string message)
        {
            // This sets the label directly without Invoke, so it must be called on the UI thread.
            MessageLabel.Text = message;
        }

        internal void Cancel()
        {
            // Wrapping Close in Invoke lets this be called from the worker thread.
            this.Invoke(new MethodInvoker(Close));
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer keeps running, so the button simply stays visible after the first tick.
            button1.Visible = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            _parent.Cancel();
            Close();
            Program.main.Disconnect();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(WaitWindowGui));
            Marque = new ProgressBar();
            MessageLabel = new Label();
            button1 = new Button();
            timer1 = new System.Windows.Forms.Timer(components);
            labelProcess = new Label();
            labelTimeLeft = new Label();
            labelTimeVal = new Label();
            labelProcVal = new Label();
            label1 = new Label();
            SuspendLayout();

            resources.ApplyResources(Marque, "Marque");
            Marque.MarqueeAnimationSpeed = 10;
            Marque.Name = "Marque";
            Marque.Style = ProgressBarStyle.Marquee;

            resources.ApplyResources(MessageLabel, "MessageLabel");
            MessageLabel.BackColor = Color.Transparent;
            MessageLabel.Name = "MessageLabel";

            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;

            timer1.Enabled = true;
            timer1.Interval = 15000;
            timer1.Tick += timer1_Tick;

            resources.ApplyResources(labelProcess, "labelProcess");
            labelProcess.BackColor = Color.Transparent;
            labelProcess.Name = "labelProcess";

            resources.ApplyResources(labelTimeLeft, "labelTimeLeft");
            labelTimeLeft.BackColor = Color.Transparent;
            labelTimeLeft.Name = "labelTimeLeft";

            resources.ApplyResources(labelTimeVal, "labelTimeVal");
            labelTimeVal.BackColor = Color.Transparent;
            labelTimeVal.Name = "labelTimeVal";

            resources.ApplyResources(labelProcVal, "labelProcVal");
            labelProcVal.BackColor = Color.Transparent;
            labelProcVal.Name = "labelProcVal";

            resources.ApplyResources(label1, "label1");
            label1.BackColor = Color.Transparent;
            label1.Name = "label1";

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.WhiteSmoke;
            resources.ApplyResources(this, "$this");
            Controls.Add(button1);
            Controls.Add(label1);
            Controls.Add(labelProcVal);
            Controls.Add(labelTimeVal);
            Controls.Add(labelTimeLeft);
            Controls.Add(Marque);
            Controls.Add(labelProcess);
            Controls.Add(MessageLabel);
            FormBorderStyle = FormBorderStyle.None;
            Name = "WaitWindowGui";
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
