using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ClosedXML.Excel;
using Xunit;

namespace belratec.Tests
{
    public class CellTests
    {
        /// <summary>
        /// One cell across rounds: the grid with its colours, one chart point per round with
        /// its tooltip, the sort menu, the export and the chart capture.
        /// </summary>
        [Fact]
        public void CellHistory()
        {
            var rounds = RoundTests.OpenRounds(out var form);
            Harness.Ui(() => Harness.Click(rounds, "toolStripButtonUpdateAllRound_Click"));
            Harness.Idle(form);
            // A stored time finer than the chart's millisecond still finds its record.
            Harness.Db(db =>
            {
                // Adding 3000 ticks puts 0.3 ms onto the time of round 1's cell 3 record, which is
                // less than one chart millisecond.
                db.BRecIm.Single(r => r.DevSerialNum == form.cmd.CurrentDevSerialNum && r.StringIdx == 1 && r.RoundIdx == 1 && r.CellIdx == 3).Time += TimeSpan.FromTicks(3000);
                return db.SaveChanges();
            });
            Harness.Ui(() => form.ShowRecImCellList(1, "Bank A", 3, false));
            var cell = form.RecCellLists.Single();
            var grid = RoundTests.Grid(cell, "dataGridViewCell");
            Assert.Equal(new long[] { 1, 2, 3 }, Harness.Ui(() => grid.Rows.Cast<DataGridViewRow>().Select(r => ((DB.BRecIm)r.DataBoundItem).RoundIdx).ToArray()));
            // Row 0 holds round 1 and row 2 holds round 3. Each expected colour is a status colour
            // blended with white at 85.
            Assert.Equal(DrawUtil.Blend(Color.Orange, Color.White, 85), RecordTests.RowColour(grid, 0));
            Assert.Equal(DrawUtil.Blend(Color.Green, Color.White, 85), RecordTests.RowColour(grid, 2));

            Harness.Ui(() => Harness.Click(cell, "임피던스ToolStripMenuItem_Click"));
            // After the impedance sort, the first row holds 6800 in ImMicro, the same value that
            // the tooltip below shows as 6.800mΩ.
            Assert.Equal(6800L, Harness.Ui(() => grid.Rows[0].Cells["ImMicro"].Value));

            Harness.Ui(() => Harness.Field<TabControl>(cell, "tabControl1").SelectedIndex = 1);
            var chart = Harness.Field<Chart>(cell, "chartCell");
            Assert.StartsWith("Round 1\r\n6.800mΩ / 12.450V", RecordTests.Hover(chart, "chartCell_MouseMove", cell));
            Assert.Equal(3, chart.Series[0].Points.Count);

            var sheet = Path.Combine(Harness.DataDir, "cell.xlsx");
            // Begin leaves the test thread free to fill in the save dialog. End then waits until
            // the handler has returned.
            var click = Harness.Begin(() => Harness.Click(cell, "toolStripButton4_Click"));
            Harness.SaveAs(sheet);
            Harness.End(click);
            using (var book = new XLWorkbook(sheet))
            {
                Assert.Equal(": Bank A", book.Worksheet("3 Cell").Cell("C3").GetString());
            }
            var picture = Path.Combine(Harness.DataDir, "cell.png");
            click = Harness.Begin(() => Harness.Click(cell, "toolStripButton1_Click"));
            // The file name that the dialog suggests starts with the string name and cell index.
            Assert.StartsWith("[CellChart]_Bank A_3_", Harness.SaveAs(picture));
            Harness.End(click);
            Assert.True(new FileInfo(picture).Length > 1000);
            RoundTests.ExportFails(cell);

            // The query goes through the command queue, so Idle must wait for its reply before the
            // column is checked.
            Harness.Ui(() => form.cmd.SendCommand("MEMory:DATA:REC:STRing:IM? 1,2\r\n"));
            Harness.Idle(form);
            Assert.False(Harness.Ui(() => grid.Columns["ImMicro"].Visible));
            Harness.Close(form);
        }
    }
}
