/*
 * Shows progress while Program.main.cmd works through its commands. A BackgroundWorker polls cmd
 * every 100 ms until it has responded and no commands remain, then closes the form. Each pass
 * sends its UI updates through Invoke. The top bar shows finished commands against the largest
 * remaining count seen. The bottom bar shows currentProc against currentAll with an estimated time
 * left; other code writes both into these public fields. Cancelling asks cmd to stop and arms a
 * 5-second timer that closes the form and disconnects if the worker has not finished first.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using belratec.Properties;

namespace belratec.Forms
{
    public partial class Wait : Form
    {
        private readonly System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer();
        public int currentAll;
        public int currentProc;
        private DateTime estimatedEndTime;
        private TimeSpan estimatedRemain;
        private double estimatedRemainSec;
        private int jobCntAll;
        private int jobCntRemain;
        public string Msg = "";
        private int prevCntAll;
        private int prevjobCntRemain;

        private int procMax;
        private int procVal;
        internal object Result;
        private DateTime startTime;

        public Wait()
        {
            InitializeComponent();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            startTime = DateTime.Now;

            // Keeps polling while cmd has not responded, or while any commands remain queued.
            while (!Program.main.cmd.Responce || Program.main.cmd.RemainCommand() > 0)
            {
                jobCntRemain = Program.main.cmd.RemainCommand();

                // jobCntAll only grows, so it holds the peak queue length; with a peak of 10 and 4
                // left, the label reads "6 / 10" and 60%.
                if (jobCntAll < jobCntRemain) jobCntAll = jobCntRemain;

                Invoke((MethodInvoker) delegate
                {
                    if (jobCntAll == 0)
                    {
                        label2.Text = Resources.Wait_backgroundWorker1_DoWork_처리_중____;
                        label1.Text = "";

                        progressBar1.Style = ProgressBarStyle.Marquee;
                    }
                    else
                    {
                        label2.Text = Resources.Wait_backgroundWorker1_DoWork_처리_중____ +
                                      (jobCntAll - jobCntRemain).ToString() + " / " + jobCntAll;

                        label1.Text = string.Format("{0}%", (int) ((jobCntAll - jobCntRemain) * 100.0 / jobCntAll));

                        progressBar1.Style = ProgressBarStyle.Continuous;
                        progressBar1.Maximum = jobCntAll;
                        progressBar1.Value = jobCntAll - jobCntRemain;
                    }
                });

                // Reads the shared fields once, so the estimate and the UI delegate below use the
                // same pair even if another thread changes them.
                var cp = currentProc;
                var ca = currentAll;

                if (cp == 0)
                {
                    estimatedEndTime = DateTime.MaxValue;
                    estimatedRemainSec = 0;
                    estimatedRemain = TimeSpan.MaxValue;
                }
                else
                {
                    // The clock restarts whenever the total or the remaining job count changes, so
                    // the estimate only measures the current pass.
                    if (prevCntAll != ca)
                    {
                        prevCntAll = ca;
                        startTime = DateTime.Now;
                    }

                    if (prevjobCntRemain != jobCntRemain)
                    {
                        prevjobCntRemain = jobCntRemain;
                        startTime = DateTime.Now;
                    }
                    var pt = DateTime.Now.Subtract(startTime).TotalMilliseconds;
                    // Linear extrapolation: with 2000 ms elapsed and cp=25 of ca=100, the end is
                    // start + 8000 ms, leaving about 6 s.
                    estimatedEndTime = startTime.AddMilliseconds(pt * ca / cp);
                    estimatedRemainSec = estimatedEndTime.Subtract(DateTime.Now).TotalSeconds;

                    // Adding 1 before truncating keeps a running job from showing zero; 5.3 s left
                    // displays as 6 s.
                    estimatedRemain = new TimeSpan(0, 0, (int) (estimatedRemainSec + 1));
                }

                Invoke((MethodInvoker) delegate
                {
                    if (cp == 0)
                    {
                        labelTimeLeft.Visible = false;
                        labelProcess.Visible = false;

                        label4.Text = "";
                        label5.Text = "";

                        progressBar2.Style = ProgressBarStyle.Marquee;
                    }
                    else
                    {
                        labelTimeLeft.Visible = true;
                        labelProcess.Visible = true;

                        label5.Text = string.Format("{0}", estimatedRemain);
                        label4.Text = string.Format("{0}%", (int) (cp * 100.0 / ca));

                        progressBar2.Style = ProgressBarStyle.Continuous;
                        progressBar2.Maximum = ca;

                        // ProgressBar.Value throws outside Minimum..Maximum, so cp is clamped in
                        // case it exceeds ca.
                        var v = cp;
                        if (v < progressBar2.Minimum) v = progressBar2.Minimum;
                        if (v > progressBar2.Maximum) v = progressBar2.Maximum;
                        progressBar2.Value = v;
                    }

                    if (Msg != "") label3.Text = Msg;

                    Refresh();
                });

                Thread.Sleep(100);
            }

            // Disables the cancel timer so it cannot later close the form or disconnect after a
            // normal finish.
            Invoke((MethodInvoker) delegate
            {
                Msg = "";
                tm.Enabled = false;
                Close();
            });
        }

        private void Wait_Load(object sender, EventArgs e)
        {
            label3.Text = Resources.Wait_Wait_Load_잠시_기다려_주세요;

            // Seeds the count before the worker starts, so the first pass already has a
            // denominator.
            jobCntAll = Program.main.cmd.RemainCommand();
            backgroundWorker1.RunWorkerAsync();
        }

        private void Wait_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Gives the cancel request a 5-second grace period before timerExpire forces the form
            // closed.
            tm.Interval = 5000;
            tm.Enabled = true;
            // Attached once, however often the button is clicked.
            tm.Tick -= timerExpire;
            tm.Tick += timerExpire;

            Msg = Resources.Wait_button1_Click_취소_하는_중___;
            Program.main.cmd.CancelJob();
        }

        /// <summary>
        /// Runs if the worker has not closed the form within the grace period after cancelling; it
        /// closes the form and then drops the connection.
        /// </summary>
        private void timerExpire(object sender, EventArgs e)
        {
            tm.Enabled = false;

            Close();

            Program.main.Disconnect();
        }
    }
}
