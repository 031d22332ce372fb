using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ClosedXML.Excel;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace belratec.Tests
{
    public class RecordTests
    {
        /// <summary>
        /// Connects and opens round 1 of string 1 from its round pane, records downloaded.
        /// </summary>
        internal static RecStringIm OpenRecords(out Form1 form)
        {
            var rounds = RoundTests.OpenRounds(out form);
            RoundTests.Select(RoundTests.Grid(rounds, "dataGridViewRound"), 2);
            Harness.Ui(() => Harness.Click(rounds, "toolStripButton3_Click"));
            Harness.Idle(form);
            return form.RecLists.Single();
        }

        internal static Color RowColour(DataGridView grid, int row) => Harness.Ui(() =>
        {
            var unused = grid.Rows[row].Cells["Time"].FormattedValue;
            return grid.Rows[row].DefaultCellStyle.BackColor;
        });

        /// <summary>
        /// Moves the mouse over the first point of a chart's first series and returns the text of
        /// the tooltip that shows; then moves it off every point, where the tip must be gone.
        /// </summary>
        internal static string Hover(Chart chart, string handler, Control pane)
        {
            return Harness.Ui(() =>
            {
                chart.HitTest(0, 0, false, ChartElementType.DataPoint);
                var at = chart.Series[0].Points.OrderBy(p => p.XValue).First();
                var hit = chart.HitTest((int)Math.Round(GetPosition(at).X), (int)Math.Round(GetPosition(at).Y), false, ChartElementType.DataPoint);
                Assert.Same(at, hit[0].Object);
                var move = pane.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                move.Invoke(pane, new object[] { chart, new MouseEventArgs(MouseButtons.None, 0, (int)Math.Round(GetPosition(at).X), (int)Math.Round(GetPosition(at).Y), 0) });
                var window = Harness.Field<Control>(Harness.Field<CustomizedToolTip>(pane, "_myToolTip"), "tooltip_window");
                var text = window.Visible ? window.Text : null;
                move.Invoke(pane, new object[] { chart, new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0) });
                Assert.False(window.Visible);
                return text;
            });
        }

        private static PointF GetPosition(DataPoint point) =>
            (PointF)typeof(DataPoint).GetField("Position", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(point);

        /// <summary>
        /// The records grid colours pass, warning and fail rows, and a confirmed delete
        /// removes the record on the analyzer and in the grid.
        /// </summary>
        [Fact]
        public void RecordsColouredAndDeleted()
        {
            var records = OpenRecords(out var form);
            var grid = RoundTests.Grid(records, "dataGridViewRound");
            Assert.Equal(8, Harness.Ui(() => grid.Rows.Count));
            Assert.Equal(DrawUtil.Blend(Color.Green, Color.White, 85), RowColour(grid, 0));
            Assert.Equal(DrawUtil.Blend(Color.Orange, Color.White, 85), RowColour(grid, 2));
            Assert.Equal(DrawUtil.Blend(Color.Red, Color.White, 85), RowColour(grid, 4));
            Assert.Equal(DrawUtil.Blend(Color.Orange, Color.White, 85), RowColour(grid, 6));
            RoundTests.Select(grid, 4);
            RoundTests.Confirm(records, "toolStripButtonDelete_Click", "Delete record");
            Harness.Idle(form);
            Assert.Equal(7, Harness.Ui(() => grid.Rows.Count));
            Assert.False(Harness.Ui(() => grid.Columns["DevSerialNum"].Visible));
            Assert.DoesNotContain(Harness.Analyzer.Memory.String(1).Rounds.Single(r => r.Idx == 1).Cells, c => c.Idx == 5);
            Harness.Close(form);
        }

        /// <summary>
        /// The chart has a line per area bound to the cells, the limit bands and labels, and
        /// hovering a point shows that cell's reading.
        /// </summary>
        [Fact]
        public void ChartShowsCellsAndTooltip()
        {
            var records = OpenRecords(out var form);
            var chart = Harness.Field<Chart>(records, "chartRound");
            Harness.Ui(() => Harness.Field<TabControl>(records, "tabControl1").SelectedIndex = 1);
            Assert.Equal(new[] { "Pass", "Warn", "Fail" }, chart.ChartAreas[0].AxisY2.CustomLabels.Take(3).Select(l => l.Text));
            Assert.Equal(new double[] { 0, 6000, 9000 }, chart.ChartAreas[0].AxisY2.StripLines.Take(3).Select(s => s.IntervalOffset));
            var tip = Hover(chart, "chartRound_MouseMove", records);
            Assert.Equal(8, chart.Series[1].Points.Count);
            Assert.StartsWith("Cell 1\r\n4.300mΩ / 12.550V / 25.1℃", tip);
            Harness.Close(form);
        }

        /// <summary>
        /// The sort menu orders by impedance (highest first) and by voltage (lowest first).
        /// </summary>
        [Fact]
        public void SortMenu()
        {
            var records = OpenRecords(out var form);
            var grid = RoundTests.Grid(records, "dataGridViewRound");
            Harness.Ui(() => Harness.Click(records, "임피던스ToolStripMenuItem_Click"));
            Assert.Equal(5L, Harness.Ui(() => grid.Rows[0].Cells["CellIdx"].Value));
            Harness.Ui(() => Harness.Click(records, "전압ToolStripMenuItem_Click"));
            Assert.Equal(7L, Harness.Ui(() => grid.Rows[0].Cells["CellIdx"].Value));
            Harness.Close(form);
        }

        /// <summary>
        /// The round sheet export and the chart capture write their files where the save
        /// dialog says.
        /// </summary>
        [Fact]
        public void ExportRoundSheetAndCaptureChart()
        {
            var records = OpenRecords(out var form);
            var sheet = Path.Combine(Harness.DataDir, "round.xlsx");
            var click = Harness.Begin(() => Harness.Click(records, "toolStripButton4_Click"));
            Assert.StartsWith("[Slot]_1.Bank A_1_", Harness.SaveAs(sheet));
            Harness.End(click);
            using (var book = new XLWorkbook(sheet))
            {
                Assert.Equal(": 1 pcs", book.Worksheet("1").Cell("G5").GetString());
            }
            RoundTests.ExportFails(records);

            Harness.Ui(() => Harness.Field<TabControl>(records, "tabControl1").SelectedIndex = 1);
            var picture = Path.Combine(Harness.DataDir, "chart.png");
            click = Harness.Begin(() => Harness.Click(records, "toolStripButton5_Click"));
            Assert.Matches(@"^\[SlotChart\]_Bank A_1_\d{6}_\d{6}\.png$", Harness.SaveAs(picture));
            Harness.End(click);
            using (var image = new Bitmap(picture))
            {
                Assert.True(image.Width > 100 && image.Height > 100);
            }
            Harness.Close(form);
        }

        /// <summary>
        /// The report shows user, place, the counts and the averages of the round's records;
        /// the untouched comment placeholder counts as no comment.
        /// </summary>
        [Fact]
        public void ReportCountsRecords()
        {
            var records = OpenRecords(out var form);
            Harness.Ui(() =>
            {
                Harness.Field<TextBox>(records, "textBox2").Text = "Kim";
                Harness.Field<TextBox>(records, "textBox1").Text = "Site 7";
                Harness.Click(records, "button1_Click");
            });
            var report = Harness.Ui(() => Harness.Field<ReportViewer>(records, "reportViewer1").RenderedText);
            foreach (var line in new[] { "User: Kim", "Place: Site 7", "Comment: " + Environment.NewLine, "Pass: 5", "Warning: 2", "Fail: 1", "Average impedance (µΩ): 5562", "Average voltage (mV): 12131" })
            {
                Assert.Contains(line, report);
            }
            Assert.Contains("5 | 9.700mΩ | 12.350V", report);
            Harness.Close(form);
        }
    }
}
