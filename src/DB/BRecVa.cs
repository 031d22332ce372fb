/*
 * Plain property bag for one record: a device serial string, two long indexes, three strings, a
 * timestamp and two long millisecond values, with no logic.
 */
using System;

namespace belratec.DB
{
    public class BRecVa
    {
        public string DevSerialNum { get; set; }
        public long StringIdx { get; set; }
        public long Idx { get; set; }
        public string Mode { get; set; }
        public string Main { get; set; }
        public string Sub { get; set; }
        public DateTime Time { get; set; }
        public long MainMilli { get; set; }
        public long SubMilli { get; set; }
    }
}
