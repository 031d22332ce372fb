/*
 * Holds one record: a time with im, temp and vo readings.
 */
using System;

namespace belratec
{
    public class RECIM
    {
        public RawValue im;
        public RawValue temp;
        public DateTime time;
        public RawValue vo;
    }
}
