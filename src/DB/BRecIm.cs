using System;

namespace belratec.DB
{
    /// <summary>
    /// One cell reading of a round; the texts as the device sent them and their values in
    /// micro-ohms, millivolts and tenths of a degree.
    /// </summary>
    public class BRecIm
    {
        public string DevSerialNum { get; set; }
        public long StringIdx { get; set; }
        public long RoundIdx { get; set; }
        public long CellIdx { get; set; }
        public string Impedance { get; set; }
        public string Volt { get; set; }
        public string Temp { get; set; }
        public DateTime Time { get; set; }
        public long ImMicro { get; set; }
        public long VoltMilli { get; set; }
        public long TempCenti { get; set; }
    }
}
