// Stand-in for the Bluetooth radio (a device): it exists only when the environment variable
// BT_ANALYZERS names stand-in analyzers, as "name,classic|le,host:port" entries separated by ';'.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace Stubs
{
    public class StandInDevice
    {
        public string Name;
        public bool Le;
        public string Host;
        public int Port;
        public ulong Address;

        public TcpClient Open()
        {
            return new TcpClient(Host, Port);
        }
    }

    public static class StandInRadio
    {
        public static List<StandInDevice> Devices => Parse(Environment.GetEnvironmentVariable("BT_ANALYZERS"));

        public static bool Present => !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("BT_ANALYZERS"));

        private static List<StandInDevice> Parse(string setting)
        {
            var list = new List<StandInDevice>();
            foreach (var entry in (setting ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split(',');
                var endpoint = parts[2].Split(':');
                list.Add(new StandInDevice
                {
                    Name = parts[0],
                    Le = parts[1].Trim().Equals("le", StringComparison.OrdinalIgnoreCase),
                    Host = endpoint[0],
                    Port = int.Parse(endpoint[1]),
                    Address = 0x001122330000UL + (ulong)list.Count + 1
                });
            }
            return list;
        }

        public static StandInDevice Find(ulong address)
        {
            return Devices.FirstOrDefault(d => d.Address == address);
        }
    }
}
