/*
 * Drives a string's round pane on a connected analyzer and checks what reaches the analyzer and
 * the database. OpenRounds is the shared entry point: it connects, opens the pane for string 1 and
 * waits until the rounds are in, so the tests here and RecordTests start from that state. The
 * small helpers reach private grids, handlers and the Export method by name through Harness and
 * reflection. They also answer the modal confirm or error dialogs that a click raises.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace belratec.Tests
{
    public class RoundTests
    {
        /// <summary>
        /// Connects and opens the round pane of string 1 (Bank A), rounds downloaded.
        /// </summary>
        internal static RoundList OpenRounds(out Form1 form)
        {
            form = Harness.Connect();
            // C# does not allow an out parameter inside a lambda, so the form is copied to a local
            // before the UI call captures it.
            var main = form;
            Harness.Ui(() => main.ShowRoundList(1, "Bank A", true));
            Harness.Idle(form);
            // Single also asserts that exactly one round pane is open. A pane left from an earlier
            // step would fail here.
            return form.RoundLists.Single();
        }

        internal static DataGridView Grid(Control pane, string name) => Harness.Field<DataGridView>(pane, name);

        internal static void Select(DataGridView grid, int row) => Harness.Ui(() =>
        {
            // The selection is cleared first so that only the given row is selected and handlers
            // act on that row alone.
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
        });

        internal static void Confirm(Control pane, string handler, string caption)
        {
            // The click is started with Begin so that this thread can answer the confirm dialog
            // the click raises. End is called only after the dialog is answered.
            var click = Harness.Begin(() => Harness.Click(pane, handler));
            // Answer also checks that the dialog's caption matches. A dialog with another caption
            // fails the test instead of being confirmed.
            Harness.Answer(caption, DialogResult.Yes);
            Harness.End(click);
        }

        /// <summary>
        /// Export is private, so it is found by name with reflection and called on the UI thread
        /// with the target path.
        /// </summary>
        internal static void Export(object pane, string path) => Harness.Ui(() =>
            pane.GetType().GetMethod("Export", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pane, new object[] { path }));

        /// <summary>
        /// Exports into a folder that cannot be made (a file has its name): the user is told why,
        /// and no file is written.
        /// </summary>
        internal static void ExportFails(object pane)
        {
            // rec.sqlite under DataDir is a file, so a folder of that name cannot be created and
            // the export cannot write.
            var path = Path.Combine(Harness.DataDir, "rec.sqlite", "export.xlsx");
            var export = Harness.Begin(() => Export(pane, path));
            // The message text must not be empty, so the user is told why the export failed.
            Assert.NotEmpty(Harness.Answer(null));
            Harness.End(export);
            Assert.False(File.Exists(path));
        }

        /// <summary>
        /// Download all fetches every pending round's records and the rounds turn green.
        /// </summary>
        [Fact]
        public void DownloadAllRounds()
        {
            var rounds = OpenRounds(out var form);
            Harness.Ui(() => Harness.Click(rounds, "toolStripButtonUpdateAllRound_Click"));
            Harness.Idle(form);
            // After Download all, string 1 should hold 24 records: three rounds of eight cells
            // each.
            Assert.Equal(24, Harness.Db(db => db.BRecIm.Count(r => r.DevSerialNum == form.cmd.CurrentDevSerialNum && r.StringIdx == 1)));
            // Refresh reloads the round grid so the averages and colours reflect the records just
            // downloaded.
            Harness.Ui(() => Harness.Click(rounds, "toolStripButtonRefresh_Click"));
            Harness.Idle(form);
            Harness.Ui(() =>
            {
                var row = Grid(rounds, "dataGridViewRound").Rows[1];
                Assert.NotNull(row.Cells["ImAvg"].FormattedValue);
                Assert.Equal(DrawUtil.Blend(Color.Green, Color.White, 85), row.DefaultCellStyle.BackColor);
            });
            Harness.Close(form);
        }

        /// <summary>
        /// The cell tab shows each cell's newest reading, highest impedance first, and a
        /// double-click opens that cell's history.
        /// </summary>
        [Fact]
        public void CellTabOpensHistory()
        {
            var rounds = OpenRounds(out var form);
            Harness.Ui(() => Harness.Click(rounds, "toolStripButtonUpdateAllRound_Click"));
            Harness.Idle(form);
            var cells = Grid(rounds, "dataGridViewCell");
            Harness.Ui(() => Harness.Field<TabControl>(rounds, "tabPage1").SelectedIndex = 1);
            Assert.Equal(8, Harness.Ui(() => cells.Rows.Count));
            // The top row's bound item is read to check the ordering: the highest impedance is
            // cell 8, from round 3.
            var top = Harness.Ui(() => (DB.BRecIm)cells.Rows[0].DataBoundItem);
            Assert.Equal(3, top.RoundIdx);
            Assert.Equal(8, top.CellIdx);
            Select(cells, 0);
            // The handler is called with a null sender and null event arguments, so it must work
            // from the grid's current selection alone.
            Harness.Ui(() => rounds.GetType().GetMethod("dataGridViewCell_CellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rounds, new object[] { null, null }));
            Assert.Equal(108, (int)form.RecCellLists.Single().Tag);
            Harness.Close(form);
        }

        /// <summary>
        /// Deleting a round, deleting a V·A record and clearing the V·A records each go to
        /// the analyzer once confirmed, and the database follows.
        /// </summary>
        [Fact]
        public void DeleteRoundAndVaRecords()
        {
            var rounds = OpenRounds(out var form);
            var serial = form.cmd.CurrentDevSerialNum;
            // Row 1 is round 2. After it is deleted, rounds 1 and 3 remain.
            Select(Grid(rounds, "dataGridViewRound"), 1);
            Confirm(rounds, "toolStripButtonDelete_Click", "Delete slot");
            Harness.Idle(form);
            Assert.Equal(new long[] { 1, 3 }, Harness.Db(db => db.BRound.Where(r => r.DevSerialNum == serial && r.StringIdx == 1).Select(r => r.RoundIdx).OrderBy(r => r).ToList()));

            Harness.Ui(() => Harness.Field<TabControl>(rounds, "tabPage1").SelectedIndex = 2);
            Select(Grid(rounds, "dataGridViewVa"), 0);
            // The same delete button acts on the open tab. On the V·A tab it removes the selected
            // V·A record, and its dialog has its own caption.
            Confirm(rounds, "toolStripButtonDelete_Click", "Delete V·A record");
            Harness.Idle(form);
            // The analyzer's memory for string 1 drops from two V·A records to one. The database
            // is checked next.
            Assert.Equal(1, Harness.Analyzer.Memory.String(1).Va.Count);
            Assert.Equal(1, Harness.Db(db => db.BRecVa.Count(r => r.DevSerialNum == serial && r.StringIdx == 1)));

            Confirm(rounds, "toolStripButton5_Click", "Clear all V·A records");
            Harness.Idle(form);
            Assert.Equal(0, Harness.Db(db => db.BRecVa.Count(r => r.DevSerialNum == serial && r.StringIdx == 1)));
            Assert.Equal(0, Harness.Ui(() => Grid(rounds, "dataGridViewVa").Rows.Count));
            Harness.Close(form);
        }

        /// <summary>
        /// The string workbook holds the summary, the V·A sheet and a sheet per downloaded
        /// round with its pass / warning / fail results.
        /// </summary>
        [Fact]
        public void ExportStringWorkbook()
        {
            var rounds = OpenRounds(out var form);
            Harness.Ui(() => Harness.Click(rounds, "toolStripButtonUpdateAllRound_Click"));
            Harness.Idle(form);
            var path = Path.Combine(Harness.DataDir, "string.xlsx");
            Export(rounds, path);
            using (var book = new XLWorkbook(path))
            {
                // After the summary and V·A sheets, the round sheets follow with the newest round
                // first.
                Assert.Equal(new[] { "Summary", "V·A", "3", "2", "1" }, book.Worksheets.Select(w => w.Name));
                Assert.Equal("5.563mΩ", book.Worksheet("Summary").Cell("D6").GetString());
                Assert.Equal("DCV", book.Worksheet("V·A").Cell("B9").GetString());
                var first = book.Worksheet("1");
                Assert.Equal(new[] { ": 5 pcs", ": 2 pcs", ": 1 pcs" }, new[] { "G3", "G4", "G5" }.Select(c => first.Cell(c).GetString()));
                Assert.Equal("Fail", first.Cell("G16").GetString());
            }
            // The failing export is checked on the same pane after a successful one.
            ExportFails(rounds);
            Harness.Close(form);
        }
    }
}
