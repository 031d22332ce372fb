using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace belratec.Tests
{
    public class BluetoothTests : IDisposable
    {
        public BluetoothTests()
        {
            var port = Harness.Analyzer.Port;
            Environment.SetEnvironmentVariable("BT_ANALYZERS",
                $"DALNELOR-01,classic,127.0.0.1:{port};ZENVOVAN-LE,le,127.0.0.1:{port};Headset,classic,127.0.0.1:{port};DALNELOR-Off,classic,127.0.0.1:1");
        }

        public void Dispose() => Environment.SetEnvironmentVariable("BT_ANALYZERS", null);

        private static ListBox List(Form1 form) => Harness.Field<ListBox>(form.ConnectDock, "listBox1");

        private static string[] Listed(Form1 form) => Harness.Ui(() => List(form).Items.Cast<BluetoothDevice>().Select(d => d.Name).OrderBy(n => n).ToArray());

        /// <summary>
        /// Opens the window and waits until discovery and the LE watcher have listed the
        /// analyzers; the list is bound to the connect pane, so it may change on its thread only.
        /// </summary>
        private static Form1 Discover()
        {
            Control.CheckForIllegalCrossThreadCalls = true;
            var form = Harness.Open();
            Harness.WaitUntil(() => form.cmd.BtManager.DeviceList.Count == 3);
            Control.CheckForIllegalCrossThreadCalls = false;
            Harness.Ui(() => Harness.Click(form.ConnectDock, "toolStripButton4_Click"));
            return form;
        }

        private static void Connect(Form1 form, string name)
        {
            var serial = Harness.NewDevice();
            Harness.Ui(() =>
            {
                List(form).SelectedItem = List(form).Items.Cast<BluetoothDevice>().Single(d => d.Name == name);
                Harness.Click(form.ConnectDock, "toolStripButton5_Click");
            });
            Harness.WaitUntil(() => form.cmd.CurrentDevSerialNum == serial);
            Harness.Idle(form);
        }

        /// <summary>
        /// Discovery lists the classic analyzers and the LE one (not the headset);
        /// connecting pairs and reaches the string list, an online session works, and after
        /// Disconnect the list fills again.
        /// </summary>
        [Fact]
        public void ClassicAnalyzerListedPairedAndConnected()
        {
            var form = Discover();
            Assert.Equal(new[] { "DALNELOR-01", "DALNELOR-Off", "ZENVOVAN-LE" }, Listed(form));
            Assert.NotNull(form.cmd.BtManager.DeviceList.Single(d => d.Name == "ZENVOVAN-LE").Ble);
            Connect(form, "DALNELOR-01");
            Assert.Contains(new InTheHand.Net.Sockets.BluetoothClient().PairedDevices, d => d.DeviceName == "DALNELOR-01");
            Assert.Equal(2, Harness.Ui(() => RoundTests.Grid(form.StringList, "dataGridView1").Rows.Count));
            Harness.Ui(() => form.ShowRoundList(1, "Bank A", true));
            Harness.Idle(form);
            Assert.Equal(3, Harness.Ui(() => RoundTests.Grid(form.RoundLists.Single(), "dataGridViewRound").Rows.Count));

            Harness.Ui(() => Harness.Click(form, "ToolStripConnect_Click"));
            Assert.False(form.cmd.IsOnline);
            Harness.WaitUntil(() => form.cmd.BtManager.DeviceList.Count == 3);
            Harness.Close(form);
        }

        /// <summary>
        /// The LE analyzer connects through its GATT serial service and an online session
        /// works through it.
        /// </summary>
        [Fact]
        public void LeAnalyzerConnected()
        {
            var form = Discover();
            Connect(form, "ZENVOVAN-LE");
            Assert.Equal(2, Harness.Ui(() => RoundTests.Grid(form.StringList, "dataGridView1").Rows.Count));
            Harness.Ui(() => form.ShowRoundList(2, "Bank B", true));
            Harness.Idle(form);
            Assert.Equal(2, Harness.Ui(() => RoundTests.Grid(form.RoundLists.Single(), "dataGridViewRound").Rows.Count));
            Harness.Ui(() => Harness.Click(form, "ToolStripConnect_Click"));
            Harness.Close(form);
        }

        /// <summary>
        /// The LE link's stream reads and sends at the offset it is given.
        /// </summary>
        [Fact]
        public void LeStreamKeepsOffsets()
        {
            var stream = new BluetoothLE.QueueStream();
            var buffer = new byte[5];
            stream.Recv(new byte[] { 1, 2, 3 }, 0, 3);
            Assert.Equal(3, stream.Read(buffer, 2, 3));
            Assert.Equal(new byte[] { 0, 0, 1, 2, 3 }, buffer);
            stream.Write(new byte[] { 4, 5 }, 0, 2);
            Assert.Equal(2, stream.Send(buffer, 3, 2));
            Assert.Equal(new byte[] { 0, 0, 1, 4, 5 }, buffer);
        }

        /// <summary>
        /// An analyzer that cannot be reached shows the failure message.
        /// </summary>
        [Fact]
        public void FailedConnectionShowsMessage()
        {
            var form = Discover();
            var click = Harness.Begin(() =>
            {
                List(form).SelectedItem = List(form).Items.Cast<BluetoothDevice>().Single(d => d.Name == "DALNELOR-Off");
                Harness.Click(form.ConnectDock, "toolStripButton5_Click");
            });
            Assert.Equal("Failed to connect.", Harness.Answer(null));
            Harness.End(click);
            Assert.False(form.cmd.IsOnline);
            Harness.Close(form);
        }
    }
}
