namespace belratec.Forms
{
    partial class Wait
    {
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar progressBar2;
        public System.Windows.Forms.Label labelTimeLeft;
        public System.Windows.Forms.Label labelProcess;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Timer timer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Wait));
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            panel2 = new System.Windows.Forms.Panel();
            label5 = new System.Windows.Forms.Label();
            labelProcess = new System.Windows.Forms.Label();
            labelTimeLeft = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            progressBar2 = new System.Windows.Forms.ProgressBar();
            label3 = new System.Windows.Forms.Label();
            button1 = new System.Windows.Forms.Button();
            timer1 = new System.Windows.Forms.Timer(components);
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();

            backgroundWorker1.DoWork += backgroundWorker1_DoWork;

            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(progressBar1);
            panel1.Name = "panel1";

            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";

            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            resources.ApplyResources(progressBar1, "progressBar1");
            progressBar1.Name = "progressBar1";

            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(label5);
            panel2.Controls.Add(labelProcess);
            panel2.Controls.Add(labelTimeLeft);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(progressBar2);
            panel2.Name = "panel2";

            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";

            resources.ApplyResources(labelProcess, "labelProcess");
            labelProcess.BackColor = System.Drawing.Color.Transparent;
            labelProcess.Name = "labelProcess";

            resources.ApplyResources(labelTimeLeft, "labelTimeLeft");
            labelTimeLeft.BackColor = System.Drawing.Color.Transparent;
            labelTimeLeft.Name = "labelTimeLeft";

            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";

            resources.ApplyResources(progressBar2, "progressBar2");
            progressBar2.Name = "progressBar2";

            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";

            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(button1);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Controls.Add(label3);
            DoubleBuffered = true;
            Name = "Wait";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            FormClosed += Wait_FormClosed;
            Load += Wait_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
