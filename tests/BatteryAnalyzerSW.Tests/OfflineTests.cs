using System.IO;
using System.Linq;
using System.Windows.Forms;
using Analyzer;
using belratec.DB;
using Xunit;

namespace belratec.Tests
{
    public class OfflineTests
    {
        /// <summary>
        /// Fills the database for a device the way an online session does, through the syncs of
        /// the analyzer's replies: the string list, string 1's rounds, round 1's records and the
        /// meter records. Round 2 is never downloaded.
        /// </summary>
        internal static string Cache(Form1 form)
        {
            var memory = Memory.Load(Path.Combine(Harness.Root, "sample.dat"));
            form.cmd.CurrentDevSerialNum = memory.Serial = "OFF-" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            DBManager.SyncBString(memory.Execute("MEMory:DATA:STRing?"));
            DBManager.SyncBRound(memory.Execute("MEMory:DATA:ROUNd? 1"), 1);
            DBManager.SyncRecStrIm(memory.Execute("MEMory:DATA:REC:STRing:IM? 1,1"), 1, 1, 8);
            DBManager.SyncRecMeterIm(memory.Execute("MEMory:DATA:REC:METer:IM?"), 2);
            form.cmd.CurrentDevSerialNum = "";
            return memory.Serial;
        }

        private static Form1 Reopen(Form1 form, string serial)
        {
            Harness.Close(form);
            form = Harness.Open();
            var cached = Harness.Field<ListBox>(form.ConnectDock, "listBox2");
            Harness.Ui(() => cached.SelectedItem = serial);
            Assert.Equal(serial, Harness.Ui(() => cached.SelectedItem));
            return form;
        }

        /// <summary>
        /// A cached device is reviewed offline: its strings, the rounds with records
        /// downloaded, the "no cached data" message for the others, and the meter records.
        /// </summary>
        [Fact]
        public void OfflineReview()
        {
            var form = Harness.Open();
            var serial = Cache(form);
            form = Reopen(form, serial);
            Harness.Ui(() => Harness.Click(form.ConnectDock, "toolStripButton6_Click"));
            Assert.Equal("Battery Analyzer PC S/W - Review : " + serial, Harness.Ui(() => form.Text));
            Assert.Equal("Close", Harness.Ui(() => Harness.Field<ToolStripButton>(form, "toolStripConnect").Text));
            Assert.Equal(2, Harness.Ui(() => RoundTests.Grid(form.StringList, "dataGridView1").Rows.Count));
            Assert.False(Harness.Ui(() => Harness.Field<ToolStripButton>(form.StringList, "toolStripButtonRefresh").Enabled));

            Harness.Ui(() => Harness.Click(form.StringList, "toolStripButton3_Click"));
            var rounds = form.RoundLists.Single();
            var grid = RoundTests.Grid(rounds, "dataGridViewRound");
            RoundTests.Select(grid, 1);
            var click = Harness.Begin(() => Harness.Click(rounds, "toolStripButton3_Click"));
            Assert.Equal("No cached data.", Harness.Answer(null));
            Harness.End(click);
            RoundTests.Select(grid, 2);
            Harness.Ui(() => Harness.Click(rounds, "toolStripButton3_Click"));
            Assert.Equal(8, Harness.Ui(() => RoundTests.Grid(form.RecLists.Single(), "dataGridViewRound").Rows.Count));

            Harness.Ui(() => Harness.Click(form, "ToolStripButton5_Click"));
            Assert.Equal(2, Harness.Ui(() => RoundTests.Grid(form.RecMeterIm, "dataGridViewMetIm").Rows.Count));
            Harness.Close(form);
        }

        /// <summary>
        /// A confirmed delete removes everything cached for the device and its list entry.
        /// </summary>
        [Fact]
        public void DeleteCachedDevice()
        {
            var form = Harness.Open();
            var serial = Cache(form);
            form = Reopen(form, serial);
            RoundTests.Confirm(form.ConnectDock, "toolStripButton7_Click", "Delete cache");
            Assert.Equal(0, Harness.Db(db => db.BString.Count(s => s.DevSerialNum == serial) + db.BRound.Count(r => r.DevSerialNum == serial) + db.BRecIm.Count(r => r.DevSerialNum == serial)));
            Assert.DoesNotContain(serial, Harness.Ui(() => Harness.Field<ListBox>(form.ConnectDock, "listBox2").Items.Cast<string>().ToList()));
            Harness.Close(form);
        }
    }
}
