/*
 * Finds Bluetooth LE devices that offer a serial GATT service and links the program to one through
 * an in-memory byte stream. Start watches for LE devices, keeps those whose names match, and adds
 * each new one to the program's device list on the UI thread. Connect blocks on Link, which opens
 * the device, finds the service and its two characteristics, and subscribes to notifications that
 * feed incoming bytes into a QueueStream. Link then starts a background thread that drains the
 * stream's outgoing bytes to the device in 20-byte packets until Disconnect clears the shared
 * _linked flag. Every awaited device call is bounded by TimeoutAfter.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using System.IO;
using Windows.Devices.Enumeration;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Concurrent;
using Windows.Devices.Bluetooth;
using Windows.Storage.Streams;
using System.Runtime.InteropServices.WindowsRuntime;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;
using InTheHand.Net;
using belratec;

namespace BluetoothLE
{
    /// <summary>
    /// https://stackoverflow.com/questions/4238345/asynchronously-wait-for-taskt-to-complete-with-timeout
    /// This extension method will apply to all Task<TResult> instances and allow you to provide a timeout for how long to wait for the task to complete:
    /// </summary>

    public static class TaskExtensions
    {
        /// <summary>
        /// Returns the task's own result, or throws TimeoutException when the delay ends first; the
        /// task itself gets no cancellation and keeps running.
        /// </summary>
        public static async Task<TResult> TimeoutAfter<TResult>(this Task<TResult> task, TimeSpan timeout)
        {
            using (var timeoutCancellationTokenSource = new CancellationTokenSource())
            {
                var completedTask = await Task.WhenAny(task, Task.Delay(timeout, timeoutCancellationTokenSource.Token));
                if (completedTask == task)
                {
                    // Cancelling stops the pending delay so its timer does not run on after the
                    // result is back.
                    timeoutCancellationTokenSource.Cancel();
                    return await task;  // Very important in order to propagate exceptions
                }
                else
                {
                    throw new TimeoutException("The operation has timed out.");
                }
            }
        }
    }

    /// <summary>
    /// Holds two separate byte queues: Write fills WriteQueue, which the transport empties with
    /// Send, and Recv fills ReadQueue, which the program empties with Read or ReadLines. Concurrent
    /// queues let the notification callback and the packet thread work alongside the program's
    /// calls.
    /// </summary>
    public class QueueStream : Stream
    {
        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        /// <summary>
        /// Counts only bytes waiting to be read, not those queued for sending.
        /// </summary>
        public override long Length => ReadQueue.Count;
        public override long Position
        {
            get { return 0; }
            set { throw new NotImplementedException("QueueStream is not seekable"); }
        }

        protected readonly ConcurrentQueue<byte> ReadQueue = new ConcurrentQueue<byte>();
        protected readonly ConcurrentQueue<byte> WriteQueue = new ConcurrentQueue<byte>();

        /// <summary>
        /// Discards pending bytes in both directions instead of pushing any out.
        /// </summary>
        public override void Flush()
        {
            Byte value;
            while (ReadQueue.TryDequeue(out value)) { }

            while (WriteQueue.TryDequeue(out value)) { }

        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            // Checks only the room after offset, e.g. a 10-byte buffer with offset 4 and count 7
            // leaves 6 slots and throws.
            if (buffer.Length - offset < count)
                throw new Exception("buffer length is less that the specified count");

            var i = 0;

            byte value;
            // Returns whatever is queued, up to count, without waiting; with 3 bytes queued and
            // count 20 it returns 3.
            while (i < count && ReadQueue.TryDequeue(out value))
            {
                buffer[offset + i++] = value;
            }

            // An empty queue gives a 1 ms sleep and a return of 0, which here means no data yet
            // rather than end of stream, so a polling caller does not spin flat out.
            if (i == 0)
                System.Threading.Thread.Sleep(1);

            return i;
        }

        /// <summary>
        /// Blocks, polling the queue, until numberOfLines line ends are seen; each byte becomes one
        /// char, and \r, \n or \r\n each count as one line end written as Environment.NewLine.
        /// </summary>
        public string ReadLines(int numberOfLines = 1)
        {
            int i = 0;
            StringBuilder sb = new StringBuilder();

            // Both predicates return false, so the loop ends only when enough lines are read.
            var isConnected = new Func<bool>(() =>
            {
                return false;
            });

            var isClosing = new Func<bool>(() =>
            {
                return false;
            });

            while (!isConnected() && !isClosing() && i < numberOfLines)
            {
                byte value;
                if (ReadQueue.TryDequeue(out value))
                {
                    if (value == '\r' || value == '\n')
                    {
                        if (value == '\r')
                        {
                            // After \r it waits until a next byte is present to peek at: "OK\r\n"
                            // yields "OK" plus one newline, while in "A\rB" the B stays queued for
                            // the next pass.
                            byte nextValue = 0;
                            while (!isConnected() && !isClosing() && !ReadQueue.TryPeek(out nextValue));
                            if (nextValue == '\n')
                            {
                                ReadQueue.TryDequeue(out nextValue);
                            }
                        }
                        sb.Append(Environment.NewLine);
                        i++;
                    }
                    else
                    {
                        sb.Append((char)value);
                    }
                }
            }
            return sb.ToString();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotImplementedException();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Only queues the bytes; nothing reaches the device until Send takes them.
            var last = offset + count;

            for (var i = offset; i < last; i++)
                WriteQueue.Enqueue(buffer[i]);
        }

        /// <summary>
        /// Mirrors Read on WriteQueue but never sleeps, returning 0 at once when nothing is
        /// pending.
        /// </summary>
        public int Send(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");

            if (buffer.Length - offset < count)
                throw new Exception("buffer length is less that the specified count");

            var i = 0;

            byte value;
            while (i < count && WriteQueue.TryDequeue(out value))
            {
                buffer[offset + i++] = value;
            }
            return i;
        }

        /// <summary>
        /// Called from the notification handler to append received bytes for Read.
        /// </summary>
        public void Recv(byte[] buffer, int offset, int count)
        {
            var last = offset + count;

            for (var i = offset; i < last; i++)
                ReadQueue.Enqueue(buffer[i]);

        }
    }

    /// <summary>
    /// Bluetooth LE analyzers: Start lists them in the connect pane, Connect links one through its
    /// GATT serial service, carrying the bytes through a QueueStream.
    /// </summary>
    public static class Ble
    {
        private static readonly Guid SerialService = new Guid("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        /// <summary>
        /// Rx is written by the packet thread; Tx delivers the device's bytes by notification.
        /// </summary>
        private static readonly Guid RxCharacteristic = new Guid("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly Guid TxCharacteristic = new Guid("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
        /// <summary>
        /// Applies to each awaited step on its own, so one Link can take several times this long.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

        private static DeviceWatcher _watcher;
        private static GattDeviceService _service;
        /// <summary>
        /// Volatile because the packet thread reads it while Disconnect writes it from another
        /// thread.
        /// </summary>
        private static volatile bool _linked;

        /// <summary>
        /// (Re)starts watching; each analyzer found is added to the device list once.
        /// </summary>
        public static void Start()
        {
            // Start can be called again; the previous watcher is stopped before a new one replaces
            // it.
            _watcher?.Stop();
            _watcher = DeviceInformation.CreateWatcher(BluetoothLEDevice.GetDeviceSelector());
            _watcher.Added += (sender, info) =>
            {
                // Only devices whose names contain one of these substrings are listed.
                if (!(info.Name.Contains("DALNELOR") || info.Name.Contains("Taltalia") || info.Name.Contains("Model") || info.Name.Contains("ZENVOVAN")))
                {
                    return;
                }
                // The watcher may report before the program has finished starting.
                for (int i = 0; i < 100 && Program.main?.cmd?.BtManager == null; i++)
                {
                    Thread.Sleep(100);
                }
                // If the program is not ready after about 10 seconds (100 waits of 100 ms), the
                // device is skipped; matching on Id keeps a device reported twice from being added
                // twice.
                var list = Program.main?.cmd?.BtManager?.DeviceList;
                if (list == null || list.Any(d => d.Ble?.Id == info.Id))
                {
                    return;
                }
                // Added runs on a watcher thread, so the list is changed through Invoke on the UI
                // thread.
                Program.main.Invoke(new MethodInvoker(() => list.Add(new BluetoothDevice { Name = info.Name, Ble = info })));
                Program.main.ConnectDock.RefreshList();
            };
            _watcher.Start();
        }

        public static bool Connect(DeviceInformation info, out QueueStream stream)
        {
            stream = null;
            try
            {
                // Task.Run keeps Link's continuations off the caller's context while Result
                // blocks; any failure, including a timeout, is traced and Connect returns false.
                stream = Task.Run(() => Link(info)).Result;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
            return stream != null;
        }

        private static async Task<QueueStream> Link(DeviceInformation info)
        {
            var device = await BluetoothLEDevice.FromIdAsync(info.Id).AsTask().TimeoutAfter(Timeout);
            var services = await device.GetGattServicesForUuidAsync(SerialService).AsTask().TimeoutAfter(Timeout);
            // Returns null when the service is absent or the query fails.
            if (services.Status != GattCommunicationStatus.Success || services.Services.Count == 0)
            {
                return null;
            }
            // Kept so Disconnect can dispose it.
            _service = services.Services[0];
            // Indexing throws when a characteristic is missing, which Connect catches.
            var rx = (await _service.GetCharacteristicsForUuidAsync(RxCharacteristic).AsTask().TimeoutAfter(Timeout)).Characteristics[0];
            var tx = (await _service.GetCharacteristicsForUuidAsync(TxCharacteristic).AsTask().TimeoutAfter(Timeout)).Characteristics[0];

            var stream = new QueueStream();
            // The handler is attached before notifications are switched on, so bytes arriving
            // right after are already routed into the stream.
            tx.ValueChanged += (sender, args) =>
            {
                var bytes = args.CharacteristicValue.ToArray();
                stream.Recv(bytes, 0, bytes.Length);
            };
            if (await tx.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify).AsTask().TimeoutAfter(Timeout) != GattCommunicationStatus.Success)
            {
                return null;
            }

            // Drains what the program writes into the serial service, one LE packet at a time.
            _linked = true;
            // Each pass sends up to 20 bytes, so 45 bytes written become packets of 20, 20 and 5;
            // Wait keeps writes one at a time and in order.
            new Thread(() =>
            {
                var packet = new byte[20];
                while (_linked)
                {
                    int n = stream.Send(packet, 0, packet.Length);
                    if (n == 0)
                    {
                        Thread.Sleep(1);
                        continue;
                    }
                    rx.WriteValueAsync(packet.Take(n).ToArray().AsBuffer()).AsTask().TimeoutAfter(Timeout).Wait();
                }
            }) { IsBackground = true }.Start();
            return stream;
        }

        public static void Disconnect()
        {
            // Clearing the flag ends the packet loop after its current write; bytes still queued
            // in the stream stay there.
            _linked = false;
            _service?.Dispose();
            _service = null;
        }
    }
}
