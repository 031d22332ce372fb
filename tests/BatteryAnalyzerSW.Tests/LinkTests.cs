using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace belratec.Tests
{
    public class LinkTests
    {
        private const string MeterReply = "\"RECLIST\",2,\"C1\",\"3.512m\\u03a9\",\"12.61V\",\"25.3\\u2103\",\"24/03/06 14:00:00\",\"C2\",\"1.2.3m\\u03a9\",\"12.55V\",\"25.5\\u2103\",\"24/03/06 14:05:00\"";

        /// <summary>
        /// A reply goes to the sync of the command it answers, in SCPI's short or long form;
        /// the unit texts are read from it and an entry with a malformed number is dropped.
        /// </summary>
        [Fact]
        public void RepliesMatchShortAndLongForms()
        {
            var form = Harness.Open();
            form.cmd.CurrentDevSerialNum = "MATCH";
            form.cmd.HandleReply("MEM:DATA:REC:MET:IM?", MeterReply);
            var records = Harness.Db(db => db.BRecIm.Where(r => r.DevSerialNum == "MATCH" && r.StringIdx == 0).OrderBy(r => r.CellIdx).ToList());
            Assert.Equal(new long[] { 1 }, records.Select(r => r.CellIdx));
            Assert.Equal(3512, records[0].ImMicro);
            Assert.Equal("3.512mΩ", records[0].Impedance);

            form.cmd.HandleReply("MEMory:DATA:REC:METer:VA?", "\"VALIST\",1,\"R4\",\"DCV\",\"12.50V\",\"1.500A\",\"24/03/06 14:10:00\"");
            form.cmd.HandleReply("MEMORY:DATA:REC:METER:IMPEDANCE?", "\"RECLIST\",0");
            Assert.Equal(0, Harness.Db(db => db.BRecIm.Count(r => r.DevSerialNum == "MATCH")));
            Assert.Equal(12500, Harness.Db(db => db.BRecVa.Single(r => r.DevSerialNum == "MATCH").MainMilli));
            Harness.Close(form);
        }

        /// <summary>
        /// A query whose reply never comes is given up, and the next command still goes out.
        /// </summary>
        [Fact]
        public void SilentAnalyzerTimesOut()
        {
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            Environment.SetEnvironmentVariable("BT_ANALYZERS", "DALNELOR-Silent,classic,127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
            try
            {
                var form = Harness.Open();
                var device = new InTheHand.Net.Sockets.BluetoothClient().DiscoverDevices()[0];
                Assert.True(form.cmd.ConnetDevice(new BluetoothDevice { Name = device.DeviceName, Bl = device }));
                var link = silent.AcceptTcpClient();
                form.cmd.ReplyTimeoutMs = 500;
                form.cmd.SendCommand("MEMory:DATA:STRing?\r\n");
                form.cmd.SendCommand("SYSTem:TIME 1,2,3\r\n");
                Harness.WaitUntil(() => link.Available >= 40, 3000);
                Harness.Idle(form);
                var sent = new byte[link.Available];
                link.GetStream().Read(sent, 0, sent.Length);
                Assert.Equal("MEMory:DATA:STRing?\r\nSYSTem:TIME 1,2,3\r\n", System.Text.Encoding.ASCII.GetString(sent));
                Assert.Empty(Harness.Db(db => db.BString.Where(s => s.DevSerialNum == "").ToList()));
                Harness.Close(form);
            }
            finally
            {
                Environment.SetEnvironmentVariable("BT_ANALYZERS", null);
                silent.Stop();
            }
        }

        /// <summary>
        /// Connecting over the serial port asks *idn?, sets the analyzer's clock and
        /// reads the string list into the database and the grid.
        /// </summary>
        [Fact]
        public void SerialConnectReadsStringList()
        {
            var form = Harness.Connect();
            var serial = form.cmd.CurrentDevSerialNum;
            Assert.True(Math.Abs((Harness.Analyzer.Memory.Now - DateTime.Now).TotalSeconds) < 5);
            Assert.Equal(new[] { "Bank A", "Bank B 전지" }, Harness.Db(db => db.BString.Where(s => s.DevSerialNum == serial).OrderBy(s => s.StringIdx).Select(s => s.Name).ToList()));
            Assert.Equal(2, Harness.Ui(() => Harness.Field<DataGridView>(form.StringList, "dataGridView1").Rows.Count));
            Harness.Close(form);
        }

        /// <summary>
        /// The Wait window shows while commands are pending, and its cancel drops the queue.
        /// </summary>
        [Fact]
        public void WaitWindowCancelDropsQueue()
        {
            var form = Harness.Connect();
            for (int i = 0; i < 200; i++)
            {
                form.cmd.SendCommand("MEMory:DATA:REC:STRing:IM? 1,1\r\n");
            }
            Harness.WaitUntil(() => Harness.Ui(() => form.WaitWin.Visible));
            Assert.StartsWith("Processing... ", Harness.Ui(() => Harness.Field<Label>(form.WaitWin, "label2").Text));
            Harness.Ui(() => Harness.Click(form.WaitWin, "button1_Click"));
            Harness.Idle(form);
            Assert.True(form.cmd.TxQueLen() == 0);
            Assert.InRange(Harness.Received("MEMory:DATA:REC:STRing:IM? 1,1"), 1, 150);
            Harness.Close(form);
        }

        /// <summary>
        /// Disconnect closes the panes, shows a fresh connect pane and closes the link.
        /// </summary>
        [Fact]
        public void DisconnectShowsConnectPane()
        {
            var form = Harness.Connect();
            var oldPane = form.ConnectDock;
            Harness.Ui(() => Harness.Click(form, "ToolStripConnect_Click"));
            Assert.False(form.cmd.IsOnline);
            Assert.Equal("Battery Analyzer PC S/W", Harness.Ui(() => form.Text));
            Assert.NotSame(oldPane, form.ConnectDock);
            Assert.True(Harness.Ui(() => form.ConnectDock.Visible && form.StringList.IsDisposed == false && !form.StringList.Visible));
            Harness.Close(form);
        }
    }
}
