using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using belratec.DB;

namespace belratec.Comm
{
    /// <summary>
    /// The link to the analyzer. Commands are queued and one worker sends them one at a time; the
    /// reply of a query is synced into the database and the panes showing it are refreshed.
    /// </summary>
    public class Command
    {
        public BtManager BtManager;
        public bool IsOnline;
        public string CurrentDevSerialNum = "";
        /// <summary>
        /// True while no reply is awaited.
        /// </summary>
        public bool Responce = true;

        /// <summary>
        /// How long a reply may take before it is given up.
        /// </summary>
        public int ReplyTimeoutMs = 5000;

        private readonly ConcurrentQueue<Packet> _txQueue = new ConcurrentQueue<Packet>();
        private readonly object _waitLock = new object();
        private Packet _inFlight;
        private Stream _stream;
        private SerialPort _serial;
        private bool _ble;
        private bool _waitShowing;
        private volatile bool _stop;

        public Command()
        {
            BtManager = new BtManager();
            var worker = new Thread(TxWorker) { IsBackground = true, Name = "Command" };
            worker.Start();
        }

        public void SendCommand(string str)
        {
            _txQueue.Enqueue(new Packet { Str = str });
            ShowWait();
        }

        public int TxQueLen()
        {
            return _txQueue.Count;
        }

        public int RemainCommand()
        {
            return _txQueue.Count + (_inFlight != null ? 1 : 0);
        }

        public void CancelJob()
        {
            while (_txQueue.TryDequeue(out _)) { }
        }

        public void StopTx()
        {
            _stop = true;
        }

        public bool ConnetDevice(BluetoothDevice dev)
        {
            if (dev.Ble != null)
            {
                if (!BluetoothLE.Ble.Connect(dev.Ble, out var queueStream))
                {
                    return false;
                }
                _ble = true;
                _stream = queueStream;
                return true;
            }

            if (!BtManager.Connect(dev.Bl, out NetworkStream st))
            {
                return false;
            }
            _stream = st;
            return true;
        }

