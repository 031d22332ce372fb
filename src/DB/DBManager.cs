/*
 * Keeps a local Entity Framework store of string, round, impedance-reading and Va records in step
 * with a connected instrument, keyed by device serial number. Response text is parsed with regular
 * expressions into entity objects. The Sync methods then delete local rows the response no longer
 * lists, add new ones and overwrite changed ones, resetting their transfer times to
 * DateTime.MinValue. Transfer state comes from comparing ModTime with TransferTime: a round is
 * pending while its ModTime is later, and a string is stamped transferred only once none of its
 * rounds is pending and its Va data are. Most methods read the current device from
 * Program.main.cmd, so it must be set before they are called, and each database method opens its
 * own short-lived RecEntities context.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Data.Entity;
using System.Windows.Forms;

namespace belratec.DB
{
    /// <summary>
    /// Static helpers with no fields, so callers share data only through the database and the
    /// current device serial.
    /// </summary>
    class DBManager
    {
        /// <summary>
        /// Stamps the VaTransferTime of one string row with the local current time. First throws
        /// InvalidOperationException when no row matches the serial and index, so the string must
        /// already exist. SyncRecStrVa calls this right before BStringSyncStateUpdate so that the
        /// Va check there can pass.
        /// </summary>
        public static void BStringVaTransTimeUpdate(string devSerialNum, int stringIdx)
        {
        using (var ctx = new RecEntities())
            {
                ctx.BString.Load();
                var stored = ctx.BString.First( x => x.DevSerialNum == devSerialNum && x.StringIdx == stringIdx );
                stored.VaTransferTime = DateTime.Now;
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Sets a string's TransferTime to now only when two things hold: no round of that string
        /// has a ModTime later than its TransferTime, and the string's VaModTime is not later than
        /// its VaTransferTime. Otherwise the row is left unchanged, so a string stays pending until
        /// every round and its Va data are synced.
        /// </summary>
        public static void BStringSyncStateUpdate(string devSerialNum, int stringIdx)
        {
            using (RecEntities ctx = new RecEntities())
            {
                ctx.BRound.Load();

                // Example: two rounds with (ModTime, TransferTime) of (10:00, 10:05) and (10:07,
                // 10:05) give a count of 1, so the string is left pending.
                if (ctx.BRound.Count(x => x.DevSerialNum == devSerialNum && x.StringIdx == stringIdx
                    && x.ModTime > x.TransferTime) == 0)
                {

                    // Reached only when no round is pending; First throws if the string row does
                    // not exist.
                    var stored = ctx.BString.First(x => x.DevSerialNum == devSerialNum && x.StringIdx == stringIdx);
                    // A string reset by SyncBString has VaTransferTime DateTime.MinValue, so this
                    // passes only after BStringVaTransTimeUpdate has stamped it, or when VaModTime
                    // is itself MinValue.
                    if (stored.VaModTime <= stored.VaTransferTime)
                    {
                        stored.TransferTime = DateTime.Now;
                        ctx.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Sends a query command to the device for each round of string sidx on the current device
        /// whose TransferTime is earlier than its ModTime. Nothing is written to the database here.
        /// </summary>
        public static void StringUpdateAllRound(int sidx)
        {
            List<BRound> roundList;
            using (RecEntities cont = new RecEntities())
            {
                // The rows are materialised into a list before the context is disposed, so the
                // loop below runs without an open context.
                roundList = cont.BRound.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) && (x.StringIdx == sidx)).ToList();
            }
            for (int i = roundList.Count - 1; i >= 0; i--)
            {
                // Rounds added or changed by SyncBRound carry TransferTime DateTime.MinValue, so
                // they qualify here unless their ModTime is also MinValue.
                if (roundList[i].TransferTime < roundList[i].ModTime)
                {
                    // The command ends with string index, comma, round index and CR LF; string 3,
                    // round 12 gives "...IM? 3,12" followed by CR LF.
                    Program.main.cmd.SendCommand("MEMory:DATA:REC:STRing:IM? " + roundList[i].StringIdx.ToString() +
                        "," + roundList[i].RoundIdx.ToString() + "\r\n");
                }
            }
        }

        /// <summary>
        /// Marks one round as transferred by stamping its TransferTime with now, then re-evaluates
        /// the parent string. If the round does not exist the stamp is skipped, but the string
        /// check still runs, and there First throws if the string is missing too.
        /// </summary>
        public static void BRoundSetTransferTime(string devSerialNum, int stringIdx, int roundIdx)
        {
            using (var ctx = new RecEntities())
            {
                ctx.BRound.Load();

                // Counting first avoids the exception First would throw for a missing round.
                if (ctx.BRound.Count(x => x.DevSerialNum == devSerialNum && x.StringIdx == stringIdx
                    && x.RoundIdx == roundIdx) != 0)
                {

                    var stored = ctx.BRound.First(x => x.DevSerialNum == devSerialNum && x.StringIdx == stringIdx
                    && x.RoundIdx == roundIdx);
                    stored.TransferTime = DateTime.Now;
                    ctx.SaveChanges();
                }
                // Runs inside this using block but opens its own context; this context has already
                // saved, so that check sees the new TransferTime.
                BStringSyncStateUpdate(devSerialNum, stringIdx);
            }
        }

        /// <summary>
        /// Lists the string indices from 1 to 250 that the current device does not use yet.
        /// Example: with strings 1 and 3 stored, the result is 2 and 4 through 250; with no strings
        /// stored, all 250 values come back.
        /// </summary>
        public static List<long> StringBlankIdxList()
        {
            List<long> numlist = new List<long>();
            for (int i = 1; i <= 250; i++)
            {
                numlist.Add(i);
            }
            using (RecEntities cont = new RecEntities())
            {

                var stringList = cont.BString.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum).ToList();

                for (int i = stringList.Count - 1; i >= 0; i--)
                {
                    // Remove drops the first equal value and does nothing for an index outside 1
                    // to 250.
                    numlist.Remove(stringList[i].StringIdx);
                }
            }
            return numlist;
        }

        /// <summary>
        /// Deletes one round of the current device together with its impedance readings, committed
        /// by one SaveChanges call. A round that does not exist simply removes nothing.
        /// </summary>
        public static void DelBRound(long stringIdx, long roundIdx)
        {
            using (RecEntities cont = new RecEntities())
            {
                cont.BRecIm.Load();
                // Readings are matched on serial, string and round, the same key the round row
                // uses.
                var recImList = cont.BRecIm
                    .Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) && (x.StringIdx == stringIdx) && (x.RoundIdx == roundIdx)).ToList();
                for (int i = recImList.Count - 1; i >= 0; i--)
                {
                    cont.BRecIm.Remove(recImList[i]);
                }
                cont.BRound.Load();
                var roundList = cont.BRound
                    .Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) && (x.StringIdx == stringIdx) && (x.RoundIdx == roundIdx)).ToList();
                for (int i = roundList.Count - 1; i >= 0; i--)
                {
                    cont.BRound.Remove(roundList[i]);
                }
                // Nothing is written before this call, and SaveChanges wraps its writes in one
                // transaction, so either all the removals land or none do.
                cont.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes one string of the current device and everything filed under its index: impedance
        /// readings of every round, the rounds, the Va records and finally the string row itself,
        /// all committed by one SaveChanges call.
        /// </summary>
        public static void DelBString(long stringIdx)
        {
            using (RecEntities cont = new RecEntities())
            {
                cont.BString.Load();
                var stringList =
                cont.BString.Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) && (x.StringIdx == stringIdx)).ToList();

                cont.BRecIm.Load();
                var recList = cont.BRecIm
                    .Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) && (x.StringIdx == stringIdx)).ToList();
                for (int i = recList.Count - 1; i >= 0; i--)
                {
                    cont.BRecIm.Remove(recList[i]);
                }

                cont.BRound.Load();
                var roundList = cont.BRound
                    .Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) && (x.StringIdx == stringIdx)).ToList();
                for (int i = roundList.Count - 1; i >= 0; i--)
                {
                    cont.BRound.Remove(roundList[i]);
                }

                cont.BRecVa.Load();
                var vaList = cont.BRecVa
                    .Where(x => (x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum) && (x.StringIdx == stringIdx)).ToList();
                for (int i = vaList.Count - 1; i >= 0; i--)
                {
                    cont.BRecVa.Remove(vaList[i]);
                }


                for (int i = stringList.Count - 1; i >= 0; i--)
                {
                    cont.BString.Remove(stringList[i]);
                }
                cont.SaveChanges();
            }
        }


        /// <summary>
        /// Removes every string, round, impedance reading and Va record stored under the given
        /// serial, whichever device is current.
        /// </summary>
        public static void DelDevice(string serial)
        {
            using (RecEntities cont = new RecEntities())
            {
                try
                {
                    // Automatic change detection is off while many rows are removed. Remove marks
                    // each entity deleted directly, so SaveChanges still writes the deletions, and
                    // the finally block restores the setting even if a step throws.
                    cont.Configuration.AutoDetectChangesEnabled = false;
                    cont.BString.Load();
                    var stringList =
                    cont.BString.Where(x => x.DevSerialNum == serial).ToList();

                    cont.BRecIm.Load();
                    var recList = cont.BRecIm
                        .Where(x => x.DevSerialNum == serial).ToList();
                    for (int i = recList.Count - 1; i >= 0; i--)
                    {
                        cont.BRecIm.Remove(recList[i]);
                    }

                    cont.BRound.Load();
                    var roundList = cont.BRound
                        .Where(x => x.DevSerialNum == serial).ToList();
                    for (int i = roundList.Count - 1; i >= 0; i--)
                    {
                        cont.BRound.Remove(roundList[i]);
                    }

                    cont.BRecVa.Load();
                    var vaList = cont.BRecVa
                        .Where(x => x.DevSerialNum == serial).ToList();
                    for (int i = vaList.Count - 1; i >= 0; i--)
                    {
                        cont.BRecVa.Remove(vaList[i]);
                    }


                    for (int i = stringList.Count - 1; i >= 0; i--)
                    {
                        cont.BString.Remove(stringList[i]);
                    }
                    cont.SaveChanges();
                }
                finally
                {
                    cont.Configuration.AutoDetectChangesEnabled = true;
                }

            }
        }


        /// <summary>
        /// Brings the stored string list of the current device in line with a device response.
        /// Local strings missing from the response are deleted with all their data, and new ones
        /// are added with TransferTime MinValue. Existing ones whose ModTime differs are
        /// overwritten with both transfer times reset to MinValue, which makes them pending again.
        /// Strings with an unchanged ModTime are left alone and keep their transfer state.
        /// </summary>
        public static void SyncBString(string str)
        {
            List<BString> strList = GetBStringListFromResponse(str);
            using (var ctx = new RecEntities())
            {
                try
                {
                    // Detection is off while the loop below edits rows; the finally block turns it
                    // back on before the save.
                    ctx.Configuration.AutoDetectChangesEnabled = false;
                    ctx.BString.Load();
                    var pList =
                        ctx.BString.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum).ToList();
                    for (int i = pList.Count - 1; i >= 0; i--)
                    {
                        // Example: stored indices 1, 2 and 5 against response indices 1 and 5
                        // delete string 2.
                        if (strList.Count(x => x.StringIdx == pList[i].StringIdx) == 0)
                        {
                            // DelBString uses its own context and commits at once, so this
                            // deletion is not part of this method's SaveChanges.
                            DelBString(pList[i].StringIdx);
                        }
                    }
                    foreach (BString bline in strList)
                    {
                        try
                        {
                            // Every parsed item carries the current serial, so this lookup covers
                            // the same device as pList.
                            if (ctx.BString.Count(x => x.StringIdx == bline.StringIdx && x.DevSerialNum == bline.DevSerialNum) == 0)
                            {
                                // MinValue marks a newly added string as never transferred.
                                bline.TransferTime = DateTime.MinValue;
                                ctx.BString.Add(bline);
                            }
                            else
                            {
                                var stored =
                                    ctx.BString.First(x => x.StringIdx == bline.StringIdx && x.DevSerialNum == bline.DevSerialNum);
                                // Only a changed ModTime triggers the overwrite; other field
                                // differences under the same ModTime are ignored.
                                if (stored.ModTime != bline.ModTime)
                                {
                                    stored.StringIdx = bline.StringIdx;
                                    stored.NumOfCell = bline.NumOfCell;
                                    stored.ImRef = bline.ImRef;
                                    stored.ImUp1 = bline.ImUp1;
                                    stored.ImUp2 = bline.ImUp2;
                                    stored.VoltRef = bline.VoltRef;
                                    stored.VoltLo = bline.VoltLo;
                                    stored.Name = bline.Name;
                                    stored.Model = bline.Model;
                                    stored.ModTime = bline.ModTime;
                                    stored.VaModTime = bline.VaModTime;
                                    // With both transfer times reset, BStringSyncStateUpdate will
                                    // not mark the string transferred until its Va data are
                                    // stamped again, unless VaModTime is itself MinValue.
                                    stored.TransferTime = System.DateTime.MinValue;
                                    stored.VaTransferTime = System.DateTime.MinValue;
                                }
                            }
                        }
                        catch (Exception e) when (
                        e is ArgumentOutOfRangeException
                        || e is FormatException)
                        {
                            // A string that throws one of these two exceptions is skipped and the
                            // remaining ones are still processed.
                            continue;
                        }
                    }
                }
                finally
                {
                    ctx.Configuration.AutoDetectChangesEnabled = true;
                }
                // Saving after detection is back on lets SaveChanges run change detection and pick
                // up the property assignments made above on tracked rows.
                ctx.SaveChanges();
            }

        }

        /// <summary>
        /// Runs the same delete, add and overwrite pass as SyncBString, for the rounds of string
        /// sidx. A round whose ModTime changed has its TransferTime reset and its stored readings
        /// removed, so StringUpdateAllRound will request it again. Afterwards the parent string's
        /// transfer state is re-evaluated.
        /// </summary>
        public static void SyncBRound(string str, int sidx)
        {
            List<BRound> roundList = GetBRoundListFromResponse(str, sidx);
            using (var ctx = new RecEntities())
            {
                try
                {
                    ctx.Configuration.AutoDetectChangesEnabled = false;
                    ctx.BRound.Load();

                    var pList = ctx.BRound.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == sidx).ToList();
                    for (var i = pList.Count - 1; i >= 0; i--)
                    {
                        // Matched on RoundIdx alone, since pList and roundList both cover only
                        // string sidx. Unmatched rounds go through DelBRound, which commits on its
                        // own.
                        if (roundList.Count(x => x.RoundIdx == pList[i].RoundIdx) == 0)
                        {
                            DelBRound(pList[i].StringIdx, pList[i].RoundIdx);
                        }
                    }


                    foreach (BRound bline in roundList)
                    {
                        try
                        {
                            if (ctx.BRound.Count(x => x.DevSerialNum == bline.DevSerialNum && x.StringIdx == bline.StringIdx && x.RoundIdx == bline.RoundIdx) == 0)
                            {
                                bline.TransferTime = DateTime.MinValue;
                                ctx.BRound.Add(bline);
                            }
                            else
                            {
                                var stored = ctx.BRound.First(x => x.DevSerialNum == bline.DevSerialNum && x.StringIdx == bline.StringIdx && x.RoundIdx == bline.RoundIdx);
                                if (stored.ModTime != bline.ModTime)
                                {
                                    stored.StringIdx = bline.StringIdx;
                                    stored.DevSerialNum = bline.DevSerialNum;
                                    stored.ImAvg = bline.ImAvg;
                                    stored.NumOfRec = bline.NumOfRec;
                                    stored.RoundIdx = bline.RoundIdx;
                                    stored.ModTime = bline.ModTime;
                                    stored.TransferTime = DateTime.MinValue;
                                    // These readings are queried into this context, so their
                                    // removal is saved together with the round update.
                                    var recList = ctx.BRecIm.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == stored.StringIdx && x.RoundIdx == stored.RoundIdx).ToList();
                                    for (var i = recList.Count - 1; i >= 0; i--)
                                    {
                                        ctx.BRecIm.Remove(recList[i]);
                                    }
                                }
                            }
                        }
                        catch (Exception e) when (
                        e is ArgumentOutOfRangeException
                        || e is FormatException)
                        {
                            continue;
                        }
                    }
                }
                finally
                {
                    ctx.Configuration.AutoDetectChangesEnabled = true;
                }
                ctx.SaveChanges();
            }
            // Called after SaveChanges so the check sees the reset TransferTime values.
            DBManager.BStringSyncStateUpdate(Program.main.cmd.CurrentDevSerialNum, sidx);
        }

        /// <summary>
        /// Replaces every stored impedance reading of round ridx of string sidx with the readings
        /// parsed from str. The old rows are removed and the new ones added in one save, so a
        /// reading missing from the response disappears locally.
        /// </summary>
        public static void SyncRecStrIm(string str, int sidx, int ridx, int cnt)
        {
            List<BRecIm> recList = GetBRecImListFromResponse(str, sidx, ridx, cnt);
            using (var ctx = new RecEntities())
            {
                try
                {
                    // Detection is off during the bulk remove and add; Add and Remove set entity
                    // state directly, so the save still sees them.
                    ctx.Configuration.AutoDetectChangesEnabled = false;
                    ctx.BRecIm.Load();
                    var pList =
                        ctx.BRecIm.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == sidx && x.RoundIdx == ridx).ToList();
                    for (var i = pList.Count - 1; i >= 0; i--)
                    {
                        ctx.BRecIm.Remove(pList[i]);
                    }
                    foreach (BRecIm bline in recList)
                    {
                        ctx.BRecIm.Add(bline);
                    }
                }
                finally
                {
                    ctx.Configuration.AutoDetectChangesEnabled = true;
                }
                ctx.SaveChanges();
            }
            // The round counts as transferred only once its readings are saved.
            DBManager.BRoundSetTransferTime(Program.main.cmd.CurrentDevSerialNum, sidx, ridx);
        }

        /// <summary>
        /// Does the same replace-all as SyncRecStrIm for readings stored under string index 0 and
        /// round index 0, an index StringBlankIdxList never offers. No transfer time is stamped
        /// afterwards.
        /// </summary>
        public static void SyncRecMeterIm(string str,int cnt)
        {
            List<BRecIm> recList = GetBRecImListFromResponse(str, 0,0, cnt);
            using (var ctx = new RecEntities())
            {
                try
                {
                    ctx.Configuration.AutoDetectChangesEnabled = false;
                    ctx.BRecIm.Load();
                    var pList =
                        ctx.BRecIm.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == 0 && x.RoundIdx == 0).ToList();
                    for (var i = pList.Count - 1; i >= 0; i--)
                    {
                        ctx.BRecIm.Remove(pList[i]);
                    }
                    foreach (BRecIm bline in recList)
                    {
                        ctx.BRecIm.Add(bline);
                    }
                }
                finally
                {
                    ctx.Configuration.AutoDetectChangesEnabled = true;
                }
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Replaces every Va record of string sidx with those parsed from str, then stamps the
        /// string's VaTransferTime and re-evaluates its transfer state. The stamp must come first,
        /// because BStringSyncStateUpdate marks the string transferred only when VaModTime is not
        /// later than VaTransferTime.
        /// </summary>
        public static void SyncRecStrVa(string str, int sidx, int cnt)
        {
            List<BRecVa> vaList = GetBRecVaListFromResponse(str, sidx, cnt);
            using (var ctx = new RecEntities())
            {
                try
                {
                    ctx.Configuration.AutoDetectChangesEnabled = false;
                    ctx.BRecVa.Load();
                    var pList =
                        ctx.BRecVa.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == sidx).ToList();
                    for (var i = pList.Count - 1; i >= 0; i--)
                    {
                        ctx.BRecVa.Remove(pList[i]);
                    }
                    foreach (BRecVa bline in vaList)
                    {
                        ctx.BRecVa.Add(bline);
                    }
                }
                finally
                {
                    ctx.Configuration.AutoDetectChangesEnabled = true;
                }
                ctx.SaveChanges();
            }
            DBManager.BStringVaTransTimeUpdate(Program.main.cmd.CurrentDevSerialNum, sidx);
            DBManager.BStringSyncStateUpdate(Program.main.cmd.CurrentDevSerialNum, sidx);
        }

        /// <summary>
        /// Does the same replace-all of Va records under string index 0, with no transfer-time
        /// update.
        /// </summary>
        public static void SyncRecMeterVa(string str, int cnt)
        {
            List<BRecVa> recList = GetBRecVaListFromResponse(str, 0, cnt);
            using (var ctx = new RecEntities())
            {
                try
                {
                    ctx.Configuration.AutoDetectChangesEnabled = false;
                    ctx.BRecVa.Load();
                    var pList =
                        ctx.BRecVa.Where(x => x.DevSerialNum == Program.main.cmd.CurrentDevSerialNum && x.StringIdx == 0).ToList();
                    for (var i = pList.Count - 1; i >= 0; i--)
                    {
                        ctx.BRecVa.Remove(pList[i]);
                    }
                    foreach (BRecVa bline in recList)
                    {
                        ctx.BRecVa.Add(bline);
                    }
                }
                finally
                {
                    ctx.Configuration.AutoDetectChangesEnabled = true;
                }
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Turns a string-list response into BString objects, one per regex match, and silently
        /// skips text that does not fit the pattern. A match is a quoted STR plus index, a quoted
        /// name and model, and six unsigned integers for cell count, ImRef, ImUp1, ImUp2, VoltRef
        /// and VoltLo. Two quoted "YY/MM/DD hh:mm:ss" timestamps follow, ModTime first and
        /// VaModTime second. Every item gets the current device serial.
        /// </summary>
        public static List<BString> GetBStringListFromResponse(string str)
        {
            MatchCollection mchs = Regex.Matches(str, "\"STR(?<idx>[0-9]+)\",\"(?<name>[^\"]*)\",\"(?<model>[^\"]*)\",(?<cell>[0-9]+),(?<im>[0-9]+),(?<up1>[0-9]+),(?<up2>[0-9]+),(?<v>[0-9]+),(?<lo>[0-9]+),\"(?<YY>[0-9]+)/(?<MM>[0-9]+)/(?<DD>[0-9]+) (?<hh>[0-9]+):(?<mm>[0-9]+):(?<ss>[0-9]+)\",\"(?<YY2>[0-9]+)/(?<MM2>[0-9]+)/(?<DD2>[0-9]+) (?<hh2>[0-9]+):(?<mm2>[0-9]+):(?<ss2>[0-9]+)\"");
            List<BString> blist = new List<BString>();
            foreach (Match mch in mchs)
            {


                BString bitem = new BString();
                try
                {
                    bitem.DevSerialNum = Program.main.cmd.CurrentDevSerialNum;
                    bitem.StringIdx = int.Parse(mch.Groups["idx"].Value, CultureInfo.InvariantCulture);
                    bitem.NumOfCell = int.Parse(mch.Groups["cell"].Value, CultureInfo.InvariantCulture);
                    bitem.ImRef = int.Parse(mch.Groups["im"].Value, CultureInfo.InvariantCulture);
                    bitem.ImUp1 = int.Parse(mch.Groups["up1"].Value, CultureInfo.InvariantCulture);
                    bitem.ImUp2 = int.Parse(mch.Groups["up2"].Value, CultureInfo.InvariantCulture);
                    bitem.VoltRef = int.Parse(mch.Groups["v"].Value, CultureInfo.InvariantCulture);
                    bitem.VoltLo = int.Parse(mch.Groups["lo"].Value, CultureInfo.InvariantCulture);
                    bitem.Name = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["name"].Value);
                    bitem.Model = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["model"].Value);
                    // Year values are offset by 2000. An impossible field such as month 13 throws
                    // ArgumentOutOfRangeException from the DateTime constructor, and this method
                    // does not catch it here.
                    bitem.ModTime = new DateTime(int.Parse(mch.Groups["YY"].Value, CultureInfo.InvariantCulture) + 2000,
                        int.Parse(mch.Groups["MM"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["DD"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["hh"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["mm"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["ss"].Value, CultureInfo.InvariantCulture));
                    // An impossible second timestamp, such as one with month or day 0, is stored
                    // as DateTime.MinValue instead of failing the item.
                    try
                    {
                        bitem.VaModTime = new DateTime(int.Parse(mch.Groups["YY2"].Value, CultureInfo.InvariantCulture) + 2000,
                            int.Parse(mch.Groups["MM2"].Value, CultureInfo.InvariantCulture),
                            int.Parse(mch.Groups["DD2"].Value, CultureInfo.InvariantCulture),
                            int.Parse(mch.Groups["hh2"].Value, CultureInfo.InvariantCulture),
                            int.Parse(mch.Groups["mm2"].Value, CultureInfo.InvariantCulture),
                            int.Parse(mch.Groups["ss2"].Value, CultureInfo.InvariantCulture));
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        bitem.VaModTime = DateTime.MinValue;
                    }



                }
                catch (FormatException)
                {
                }
                blist.Add(bitem);
            }
            return blist;
        }
        /// <summary>
        /// Turns an impedance-reading response into BRecIm objects tagged with the given string and
        /// round. A match is a quoted C plus cell index, quoted impedance, voltage and temperature
        /// texts, and one timestamp. The texts are kept as given and are also converted to
        /// integers: micro-ohms, millivolts and tenths of a degree Celsius. A text that does not
        /// match its unit pattern yields 0.
        /// </summary>
        public static List<BRecIm> GetBRecImListFromResponse(string str, int sidx, int ridx, int cnt)
        {
            List<BRecIm> blist = new List<BRecIm>();
            MatchCollection mchs = Regex.Matches(str, "\"C(?<idx>[0-9]+)\",\"(?<impe>[^\"]+)\",\"(?<volt>[^\"]+)\",\"(?<temp>[^\"]+)\",\"(?<YY>[0-9]+)/(?<MM>[0-9]+)/(?<DD>[0-9]+) (?<hh>[0-9]+):(?<mm>[0-9]+):(?<ss>[0-9]+)\"");

            foreach (Match mch in mchs)
            {
                BRecIm bitem = new BRecIm();
                try
                {
                    bitem.DevSerialNum = Program.main.cmd.CurrentDevSerialNum;
                    bitem.StringIdx = sidx;
                    bitem.RoundIdx = ridx;
                    bitem.CellIdx = int.Parse(mch.Groups["idx"].Value, CultureInfo.InvariantCulture);
                    bitem.Impedance = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["impe"].Value);
                    bitem.Volt = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["volt"].Value);
                    bitem.Temp = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["temp"].Value);
                    bitem.Time = new DateTime(int.Parse(mch.Groups["YY"].Value, CultureInfo.InvariantCulture) + 2000,
                        int.Parse(mch.Groups["MM"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["DD"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["hh"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["mm"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["ss"].Value, CultureInfo.InvariantCulture));
                    Match smch;
                    // An optional m and one of the two accepted ohm characters follow the number.
                    // Example: "12.5 mΩ" gives 12.5 × 1000 = 12500 and "0.8 Ω" gives 800000, with
                    // the cast truncating toward zero.
                    smch = Regex.Match(bitem.Impedance, "(?<num>[0-9\\.]+)(?<m>[m]*)\\s*(Ω|Ω)");
                    if (smch.Success)
                    {
                        double n = double.Parse(smch.Groups["num"].Value, CultureInfo.InvariantCulture);
                        if (smch.Groups["m"].Value == "m")
                        {
                            n *= 1000;
                        }
                        else
                        {
                            n *= 1000 * 1000;
                        }
                        bitem.ImMicro = (Int32)n;
                    }
                    else
                    {
                        bitem.ImMicro = 0;
                    }
                    // Volts are scaled by 1000: "3.25 V" gives 3250 and "-0.5V" gives -500.
                    smch = Regex.Match(bitem.Volt, "(?<num>-?[0-9\\.]+)\\s*V");
                    if (smch.Success)
                    {
                        double n = double.Parse(smch.Groups["num"].Value, CultureInfo.InvariantCulture);
                        n *= 1000;
                        bitem.VoltMilli = (Int32)(n);
                    }
                    else
                    {
                        bitem.VoltMilli = 0;
                    }
                    // Celsius text is scaled by 10: "25.5 ℃" gives 255.
                    smch = Regex.Match(bitem.Temp, "(?<num>-?[0-9\\.]+)\\s*℃");
                    if (smch.Success)
                    {
                        double n = double.Parse(smch.Groups["num"].Value, CultureInfo.InvariantCulture);
                        n *= 10;
                        bitem.TempCenti = (Int32)(n);
                    }
                    else
                    {
                        // This pattern allows no space before the unit. The value is converted to
                        // Celsius first, so "77℉" gives (77 - 32) / 1.8 = 25, stored as 250.
                        smch = Regex.Match(bitem.Temp, "(?<num>-?[0-9\\.]+)℉");
                        if (smch.Success)
                        {
                            double n = double.Parse(smch.Groups["num"].Value, CultureInfo.InvariantCulture);
                            n = (n - 32) / 1.8;
                            n *= 10;
                            bitem.TempCenti = (Int32)(n);
                        }

                        else
                        {
                            bitem.TempCenti = 0;
                        }
                    }

                    blist.Add(bitem);
                }
                catch (FormatException)
                {
                    // A FormatException drops the reading, for example from double.Parse on
                    // "1.2.3", which the digit-and-dot class still admits.
                    continue;
                }
            }

            return blist;
        }
        /// <summary>
        /// Turns a Va-record response into BRecVa objects tagged with string sidx. A match is a
        /// quoted R plus index, quoted mode, main and sub texts, and one timestamp. Main and sub
        /// are also stored as integers scaled by 1000 when they hold a number directly followed by
        /// V or A, and as 0 otherwise.
        /// </summary>
        public static List<BRecVa> GetBRecVaListFromResponse(string str, int sidx, int cnt)
        {
            List<BRecVa> blist = new List<BRecVa>();
            MatchCollection mchs = Regex.Matches(str, "\"R(?<idx>[0-9]+)\",\"(?<mode>[^\"]+)\",\"(?<main>[^\"]+)\",\"(?<sub>[^\"]+)\",\"(?<YY>[0-9]+)/(?<MM>[0-9]+)/(?<DD>[0-9]+) (?<hh>[0-9]+):(?<mm>[0-9]+):(?<ss>[0-9]+)\"");

            foreach (Match mch in mchs)
            {
                BRecVa bitem = new BRecVa();
                try
                {
                    bitem.DevSerialNum = Program.main.cmd.CurrentDevSerialNum;
                    bitem.StringIdx = sidx;
                    bitem.Idx = int.Parse(mch.Groups["idx"].Value, CultureInfo.InvariantCulture);
                    bitem.Mode = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["mode"].Value);
                    bitem.Main = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["main"].Value);
                    bitem.Sub = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["sub"].Value);
                    bitem.Time = new DateTime(int.Parse(mch.Groups["YY"].Value, CultureInfo.InvariantCulture) + 2000,
                        int.Parse(mch.Groups["MM"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["DD"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["hh"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["mm"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["ss"].Value, CultureInfo.InvariantCulture));

                    Match smch;
                    // No space is allowed before the unit: "1.5A" gives 1500, while "1.5 A" gives
                    // 0.
                    smch = Regex.Match(bitem.Main, "(?<num>-?[0-9\\.]+)(V|A)");
                    if (smch.Success)
                    {
                        double n = double.Parse(smch.Groups["num"].Value, CultureInfo.InvariantCulture);
                        n *= 1000;
                        bitem.MainMilli = (Int32)(n);
                    }
                    else
                    {
                        bitem.MainMilli = 0;
                    }
                    smch = Regex.Match(bitem.Sub, "(?<num>-?[0-9\\.]+)(V|A)");
                    if (smch.Success)
                    {
                        double n = double.Parse(smch.Groups["num"].Value, CultureInfo.InvariantCulture);
                        n *= 1000;
                        bitem.SubMilli = (Int32)(n);
                    }
                    else
                    {
                        bitem.SubMilli = 0;
                    }
                    blist.Add(bitem);
                }
                catch (FormatException)
                {
                    continue;
                }
            }

            return blist;
        }
        /// <summary>
        /// Turns a round-list response into BRound objects for string sidx. A match is a quoted R
        /// plus round index, a record count, a quoted average impedance text and two timestamps.
        /// Only the second timestamp becomes ModTime; the first is matched but not stored.
        /// TransferTime is left for SyncBRound to set.
        /// </summary>
        static List<BRound> GetBRoundListFromResponse(string str, int sidx)
        {
            List<BRound> blist = new List<BRound>();
            MatchCollection mchs = Regex.Matches(str, "\"R(?<idx>[0-9]+)\",(?<cell>[0-9]+),\"(?<avgVal>[^\"]+)\",\"(?<YY>[0-9]+)/(?<MM>[0-9]+)/(?<DD>[0-9]+) (?<hh>[0-9]+):(?<mm>[0-9]+):(?<ss>[0-9]+)\",\"(?<YY2>[0-9]+)/(?<MM2>[0-9]+)/(?<DD2>[0-9]+) (?<hh2>[0-9]+):(?<mm2>[0-9]+):(?<ss2>[0-9]+)\"");


            foreach (Match mch in mchs)
            {
                BRound bitem = new BRound();
                try
                {
                    bitem.DevSerialNum = Program.main.cmd.CurrentDevSerialNum;
                    bitem.StringIdx = sidx;
                    bitem.RoundIdx = int.Parse(mch.Groups["idx"].Value, CultureInfo.InvariantCulture);
                    bitem.NumOfRec = int.Parse(mch.Groups["cell"].Value, CultureInfo.InvariantCulture);
                    bitem.ImAvg = Util.DecodeEncodedNonAsciiCharacters(mch.Groups["avgVal"].Value);
                    bitem.ModTime = new DateTime(int.Parse(mch.Groups["YY2"].Value, CultureInfo.InvariantCulture) + 2000,
                        int.Parse(mch.Groups["MM2"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["DD2"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["hh2"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["mm2"].Value, CultureInfo.InvariantCulture),
                        int.Parse(mch.Groups["ss2"].Value, CultureInfo.InvariantCulture));

                    blist.Add(bitem);
                }
                catch (FormatException)
                {
                    // A round that throws FormatException is skipped and the rest are still
                    // parsed.
                    continue;
                }
            }

            return blist;
        }



    }
}
