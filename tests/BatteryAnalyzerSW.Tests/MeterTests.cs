/*
 * Drives the meter pane of a connected window from start to end. It opens the pane from the main
 * toolbar and checks that both record grids hold two rows. It exports the workbook and reads it
 * back. It then deletes one row from each grid and clears both lists, each through a confirmed
 * prompt. The clears are checked in the simulated analyzer's memory as well as in the grids.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace belratec.Tests
{
    public class MeterTests
    {
        /// <summary>
        /// The meter pane reads both record lists, deletes and clears each list once
        /// confirmed, and exports the meter workbook.
        /// </summary>
        [Fact]
        public void MeterRecordsDeleteClearAndExport()
        {
            var form = Harness.Connect();
            Harness.Ui(() => Harness.Click(form, "ToolStripButton5_Click"));
            Harness.Idle(form);
            var meter = form.RecMeterIm;
            var im = RoundTests.Grid(meter, "dataGridViewMetIm");
            var va = RoundTests.Grid(meter, "dataGridViewMetVa");
            Assert.Equal(2, Harness.Ui(() => im.Rows.Count));
            Assert.Equal(2, Harness.Ui(() => va.Rows.Count));

            var sheet = Path.Combine(Harness.DataDir, "meter.xlsx");
            // The export click waits on its save dialog, so the click is started with Begin,
            // SaveAs answers the dialog, and End waits for the click to return.
            var click = Harness.Begin(() => Harness.Click(meter, "toolStripButton1_Click"));
            Harness.SaveAs(sheet);
            Harness.End(click);
            using (var book = new XLWorkbook(sheet))
            {
                // The V·A sheet comes before the impedance sheet, and only these two sheets may
                // exist.
                Assert.Equal(new[] { "Meter - V·A", "Meter - Impedance" }, book.Worksheets.Select(w => w.Name));
                Assert.Contains("230.1V", book.Worksheet("Meter - V·A").CellsUsed().Select(c => c.GetString()));
            }

            // Row 0 of the impedance grid and row 1 of the V·A grid are deleted, which leaves one
            // row in each.
            RoundTests.Select(im, 0);
            RoundTests.Confirm(meter, "toolStripButtonDelete_Click", "Delete record");
            RoundTests.Select(va, 1);
            RoundTests.Confirm(meter, "toolStripButton2_Click", "Delete record");
            Harness.Idle(form);
            Assert.Equal(1, Harness.Ui(() => im.Rows.Count));
            Assert.Equal(1, Harness.Ui(() => va.Rows.Count));

            // Both clear buttons use the same "Delete record" prompt as the single deletes.
            RoundTests.Confirm(meter, "toolStripButton5_Click", "Delete record");
            RoundTests.Confirm(meter, "toolStripButton3_Click", "Delete record");
            Harness.Idle(form);
            Assert.Empty(Harness.Analyzer.Memory.MeterIm);
            Assert.Empty(Harness.Analyzer.Memory.MeterVa);
            Assert.Equal(0, Harness.Ui(() => im.Rows.Count + va.Rows.Count));
            Harness.Close(form);
        }
    }
}
