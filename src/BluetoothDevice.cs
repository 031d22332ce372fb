/*
 * Holds a display name alongside a classic Bluetooth record and a Windows device-enumeration
 * entry.
 */
using InTheHand.Net.Sockets;
using Windows.Devices.Enumeration;

namespace belratec
{
    public class BluetoothDevice
    {
        public BluetoothDeviceInfo Bl;
        public DeviceInformation Ble;

        public string Name
        {
            get;
            set;
        }
    }
}
