// Stand-in for the battery impedance analyzer (a device): serves the command protocol on a
// loopback TCP port, with a memory of strings, rounds, cell records, V·A records and meter
// records loaded from a data file. Edits, deletes and clears change that memory and stamp the
// ModTime / VaModTime the program downloads by.
//
//   mono Analyzer.exe PORT DATAFILE
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Analyzer
{
    public class Record
    {
        public int Idx;
        public string[] Fields; // impedance, voltage, temperature or mode, main, sub
        public DateTime Time;
    }

    public class Round
    {
        public int Idx;
        public DateTime Measured;
        public DateTime ModTime;
        public List<Record> Cells = new List<Record>();
    }

    public class BatteryString
    {
        public int Idx;
        public string Name;
        public string Model;
        public long[] Limits; // cells, imRef, imUp1, imUp2, voltRef, voltLo
        public DateTime ModTime;
        public DateTime VaModTime;
        public List<Round> Rounds = new List<Round>();
        public List<Record> Va = new List<Record>();
    }

    public class Memory
    {
        public string Serial = "SIM0001";
        public TimeSpan ClockOffset;
        public readonly List<BatteryString> Strings = new List<BatteryString>();
        public readonly List<Record> MeterIm = new List<Record>();
        public readonly List<Record> MeterVa = new List<Record>();

        /// <summary>
        /// The analyzer's clock, to the second.
        /// </summary>
        public DateTime Now
        {
            get
            {
                var t = DateTime.Now + ClockOffset;
                return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
            }
        }

        private static readonly Regex Token = new Regex("\"(?<q>[^\"]*)\"|(?<w>[^\\s,]+)");

        private static string[] Tokens(string line) =>
            Token.Matches(line).Cast<Match>().Select(m => m.Groups["q"].Success ? Unquote(m.Groups["q"].Value) : m.Groups["w"].Value).ToArray();

        private static DateTime Time(string text) =>
            DateTime.ParseExact(text, "yy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>
        /// Reads the data file: one entry per line (SERIAL, STR, ROUND, CELL, VA, METIM, METVA),
        /// fields as in the sample beside this program; '#' starts a comment.
        /// </summary>
        public static Memory Load(string path)
        {
            var memory = new Memory();
            foreach (var raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                var t = Tokens(line);
                switch (t[0].ToUpperInvariant())
                {
                    case "SERIAL":
                        memory.Serial = t[1];
                        break;
                    case "STR":
                        memory.Strings.Add(new BatteryString
                        {
                            Idx = int.Parse(t[1]), Name = t[2], Model = t[3],
                            Limits = t.Skip(4).Take(6).Select(long.Parse).ToArray(),
                            ModTime = Time(t[10]), VaModTime = Time(t[11])
                        });
                        break;
                    case "ROUND":
                        memory.String(int.Parse(t[1])).Rounds.Add(new Round { Idx = int.Parse(t[2]), Measured = Time(t[3]), ModTime = Time(t[4]) });
                        break;
                    case "CELL":
                        memory.String(int.Parse(t[1])).Rounds.First(r => r.Idx == int.Parse(t[2])).Cells.Add(RecordOf(t.Skip(3).ToArray()));
                        break;
                    case "VA":
                        memory.String(int.Parse(t[1])).Va.Add(RecordOf(t.Skip(2).ToArray()));
                        break;
                    case "METIM":
                        memory.MeterIm.Add(RecordOf(t.Skip(1).ToArray()));
                        break;
                    case "METVA":
                        memory.MeterVa.Add(RecordOf(t.Skip(1).ToArray()));
                        break;
                }
            }
            return memory;
        }

        private static Record RecordOf(string[] t) =>
            new Record { Idx = int.Parse(t[0]), Fields = new[] { t[1], t[2], t[3] }, Time = Time(t[4]) };

        public BatteryString String(int idx) => Strings.FirstOrDefault(s => s.Idx == idx);

        private static string Quote(string text)
        {
            var sb = new StringBuilder("\"");
            foreach (var c in text)
            {
                sb.Append(c > 127 ? "\\u" + ((int)c).ToString("x4") : c.ToString());
            }
            return sb.Append('"').ToString();
        }

        private static string Unquote(string text) =>
            Regex.Replace(text, @"\\u(?<v>[0-9a-fA-F]{4})", m => ((char)int.Parse(m.Groups["v"].Value, NumberStyles.HexNumber)).ToString());

        private static string Stamp(DateTime t) => Quote(t.ToString("yy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));

        private static string List(string kind, IEnumerable<string> entries)
        {
            var list = entries.ToList();
            return Quote(kind) + "," + list.Count + string.Concat(list.Select(e => "," + e));
        }

        private static string Records(string kind, string tag, IEnumerable<Record> records) =>
            List(kind, records.OrderBy(r => r.Idx).Select(r => Quote(tag + r.Idx) + "," + string.Join(",", r.Fields.Select(Quote)) + "," + Stamp(r.Time)));

        /// <summary>
        /// The average of a round's impedances in milliohms, as the analyzer shows it.
        /// </summary>
        private static string Average(Round round)
        {
            var values = round.Cells.Select(c => Regex.Match(c.Fields[0], @"^(?<n>[0-9.]+)\s*(?<m>m?)")).Where(m => m.Success)
                .Select(m => double.Parse(m.Groups["n"].Value, CultureInfo.InvariantCulture) * (m.Groups["m"].Value == "m" ? 1 : 1000)).ToList();
            return (values.Count == 0 ? 0 : values.Average()).ToString("0.000", CultureInfo.InvariantCulture) + "mΩ";
        }

        /// <summary>
        /// Short forms of the SCPI keywords, so either form of a command matches.
        /// </summary>
        private static string Normalize(string header)
        {
            header = header.ToUpperInvariant();
            foreach (var pair in new[] { "MEMORY:MEM", "IMPEDANCE:IM", "ROUND:ROUN", "STRING:STR", "METER:MET", "DELETE:DEL", "CLEAR:CLE", "SYSTEM:SYST" })
            {
                var parts = pair.Split(':');
                header = Regex.Replace(header, "(^|:)" + parts[0] + "(?=:|\\?|$)", "$1" + parts[1]);
            }
            return header;
        }

        /// <summary>
        /// Carries out one command line; returns the reply line for a query, else null.
        /// </summary>
        public string Execute(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            var header = Normalize(space < 0 ? line : line.Substring(0, space));
            var args = space < 0 ? new string[0] : Tokens(line.Substring(space + 1));
            int Arg(int i) => int.Parse(args[i], CultureInfo.InvariantCulture);
            lock (this)
            {
                switch (header)
                {
                    case "*IDN?":
                        // The reply keeps the four comma-separated *IDN? fields of IEEE 488.2
                        // (maker, model, serial, firmware), but only the serial comes from the
                        // data file; maker, model and firmware are fixed text.
                        return "Analyzer stand-in,SIM-1," + Serial + ",1.0";
                    case "SYST:DATE":
                    case "SYST:TIME":
                        var now = DateTime.Now + ClockOffset;
                        var set = header == "SYST:DATE"
                            ? new DateTime(Arg(0), Arg(1), Arg(2), now.Hour, now.Minute, now.Second)
                            : new DateTime(now.Year, now.Month, now.Day, Arg(0), Arg(1), Arg(2));
                        // A set date or time is kept only as an offset from the host clock, held
                        // in memory, so it is lost when this program restarts.
                        ClockOffset = set - DateTime.Now;
                        return null;
                    case "MEM:DATA:STR?":
                        return List("STRLIST", Strings.OrderBy(s => s.Idx).Select(s =>
                            Quote("STR" + s.Idx) + "," + Quote(s.Name) + "," + Quote(s.Model) + "," + string.Join(",", s.Limits) + "," + Stamp(s.ModTime) + "," + Stamp(s.VaModTime)));
                    case "MEM:DATA:ROUN?":
                        return List("ROUNDLIST", (String(Arg(0))?.Rounds ?? new List<Round>()).OrderBy(r => r.Idx).Select(r =>
                            Quote("R" + r.Idx) + "," + r.Cells.Count + "," + Quote(Average(r)) + "," + Stamp(r.Measured) + "," + Stamp(r.ModTime)));
                    case "MEM:DATA:REC:STR:IM?":
                        return Records("RECLIST", "C", String(Arg(0))?.Rounds.FirstOrDefault(r => r.Idx == Arg(1))?.Cells ?? new List<Record>());
                    case "MEM:DATA:REC:STR:VA?":
                        return Records("VALIST", "R", String(Arg(0))?.Va ?? new List<Record>());
                    case "MEM:DATA:REC:MET:IM?":
                        return Records("RECLIST", "C", MeterIm);
                    case "MEM:DATA:REC:MET:VA?":
                        return Records("VALIST", "R", MeterVa);
                    case "MEM:EDIT:STR?":
                        var edited = String(Arg(0));
                        if (edited == null)
                        {
                            edited = new BatteryString { Idx = Arg(0), VaModTime = Now };
                            Strings.Add(edited);
                        }
                        edited.Name = args[1];
                        edited.Model = args[2];
                        edited.Limits = args.Skip(3).Take(6).Select(long.Parse).ToArray();
                        edited.ModTime = Now;
                        return Arg(0).ToString();
                    case "MEM:DEL:STR":
                        Strings.RemoveAll(s => s.Idx == Arg(0));
                        return null;
                    case "MEM:DEL:ROUN":
                        var owner = String(Arg(0));
                        if (owner != null && owner.Rounds.RemoveAll(r => r.Idx == Arg(1)) > 0)
                        {
                            owner.ModTime = Now;
                        }
                        return null;
                    case "MEM:DEL:REC:STR:IM":
                        var round = String(Arg(0))?.Rounds.FirstOrDefault(r => r.Idx == Arg(1));
                        if (round != null && round.Cells.RemoveAll(c => c.Idx == Arg(2)) > 0)
                        {
                            round.ModTime = Now;
                            String(Arg(0)).ModTime = Now;
                        }
                        return null;
                    case "MEM:DEL:REC:STR:VA":
                    case "MEM:CLE:REC:STR:VA":
                        var vaOwner = String(Arg(0));
                        if (vaOwner != null && vaOwner.Va.RemoveAll(v => header.Contains("CLE") || v.Idx == Arg(1)) > 0)
                        {
                            vaOwner.VaModTime = Now;
                        }
                        return null;
                    case "MEM:DEL:REC:MET:IM":
                        MeterIm.RemoveAll(r => r.Idx == Arg(0));
                        return null;
                    case "MEM:CLE:REC:MET:IM":
                        MeterIm.Clear();
                        return null;
                    case "MEM:DEL:REC:MET:VA":
                        MeterVa.RemoveAll(r => r.Idx == Arg(0));
                        return null;
                    case "MEM:CLE:REC:MET:VA":
                        MeterVa.Clear();
                        return null;
                }
            }
            // An unknown query still gets its one reply line.
            return header.EndsWith("?") ? "" : null;
        }
    }

    public class Server
    {
        private readonly TcpListener _listener;
        public Memory Memory { get; set; }
        public TextWriter Log = TextWriter.Null;

        public Server(int port, Memory memory)
        {
            Memory = memory;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// Serves every link that connects, each on a thread of its own.
        /// </summary>
        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = _listener.AcceptTcpClient();
                    }
                    catch (SocketException)
                    {
                        return;
                    }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length == 0)
                        {
                            continue;
                        }
                        string reply;
                        try
                        {
                            reply = Memory.Execute(line);
                        }
                        catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException)
                        {
                            reply = line.Contains("?") ? "" : null;
                        }
                        Log.WriteLine("> " + line + (reply == null ? "" : "\n< " + (reply.Length > 200 ? reply.Substring(0, 200) + "..." : reply)));
                        if (reply != null)
                        {
                            writer.WriteLine(reply);
                        }
                    }
                }
                catch (IOException)
                {
                    // The link was closed.
                }
            }
        }

        public static void Main(string[] args)
        {
            var server = new Server(int.Parse(args[0]), Memory.Load(args[1]));
            server.Log = Console.Out;
            server.Start();
            Console.WriteLine("Analyzer stand-in on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
