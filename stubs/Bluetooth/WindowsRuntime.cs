// Stand-in for the Windows Runtime members the program's Bluetooth LE code calls, over the
// stand-in radio: the watcher finds the LE stand-in analyzers, and the GATT serial service's two
// characteristics carry bytes to and from the analyzer's loopback endpoint.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Stubs;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
        Task<TResult> Task { get; }
    }

    internal class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        public AsyncOperation(Func<TResult> work)
        {
            Task = System.Threading.Tasks.Task.Run(work);
        }

        public Task<TResult> Task { get; }
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source) => source.Task;
    }
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    internal class Buffer : IBuffer
    {
        public byte[] Data;
        public uint Length => (uint)Data.Length;
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static IBuffer AsBuffer(this byte[] source) => new global::Windows.Storage.Streams.Buffer { Data = source };
        /// <summary>
        /// The array wrapped by AsBuffer comes back as it is, not copied as the framework's ToArray
        /// does. A buffer not made by this stub fails the cast with InvalidCastException.
        /// </summary>
        public static byte[] ToArray(this IBuffer source) => ((global::Windows.Storage.Streams.Buffer)source).Data;
    }
}

namespace Windows.Devices.Enumeration
{
    public class DeviceInformation
    {
        public string Id { get; internal set; }
        public string Name { get; internal set; }

        public static DeviceWatcher CreateWatcher(string aqsFilter) => new DeviceWatcher();
    }

    /// <summary>
    /// Reports each LE stand-in analyzer once, after a short scan, as a real watcher does.
    /// </summary>
    public class DeviceWatcher
    {
        private volatile bool _stopped;

        public event TypedEventHandler<DeviceWatcher, DeviceInformation> Added;

        public void Start()
        {
            new Thread(() =>
            {
                Thread.Sleep(1000);
                foreach (var device in StandInRadio.Devices.Where(d => d.Le))
                {
                    if (_stopped) return;
                    // The Id is the device address in decimal, which FromIdAsync parses back. Only
                    // Added is offered, with none of the real watcher's Updated, Removed or
                    // EnumerationCompleted events.
                    Added?.Invoke(this, new DeviceInformation { Id = device.Address.ToString(), Name = device.Name });
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => _stopped = true;
    }
}

namespace Windows.Devices.Bluetooth
{
    public class BluetoothLEDevice : IDisposable
    {
        internal StandInDevice Device;

        public static string GetDeviceSelector() => "System.Devices.Aep.ProtocolId:=\"{bb7bb05e-5972-42b5-94fc-76eaa7084d49}\"";

        public static IAsyncOperation<BluetoothLEDevice> FromIdAsync(string deviceId) =>
            new AsyncOperation<BluetoothLEDevice>(() =>
            {
                var device = StandInRadio.Find(ulong.Parse(deviceId));
                return device == null ? null : new BluetoothLEDevice { Device = device };
            });

        /// <summary>
        /// The analyzer offers one service, the GATT serial service; connecting to it opens the
        /// loopback link.
        /// </summary>
        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid) =>
            new AsyncOperation<GattDeviceServicesResult>(() =>
            {
                var services = new List<GattDeviceService>();
                var result = new GattDeviceServicesResult { Services = services };
                try
                {
                    if (serviceUuid == GattDeviceService.SerialService)
                    {
                        services.Add(new GattDeviceService(Device.Open()));
                    }
                    result.Status = GattCommunicationStatus.Success;
                }
                catch (SocketException)
                {
                    result.Status = GattCommunicationStatus.Unreachable;
                }
                return result;
            });

        public void Dispose()
        {
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus
    {
        Success,
        Unreachable
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        None,
        Notify
    }

    public class GattDeviceServicesResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IReadOnlyList<GattDeviceService> Services { get; internal set; }
    }

    public class GattCharacteristicsResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; }
    }

    public class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    public class GattDeviceService : IDisposable
    {
        internal static readonly Guid SerialService = new Guid("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        internal static readonly Guid RxCharacteristic = new Guid("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        internal static readonly Guid TxCharacteristic = new Guid("6e400003-b5a3-f393-e0a9-e50e24dcca9e");

        private readonly TcpClient _link;

        internal GattDeviceService(TcpClient link)
        {
            _link = link;
        }

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid) =>
            new AsyncOperation<GattCharacteristicsResult>(() => new GattCharacteristicsResult
            {
                Status = GattCommunicationStatus.Success,
                Characteristics = characteristicUuid == RxCharacteristic || characteristicUuid == TxCharacteristic
                    ? new List<GattCharacteristic> { new GattCharacteristic(_link, characteristicUuid == TxCharacteristic) }
                    : new List<GattCharacteristic>()
            });

        public void Dispose()
        {
            _link.Close();
        }
    }

    public class GattCharacteristic
    {
        private readonly TcpClient _link;
        private readonly bool _notifying;

        internal GattCharacteristic(TcpClient link, bool notifying)
        {
            _link = link;
            _notifying = notifying;
        }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value) =>
            new AsyncOperation<GattCommunicationStatus>(() =>
            {
                var data = System.Runtime.InteropServices.WindowsRuntime.WindowsRuntimeBufferExtensions.ToArray(value);
                _link.GetStream().Write(data, 0, data.Length);
                return GattCommunicationStatus.Success;
            });

        /// <summary>
        /// Turning notifications on starts passing the analyzer's bytes to ValueChanged, 20 at a
        /// time as one LE packet carries.
        /// </summary>
        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(
            GattClientCharacteristicConfigurationDescriptorValue value) =>
            new AsyncOperation<GattCommunicationStatus>(() =>
            {
                // Only Notify on the TX characteristic succeeds here. Writing None returns
                // Unreachable and leaves the reading thread running, whereas the real call turns
                // notifications off. Each successful call starts one more reader thread on the
                // same stream.
                if (!_notifying || value != GattClientCharacteristicConfigurationDescriptorValue.Notify)
                {
                    return GattCommunicationStatus.Unreachable;
                }
                new Thread(() =>
                {
                    var buffer = new byte[20];
                    try
                    {
                        int n;
                        while ((n = _link.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                        {
                            ValueChanged?.Invoke(this, new GattValueChangedEventArgs { CharacteristicValue = new Windows.Storage.Streams.Buffer { Data = buffer.Take(n).ToArray() } });
                        }
                    }
                    catch (Exception)
                    {
                        // The link was closed.
                    }
                }) { IsBackground = true }.Start();
                return GattCommunicationStatus.Success;
            });
    }
}
