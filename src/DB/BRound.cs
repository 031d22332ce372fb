using System;

namespace belratec.DB
{
    /// <summary>
    /// One measuring round of a string; plain settable properties with no validation or defaults.
    /// </summary>
    public class BRound
    {
        public string DevSerialNum { get; set; }
        public long StringIdx { get; set; }
        public long RoundIdx { get; set; }
        public long NumOfRec { get; set; }
        public string ImAvg { get; set; }
        public DateTime ModTime { get; set; }
        public DateTime TransferTime { get; set; }
    }
}
