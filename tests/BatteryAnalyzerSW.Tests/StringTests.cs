/*
 * Exercises the string list pane of a connected main window: refresh, full sync, add, edit and
 * delete, opening a string's rounds, and export, plus one check of RawValue's packed form. A
 * handler that shows a modal dialog is started with Harness.Begin. The dialog is then filled or
 * answered from the test thread, and Harness.End waits for the handler to return. Each test
 * connects and closes its own form. Results are checked in the simulated analyzer's memory, in the
 * database through Harness.Db, and in the grid.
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
    public class StringTests
    {
        private static DataGridView Grid(Form1 form) => Harness.Field<DataGridView>(form.StringList, "dataGridView1");

        private static void Select(Form1 form, int row) => RoundTests.Select(Grid(form), row);

        /// <summary>
        /// The editor opens modally, so the caller must pass shown to Harness.End once the editor
        /// has closed; WaitForm picks the editor out by its type.
        /// </summary>
        private static Forms.StringEdit OpenEditor(Form1 form, string handler, out IAsyncResult shown)
        {
            shown = Harness.Begin(() => Harness.Click(form.StringList, handler));
            return (Forms.StringEdit)Harness.WaitForm(f => f is Forms.StringEdit);
        }

        private static void Set(Form edit, string box, string text) => Harness.Ui(() => Harness.Field<Control>(edit, box).Text = text);

        /// <summary>
        /// Returns the text of the message box that OK raises, which is either a validation error
        /// (closed with the default OK) or the confirmation prompt (answered Yes by the callers).
        /// </summary>
        private static string Ok(Form edit, DialogResult answer = DialogResult.OK, string caption = null)
        {
            var click = Harness.Begin(() => Harness.Click(edit, "buttonOk_Click"));
            var text = Harness.Answer(caption, answer);
            Harness.End(click);
            return text;
        }

        /// <summary>
        /// Refresh asks for the string list again and the grid shows what changed.
        /// </summary>
        [Fact]
        public void RefreshShowsChangedString()
        {
            var form = Harness.Connect();
            Harness.Analyzer.Memory.String(1).Name = "Renamed";
            // Setting ModTime to the memory's current time marks the string as changed, so the
            // refresh must replace the grid's old name.
            Harness.Analyzer.Memory.String(1).ModTime = Harness.Analyzer.Memory.Now;
            Harness.Ui(() => Harness.Click(form.StringList, "toolStripButtonRefresh_Click"));
            Harness.Idle(form);
            Assert.Equal("Renamed", Harness.Ui(() => Grid(form).Rows[0].Cells["Name"].Value));
            Harness.Close(form);
        }

        /// <summary>
        /// Full sync downloads every round's records and V·A records; the fully synced
        /// strings turn green and the limits show in Ω and V.
        /// </summary>
        [Fact]
        public void FullSyncDownloadsEverything()
        {
            var form = Harness.Connect();
            var serial = form.cmd.CurrentDevSerialNum;
            var click = Harness.Begin(() => Harness.Click(form.StringList, "toolStripButton1_Click"));
            Harness.Answer("Full sync", DialogResult.Yes);
            Harness.End(click);
            // A string counts as fully synced when both its impedance and its V·A transfer times
            // are later than their modification times; the wait ends once both strings meet this,
            // or after 30 seconds.
            Harness.WaitUntil(() => Harness.Received("MEMory:DATA:STRing?") >= 1 && Harness.Db(db =>
                db.BString.Count(s => s.DevSerialNum == serial && s.TransferTime > s.ModTime && s.VaTransferTime > s.VaModTime) == 2), 30000);
            Harness.Idle(form);
            // These are the totals for both strings together: 36 impedance records and 3 V·A
            // records.
            Assert.Equal(36, Harness.Db(db => db.BRecIm.Count(r => r.DevSerialNum == serial)));
            Assert.Equal(3, Harness.Db(db => db.BRecVa.Count(r => r.DevSerialNum == serial)));
            Harness.Ui(() =>
            {
                var row = Grid(form).Rows[0];
                // The impedance reference is shown in milliohms, zero-padded to two integer
                // digits. The voltage reference is shown with two decimals and a space before V.
                Assert.Equal("04.00mΩ", row.Cells["ImRef"].FormattedValue);
                Assert.Equal("12.00 V", row.Cells["VoltRef"].FormattedValue);
                Assert.NotNull(row.Cells["VaModTime"].FormattedValue);
                // The header cell is formatted as well, with row index -1.
                var header = new DataGridViewCellFormattingEventArgs(Grid(form).Columns["VaModTime"].Index, -1, "V·A modified", typeof(string), new DataGridViewCellStyle());
                // Invoke wraps any exception from the handler in a TargetInvocationException, so
                // the test goes on only if a header cell (row -1) is formatted without error.
                form.StringList.GetType().GetMethod("dataGridView1_CellFormatting", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.StringList, new object[] { Grid(form), header });
                // A green row, blended 85 toward white, marks a string whose records are all
                // downloaded.
                Assert.Equal(DrawUtil.Blend(Color.Green, Color.White, 85), row.DefaultCellStyle.BackColor);
            });
            Harness.Close(form);
        }

        /// <summary>
        /// Adding a string checks the name and the rising limits, the helper fills the upper
        /// limits, and the confirmed command creates the string on the analyzer.
        /// </summary>
        [Fact]
        public void AddStringWithChecks()
        {
            var form = Harness.Connect();
            var edit = OpenEditor(form, "toolStripButtonAdd_Click", out var shown);
            // A new string starts with 3 selected in the combo box.
            Assert.Equal(3L, Harness.Ui(() => Harness.Field<ComboBox>(edit, "comboBox1").SelectedItem));
            // Thirty-two characters is one past the 31-byte limit, so OK must refuse the name.
            Set(edit, "textBoxName", new string('x', 32));
            Assert.Equal("The name is too long (limit: 31 bytes).", Ok(edit));
            Set(edit, "textBoxName", "Bank C Ω");
            // With Up1 at 3 the impedance limits fail the rising check. The helper button then
            // fills the upper limits, setting Up2 to 8, and OK reaches the confirmation.
            Set(edit, "textBoxUp1", "3");
            Assert.Equal("The impedance values are invalid.", Ok(edit));
            Harness.Ui(() => Harness.Click(edit, "button1_Click"));
            Assert.Equal("8", Harness.Ui(() => Harness.Field<TextBox>(edit, "textBoxUp2").Text));
            Assert.Contains("String Name : Bank C Ω", Ok(edit, DialogResult.Yes, "Confirm"));
            Harness.End(shown);
            Harness.Idle(form);
            var added = Harness.Analyzer.Memory.String(3);
            Assert.Equal("Bank C Ω", added.Name);
            Assert.Equal(new long[] { 20, 4000, 6000, 8000, 12000, 10500 }, added.Limits);
            // The new string appears as a third row without a manual refresh.
            Assert.Equal(3, Harness.Ui(() => Grid(form).Rows.Count));
            Harness.Close(form);
        }

        /// <summary>
        /// Editing a string starts from its values, marks a wrong voltage red, and sends the
        /// changed limits.
        /// </summary>
        [Fact]
        public void EditStringWithColourFeedback()
        {
            var form = Harness.Connect();
            Select(form, 0);
            var edit = OpenEditor(form, "toolStripButtonEdit_Click", out var shown);
            // The editor starts from string 1's stored values; its last limit of 10500 is shown in
            // volts as 10.5.
            Assert.Equal("10.5", Harness.Ui(() => Harness.Field<TextBox>(edit, "textBoxLo").Text));
            Set(edit, "textBoxLo", "abc");
            // Text that is not a number turns the box red at once, before OK is pressed.
            Assert.Equal(DrawUtil.Blend(Color.Red, Color.White, 85), Harness.Ui(() => Harness.Field<TextBox>(edit, "textBoxLo").BackColor));
            Assert.Equal("The voltage values are invalid.", Ok(edit));
            Set(edit, "textBoxLo", "11");
            Set(edit, "textBoxModel", "RP-300");
            Harness.Ui(() => Harness.Click(edit, "button2_Click"));
            Ok(edit, DialogResult.Yes, "Confirm");
            Harness.End(shown);
            Harness.Idle(form);
            var edited = Harness.Analyzer.Memory.String(1);
            Assert.Equal("RP-300", edited.Model);
            // The voltage typed as 11 is sent in millivolts as 11000, the last limit.
            Assert.Equal(new long[] { 8, 4000, 5200, 6000, 12000, 11000 }, edited.Limits);
            Assert.Equal("RP-300", Harness.Ui(() => Grid(form).Rows[0].Cells["Model"].Value));
            Harness.Close(form);
        }

        /// <summary>
        /// A confirmed delete removes the string on the analyzer and in the database.
        /// </summary>
        [Fact]
        public void DeleteString()
        {
            var form = Harness.Connect();
            var serial = form.cmd.CurrentDevSerialNum;
            // Row 1 is string 2, so only string 1 may remain in the database for this device.
            Select(form, 1);
            var click = Harness.Begin(() => Harness.Click(form.StringList, "toolStripButton7_Click"));
            Harness.Answer("Delete string", DialogResult.Yes);
            Harness.End(click);
            Harness.Idle(form);
            Assert.Null(Harness.Analyzer.Memory.String(2));
            Assert.Equal(new long[] { 1 }, Harness.Db(db => db.BString.Where(s => s.DevSerialNum == serial).Select(s => s.StringIdx).ToList()));
            Harness.Close(form);
        }

        /// <summary>
        /// The rounds button opens the string's round pane, which downloads its rounds
        /// and V·A records.
        /// </summary>
        [Fact]
        public void OpenRoundListDownloads()
        {
            var form = Harness.Connect();
            Select(form, 0);
            Harness.Ui(() => Harness.Click(form.StringList, "toolStripButton3_Click"));
            Harness.Idle(form);
            var rounds = form.RoundLists.Single();
            // Row 0 of the string grid opens the pane for string index 1.
            Assert.Equal(1, rounds._sIdx);
            Assert.Equal(3, Harness.Ui(() => Harness.Field<DataGridView>(rounds, "dataGridViewRound").Rows.Count));
            Assert.Equal(2, Harness.Ui(() => Harness.Field<DataGridView>(rounds, "dataGridViewVa").Rows.Count));
            Harness.Close(form);
        }

        /// <summary>
        /// The export writes the string list with formatted limits.
        /// </summary>
        [Fact]
        public void ExportStringList()
        {
            var form = Harness.Connect();
            var path = Path.Combine(Harness.DataDir, "strings.xlsx");
            // Export is called directly with a path, bypassing the save dialog.
            Harness.Ui(() => form.StringList.GetType().GetMethod("Export", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.StringList, new object[] { path }));
            using (var book = new XLWorkbook(path))
            {
                var sheet = book.Worksheet("Strings");
                // Rows 4 and 5 hold strings 1 and 2. Column C holds the names, G an impedance
                // limit in milliohms, and J a voltage limit.
                Assert.Equal("Bank A", sheet.Cell("C4").GetString());
                Assert.Equal("Bank B 전지", sheet.Cell("C5").GetString());
                Assert.Equal("06.00mΩ", sheet.Cell("G4").GetString());
                Assert.Equal("1.800 V", sheet.Cell("J5").GetString());
            }
            RoundTests.ExportFails(form.StringList);
            Harness.Close(form);
        }

        /// <summary>
        /// A negative value keeps its sign and takes the range of its size, so it fits the
        /// 18-bit count of the packed word.
        /// </summary>
        [Fact]
        public void NegativeValuesKeepSignAndRange()
        {
            // Converts to bytes, reads the first four back as a UInt32 and decodes that word. The
            // assertions therefore check the packed form, to six decimal places, rather than the
            // value held in memory.
            double Packed(RawValue v) => new RawValue(BitConverter.ToUInt32(v.ToBytes(), 0)).ValueToFloat();
            Assert.Equal(-300, Packed(new RawValue(-300, RawValue.VOLT_RANGE.NONE, false)), 6);
            Assert.Equal(-0.5, Packed(new RawValue(-0.5, RawValue.OHM_RANGE.NONE, false)), 6);
            // FloatToImpeValue picks the range itself, whereas the two lines above pass NONE.
            Assert.Equal(-0.05, Packed(RawValue.FloatToImpeValue(-0.05)), 6);
        }
    }
}
