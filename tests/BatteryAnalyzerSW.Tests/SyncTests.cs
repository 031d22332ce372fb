using System;
using System.IO;
using System.Linq;
using Analyzer;
using belratec.DB;
using Xunit;

namespace belratec.Tests
{
    /// <summary>
    /// DBManager's rules for keeping the database in step with the analyzer's replies.
    /// </summary>
    public class SyncTests : IDisposable
    {
        private readonly Form1 _form = Harness.Open();
        private readonly Memory _memory = Memory.Load(Path.Combine(Harness.Root, "sample.dat"));
        private readonly string _serial = "SYNC-" + Guid.NewGuid().ToString("N").Substring(0, 6);

        public SyncTests()
        {
            _form.cmd.CurrentDevSerialNum = _serial;
        }

        public void Dispose() => Harness.Close(_form);

        private BString String(long idx) => Harness.Db(db => db.BString.Single(s => s.DevSerialNum == _serial && s.StringIdx == idx));

        private void SyncRounds(int s) => DBManager.SyncBRound(_memory.Execute("MEMory:DATA:ROUNd? " + s), s);

        private void SyncRecords(int s, int r) => DBManager.SyncRecStrIm(_memory.Execute($"MEMory:DATA:REC:STRing:IM? {s},{r}"), s, r, 0);

        /// <summary>
        /// New strings are added as pending, an unchanged one keeps its transfer state, a
        /// changed one is overwritten and pending again, and a missing one is deleted with its
        /// rounds and records.
        /// </summary>
        [Fact]
        public void StringListAddsChangesAndDeletes()
        {
            DBManager.SyncBString(_memory.Execute("MEMory:DATA:STRing?"));
            Assert.Equal(DateTime.MinValue, String(1).TransferTime);
            SyncRounds(2);
            SyncRecords(2, 1);
            SyncRounds(1);
            SyncRecords(1, 1);
            SyncRecords(1, 2);
            SyncRecords(1, 3);
            DBManager.SyncRecStrVa(_memory.Execute("MEMory:DATA:REC:STRing:VA? 1"), 1, 0);
            var transferred = String(1).TransferTime;
            Assert.True(transferred > String(1).ModTime);

            DBManager.SyncBString(_memory.Execute("MEMory:DATA:STRing?"));
            Assert.Equal(transferred, String(1).TransferTime);

            _memory.Execute("MEMory:EDIT:STRing? 1,\"Bank A2\",\"RP-1\",8,4000,6000,9000,12000,10500");
            _memory.Execute("MEMory:DELete:STRing 2");
            DBManager.SyncBString(_memory.Execute("MEMory:DATA:STRing?"));
            Assert.Equal("Bank A2", String(1).Name);
            Assert.Equal(DateTime.MinValue, String(1).TransferTime);
            Assert.Equal(DateTime.MinValue, String(1).VaTransferTime);
            Assert.Equal(0, Harness.Db(db => db.BString.Count(s => s.DevSerialNum == _serial && s.StringIdx == 2)
                + db.BRound.Count(r => r.DevSerialNum == _serial && r.StringIdx == 2) + db.BRecIm.Count(r => r.DevSerialNum == _serial && r.StringIdx == 2)));
        }

        /// <summary>
        /// A string counts as transferred only once all its rounds and its V·A records are; a
        /// changed round drops its records and is pending again, and a missing round goes.
        /// </summary>
        [Fact]
        public void RoundsAndTransferState()
        {
            DBManager.SyncBString(_memory.Execute("MEMory:DATA:STRing?"));
            SyncRounds(1);
            SyncRecords(1, 1);
            SyncRecords(1, 2);
            Assert.Equal(DateTime.MinValue, String(1).TransferTime);
            SyncRecords(1, 3);
            Assert.Equal(DateTime.MinValue, String(1).TransferTime);
            DBManager.SyncRecStrVa(_memory.Execute("MEMory:DATA:REC:STRing:VA? 1"), 1, 0);
            Assert.True(String(1).TransferTime > DateTime.Now.AddMinutes(-1));

            _memory.Execute("MEMory:DELete:REC:STRing:IMpedance 1,2,4");
            _memory.Execute("MEMory:DELete:ROUNd 1,3");
            SyncRounds(1);
            var rounds = Harness.Db(db => db.BRound.Where(r => r.DevSerialNum == _serial && r.StringIdx == 1).OrderBy(r => r.RoundIdx).ToList());
            Assert.Equal(new long[] { 1, 2 }, rounds.Select(r => r.RoundIdx));
            Assert.Equal(DateTime.MinValue, rounds[1].TransferTime);
            Assert.Equal(7, rounds[1].NumOfRec);
            Assert.Equal(8, Harness.Db(db => db.BRecIm.Count(r => r.DevSerialNum == _serial && r.StringIdx == 1)));
            Assert.Equal(new long[] { 3, 4, 5 }, DBManager.StringBlankIdxList().Take(3));
        }

        /// <summary>
        /// Units and times in replies: ohms and milliohms, volts, Celsius and Fahrenheit, negative
        /// readings, V·A values, an impossible V·A time read as never modified, and the \u form.
        /// </summary>
        [Fact]
        public void RepliesParsed()
        {
            var cells = DBManager.GetBRecImListFromResponse("\"RECLIST\",2,\"C1\",\"1.25\\u03a9\",\"3.5V\",\"77\\u2109\",\"24/01/02 03:04:05\",\"C2\",\"12.5m\\u03a9\",\"-2V\",\"-5.5\\u2103\",\"24/01/02 03:04:06\"", 4, 2, 2);
            Assert.Equal(new long[] { 1250000, 12500 }, cells.Select(c => c.ImMicro));
            Assert.Equal(new long[] { 250, -55 }, cells.Select(c => c.TempCenti));
            Assert.Equal(new long[] { 3500, -2000 }, cells.Select(c => c.VoltMilli));
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), cells[0].Time);
            Assert.Equal("77℉", cells[0].Temp);

            var va = DBManager.GetBRecVaListFromResponse("\"VALIST\",1,\"R3\",\"DCA\",\"-1.5A\",\"12.5V\",\"24/01/02 03:04:05\"", 4, 1).Single();
            Assert.Equal((3L, -1500L, 12500L), (va.Idx, va.MainMilli, va.SubMilli));

            var strings = DBManager.GetBStringListFromResponse("\"STRLIST\",1,\"STR7\",\"\\uc804\",\"M\",4,1,2,3,4,5,\"24/01/02 03:04:05\",\"24/00/02 03:04:05\"");
            Assert.Equal("전", strings.Single().Name);
            Assert.Equal(DateTime.MinValue, strings.Single().VaModTime);
        }
    }
}
