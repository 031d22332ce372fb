using System;

namespace belratec.DB
{
    /// <summary>
    /// One battery string of a device with its limits (impedance in micro-ohms, voltage in
    /// millivolts) and its modification and transfer times.
    /// </summary>
    public class BString
    {
        public string DevSerialNum { get; set; }
        public long StringIdx { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public long NumOfCell { get; set; }
        public long ImRef { get; set; }
        public long ImUp1 { get; set; }
        public long ImUp2 { get; set; }
        public long VoltRef { get; set; }
        public long VoltLo { get; set; }
        public DateTime ModTime { get; set; }
        public DateTime TransferTime { get; set; }
        public DateTime VaModTime { get; set; }
        public DateTime VaTransferTime { get; set; }
    }
}
