// Stand-in for the 32feet (InTheHand.Net) members the program calls, over the stand-in radio:
// discovery lists the classic stand-in analyzers, pairing is remembered for the run, and a
// connection is a TCP stream to the analyzer's loopback endpoint.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using InTheHand.Net.Sockets;
using Stubs;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        public BluetoothAddress(ulong value)
        {
            Value = value;
        }

        public ulong Value { get; }

        public static bool operator ==(BluetoothAddress a, BluetoothAddress b) => a?.Value == b?.Value;
        public static bool operator !=(BluetoothAddress a, BluetoothAddress b) => !(a == b);
        public override bool Equals(object obj) => obj is BluetoothAddress other && other.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString("X12");
    }
}

namespace InTheHand.Net.Bluetooth
{
    public class BluetoothRadio
    {
        /// <summary>
        /// A radio exists only while BT_ANALYZERS is set, whatever hardware the host has.
        /// </summary>
        public static BluetoothRadio Default => StandInRadio.Present ? new BluetoothRadio() : null;
    }

    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        internal static readonly HashSet<ulong> Paired = new HashSet<ulong>();

        /// <summary>
        /// The stand-in analyzers take the PIN 1234.
        /// </summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            // Only PIN 1234 and a listed address pair, and pairings last only for this run.
            if (pin != "1234" || StandInRadio.Find(device.Value) == null)
            {
                return false;
            }
            lock (Paired)
            {
                Paired.Add(device.Value);
            }
            return true;
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        internal BluetoothDeviceInfo(StandInDevice device)
        {
            DeviceName = device.Name;
            DeviceAddress = new BluetoothAddress(device.Address);
        }

        public string DeviceName { get; }
        public BluetoothAddress DeviceAddress { get; }
    }

    public class BluetoothClient
    {
        private TcpClient _tcp;

        public IEnumerable<BluetoothDeviceInfo> PairedDevices
        {
            get
            {
                lock (Bluetooth.BluetoothSecurity.Paired)
                {
                    return StandInRadio.Devices.Where(d => !d.Le && Bluetooth.BluetoothSecurity.Paired.Contains(d.Address))
                        .Select(d => new BluetoothDeviceInfo(d)).ToList();
                }
            }
        }

        public bool Connected => _tcp?.Connected == true;

        /// <summary>
        /// An inquiry takes a few seconds and finds the classic devices in range.
        /// </summary>
        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            // A fixed three-second wait replaces the inquiry, and every classic entry is found.
            Thread.Sleep(3000);
            return StandInRadio.Devices.Where(d => !d.Le).Select(d => new BluetoothDeviceInfo(d)).ToArray();
        }

        public void Connect(BluetoothAddress address, Guid service)
        {
            var device = StandInRadio.Find(address.Value);
            // Any service other than the serial port fails with HostNotFound.
            if (device == null || service != Bluetooth.BluetoothService.SerialPort)
            {
                throw new SocketException((int)SocketError.HostNotFound);
            }
            _tcp = device.Open();
        }

        public NetworkStream GetStream()
        {
            return _tcp.GetStream();
        }

        public void Close()
        {
            _tcp?.Close();
            _tcp = null;
        }
    }
}