        /// <summary>
        /// Asks each serial port with *idn? and keeps the first that answers. Ports are asked in
        /// descending name order, so USB adapters come before the built-in ports.
        /// </summary>
        public bool ConnSerial()
        {
            foreach (var name in SerialPort.GetPortNames().OrderByDescending(n => n, StringComparer.Ordinal))
            {
                var port = new SerialPort(name, 115200) { ReadTimeout = 1, WriteTimeout = 1000 };
                try
                {
                    port.Open();
                    _stream = port.BaseStream;
                    Write("*idn?\r\n");
                    if (ReadLine(1000)?.Split(',').Length >= 3)
                    {
                        _serial = port;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(name + ": " + ex.Message);
                }
                _stream = null;
                port.Dispose();
            }
            return false;
        }

        public void DisconnetDevice()
        {
            CancelJob();
            var stream = _stream;
            _stream = null;
            if (_serial != null)
            {
                _serial.Close();
                _serial = null;
                return;
            }
            stream?.Close();
            if (_ble)
            {
                _ble = false;
                BluetoothLE.Ble.Disconnect();
            }
            if (BtManager != null && !BtManager.NoRadio)
            {
                // Clears the list and ends the classic link; the watcher then lists the LE
                // analyzers again, and discovery the classic ones.
                BtManager.Disconnect();
                BluetoothLE.Ble.Start();
            }
        }

        private void ShowWait()
        {
            lock (_waitLock)
            {
                if (_waitShowing || Program.main == null || !Program.main.IsHandleCreated)
                {
                    return;
                }
                _waitShowing = true;
            }
            // WaitWindowShow blocks until the window closes, so it runs on a thread of its own. A
            // command answered within a moment shows no window.
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(300);
                    try
                    {
                        if (RemainCommand() > 0 || !Responce)
                        {
                            Program.main.WaitWindowShow();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }
                    lock (_waitLock)
                    {
                        if (RemainCommand() == 0 || Program.main.IsDisposed)
                        {
                            _waitShowing = false;
                            return;
                        }
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private void TxWorker()
        {
            while (!_stop)
            {
                if (!_txQueue.TryPeek(out var packet))
                {
                    Thread.Sleep(10);
                    continue;
                }
                _inFlight = packet;
                bool query = packet.Str.Contains("?");
                if (query)
                {
                    Responce = false;
                }
                _txQueue.TryDequeue(out _);
                try
                {
                    if (_stream == null)
                    {
                        continue;
                    }
                    Write(packet.Str);
                    if (query)
                    {
                        var reply = ReadLine(ReplyTimeoutMs);
                        if (reply != null)
                        {
                            HandleReply(packet.Str, reply);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
                finally
                {
                    _inFlight = null;
                    Responce = true;
                    if (Program.main != null)
                    {
                        Program.main.WaitWin.currentProc = 0;
                        Program.main.WaitWin.currentAll = 0;
                    }
                }
            }
        }

        private void Write(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            // No Flush: on an LE link (QueueStream) it would drop the bytes instead of sending them.
            _stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Reads one reply line, polling the link; null when no whole line came in time. While a
        /// list is read, the Wait window's progress follows the fields read against those
        /// announced.
        /// </summary>
        private string ReadLine(int timeoutMs)
        {
            var line = new StringBuilder();
            var buffer = new byte[4096];
            var decoder = Encoding.UTF8.GetDecoder();
            var chars = new char[4096];
            var deadline = DateTime.Now.AddMilliseconds(timeoutMs);
            int fieldsPerEntry = 0, announced = 0;
            while (DateTime.Now < deadline)
            {
                int n;
                try
                {
                    n = _stream.Read(buffer, 0, buffer.Length);
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException)
                {
                    n = 0;
                }
                if (n == 0)
                {
                    Thread.Sleep(1);
                    continue;
                }
                deadline = DateTime.Now.AddMilliseconds(timeoutMs);
                line.Append(chars, 0, decoder.GetChars(buffer, 0, n, chars, 0));
                var text = line.ToString();
                int end = text.IndexOf('\n');
                if (end >= 0)
                {
                    return text.Substring(0, end).TrimEnd('\r');
                }
                if (announced == 0)
                {
                    var head = Regex.Match(text, "^\"(?<kind>[A-Z]+)\",(?<cnt>[0-9]+),");
                    if (head.Success)
                    {
                        fieldsPerEntry = head.Groups["kind"].Value == "STRLIST" ? 11 : 5;
                        announced = int.Parse(head.Groups["cnt"].Value);
                    }
                }
                if (announced > 0 && Program.main != null)
                {
                    Program.main.WaitWin.currentAll = announced * fieldsPerEntry;
                    Program.main.WaitWin.currentProc = text.Count(c => c == ',') - 1;
                }
            }
            return null;
        }

        private static readonly Regex IdnCmd = new Regex(@"^\*IDN\?", RegexOptions.IgnoreCase);
        private static readonly Regex StrListCmd = new Regex(@"^MEM(ORY)?:DATA:STR(ING)?\?", RegexOptions.IgnoreCase);
        private static readonly Regex RoundCmd = new Regex(@"^MEM(ORY)?:DATA:ROUN(D)?\?\s*(?<s>[0-9]+)", RegexOptions.IgnoreCase);
        private static readonly Regex StrImCmd = new Regex(@"^MEM(ORY)?:DATA:REC:STR(ING)?:IM(PEDANCE)?\?\s*(?<s>[0-9]+),(?<r>[0-9]+)", RegexOptions.IgnoreCase);
        private static readonly Regex StrVaCmd = new Regex(@"^MEM(ORY)?:DATA:REC:STR(ING)?:VA\?\s*(?<s>[0-9]+)", RegexOptions.IgnoreCase);
        private static readonly Regex MetImCmd = new Regex(@"^MEM(ORY)?:DATA:REC:MET(ER)?:IM(PEDANCE)?\?", RegexOptions.IgnoreCase);
        private static readonly Regex MetVaCmd = new Regex(@"^MEM(ORY)?:DATA:REC:MET(ER)?:VA\?", RegexOptions.IgnoreCase);

        /// <summary>
        /// Hands a reply to the DBManager sync that matches the command sent, then refreshes the
        /// open panes that show it.
        /// </summary>
        internal void HandleReply(string command, string reply)
        {
            var main = Program.main;
            var head = Regex.Match(reply, "^\"[A-Z]+\",(?<cnt>[0-9]+)");
            int cnt = head.Success ? int.Parse(head.Groups["cnt"].Value) : 0;
            Match m;
            if (IdnCmd.IsMatch(command))
            {
                var fields = reply.Split(',');
                if (fields.Length >= 3)
                {
                    CurrentDevSerialNum = fields[2].Trim().Trim('"');
                    main.SetTitle();
                    main.SetForConnected();
                }
            }
            else if (StrListCmd.IsMatch(command))
            {
                DBManager.SyncBString(reply);
                Refresh(main.StringList, main.StringList.DataGridRefresh);
            }
            else if ((m = RoundCmd.Match(command)).Success)
            {
                DBManager.SyncBRound(reply, int.Parse(m.Groups["s"].Value));
                RefreshRounds(int.Parse(m.Groups["s"].Value));
            }
            else if ((m = StrImCmd.Match(command)).Success)
            {
                int s = int.Parse(m.Groups["s"].Value), r = int.Parse(m.Groups["r"].Value);
                DBManager.SyncRecStrIm(reply, s, r, cnt);
                var recList = main.GetRecStrImList(s, r);
                Refresh(recList, () => recList.LoadRecStrImList());
                foreach (var cellList in main.RecCellLists.Where(c => c._sIdx == s).ToList())
                {
                    Refresh(cellList, cellList.LoadRecStrImList);
                }
                RefreshRounds(s);
            }
            else if ((m = StrVaCmd.Match(command)).Success)
            {
                DBManager.SyncRecStrVa(reply, int.Parse(m.Groups["s"].Value), cnt);
                RefreshRounds(int.Parse(m.Groups["s"].Value));
            }
            else if (MetImCmd.IsMatch(command))
            {
                DBManager.SyncRecMeterIm(reply, cnt);
                Refresh(main.RecMeterIm, main.RecMeterIm.LoadRecMetImList);
            }
            else if (MetVaCmd.IsMatch(command))
            {
                DBManager.SyncRecMeterVa(reply, cnt);
                Refresh(main.RecMeterIm, main.RecMeterIm.LoadRecMetVaList);
            }
        }

        private void RefreshRounds(int stringIdx)
        {
            var roundList = Program.main.GetBRoundList(stringIdx);
            Refresh(roundList, () => roundList.LoadRoundList());
        }

        /// <summary>
        /// Runs a pane's own refresh on the UI thread when the pane is open; a pane never shown
        /// has no handle to invoke on. The main window invokes it, as Mono answers InvokeRequired
        /// false for a docked pane on another thread, and the refresh then raced the pane's Load.
        /// </summary>
        private static void Refresh(Control pane, MethodInvoker load)
        {
            if (pane != null && pane.IsHandleCreated && !pane.IsDisposed)
            {
                Program.main.Invoke(load);
            }
        }
    }
}
