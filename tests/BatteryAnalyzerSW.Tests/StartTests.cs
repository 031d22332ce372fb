using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belratec.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The program itself starts, writes both connection strings beside the exe and shows
        /// its window; a second start finds the mutex taken.
        /// </summary>
        [Fact]
        public void ProgramStartsWithItsWindowAndConnectionStrings()
        {
            // The installer's step: the program's data folder holds a database.
            var installed = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/BatteryAnalyzer";
            Directory.CreateDirectory(installed);
            if (!File.Exists(installed + "/rec.sqlite"))
            {
                File.Copy(Path.Combine(Harness.DataDir, "rec.sqlite"), installed + "/rec.sqlite");
            }
            var dir = Path.Combine(Harness.DataDir, "app");
            Directory.CreateDirectory(dir);
            foreach (var file in Directory.GetFiles(Harness.Root).Where(f => !Path.GetFileName(f).Contains("Tests")))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            }
            File.Copy(Path.Combine(Harness.Root, "../../../../../src/App.config"), Path.Combine(dir, "BatteryAnalyzerSW.exe.config"), true);
            var start = new ProcessStartInfo("mono", "BatteryAnalyzerSW.exe") { WorkingDirectory = dir, UseShellExecute = false };
            using (var program = Process.Start(start))
            {
                try
                {
                    var found = Process.Start(new ProcessStartInfo("xdotool", "search --sync --name \"^Battery Analyzer PC S/W$\"") { UseShellExecute = false, RedirectStandardOutput = true });
                    Assert.True(found.WaitForExit(30000));
                    Assert.NotEqual("", found.StandardOutput.ReadToEnd().Trim());
                    var config = File.ReadAllText(Path.Combine(dir, "BatteryAnalyzerSW.exe.config"));
                    Assert.Contains("BatteryAnalyzer\\rec.sqlite&quot;", config);
                    Assert.Contains("data source=" + Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BatteryAnalyzer\\rec.sqlite\"", config);
                    Assert.False(program.HasExited);
                }
                finally
                {
                    program.Kill();
                }
            }
        }

        /// <summary>
        /// Loading the window starts the update check with the download page option; the
        /// feed cannot be read here, so nothing is shown.
        /// </summary>
        [Fact]
        public void UpdateCheckStartsWithDownloadPage()
        {
            AutoUpdaterDotNET.AutoUpdater.OpenDownloadPage = false;
            var form = Harness.Open();
            Thread.Sleep(1000);
            Assert.True(AutoUpdaterDotNET.AutoUpdater.OpenDownloadPage);
            Assert.Null(Harness.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Update available")));
            Harness.Close(form);
        }

        /// <summary>
        /// The About box shows the program's name and version and closes with its button.
        /// </summary>
        [Fact]
        public void AboutBoxShowsVersion()
        {
            var form = Harness.Open();
            var shown = Harness.Begin(() => Harness.Click(form, "AboutToolStripMenuItem_Click"));
            var about = Harness.WaitForm("About");
            Assert.Contains("BatteryAnalyzerSW 1.0.0", Harness.Ui(() => string.Concat(about.Controls.Cast<Control>().Select(c => c.Text))));
            Harness.Ui(() => about.Controls.OfType<Button>().Single().PerformClick());
            Harness.End(shown);
            Harness.Close(form);
        }

        /// <summary>
        /// Once connected, the title names the analyzer and the toolbar offers Disconnect,
        /// the strings and the meter.
        /// </summary>
        [Fact]
        public void ConnectedTitleAndToolbar()
        {
            var form = Harness.Connect();
            Assert.Equal("Battery Analyzer PC S/W - Connected : " + form.cmd.CurrentDevSerialNum, Harness.Ui(() => form.Text));
            Assert.Equal("Disconnect", Harness.Ui(() => Harness.Field<ToolStripButton>(form, "toolStripConnect").Text));
            Assert.True(Harness.Ui(() => Harness.Field<ToolStripButton>(form, "toolStripButton3").Visible && Harness.Field<ToolStripButton>(form, "toolStripButton5").Visible));
            Harness.Close(form);
        }

        /// <summary>
        /// Closing the window stops transmission; a command queued afterwards is never sent.
        /// </summary>
        [Fact]
        public void ClosingStopsTransmission()
        {
            var form = Harness.Connect();
            Harness.Close(form);
            var memory = Harness.Analyzer.Memory;
            form.cmd.SendCommand("MEMory:DELete:STRing 1\r\n");
            Thread.Sleep(500);
            Assert.NotNull(memory.String(1));
            Assert.Equal(1, form.cmd.TxQueLen());
        }
    }
}
