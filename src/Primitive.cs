/*
 * Packs the fields of a struct that carry a BitfieldLengthAttribute into one long. Each tagged
 * field takes the next run of bits upward from bit 0, in the order reflection lists the fields,
 * and untagged fields take no bits.
 */
using System;
using System.Reflection;
namespace belratec
{
    [AttributeUsage(AttributeTargets.Field)] sealed class BitfieldLengthAttribute : Attribute
    {
        public BitfieldLengthAttribute(UInt32 length)
        {
            Length = length;
        }
        public UInt32 Length { get; }
    }
    static class PrimitiveConversion
    {
        public static long ToLong<T>(T t) where T : struct
        {
            long r = 0;
            int pos = 0;
            foreach (var f in t.GetType().GetFields()) {
                object[] attrs = f.GetCustomAttributes(typeof(BitfieldLengthAttribute), false);
                if (attrs.Length == 1) {
                    UInt32 size = ((BitfieldLengthAttribute)attrs[0]).Length;
                    long mask = 0;
                    for (int i=0;i<size;i++) {
                        mask |= (1 << i);
                    }
                    // Each tagged field must be a uint because the boxed value is unboxed straight
                    // to uint. For example, fields of lengths 3 and 2 holding 5 and 3 give 5 | (3
                    // << 3) = 29.
                    r |= (((uint)f.GetValue(t)) & mask) << pos;
                    pos += (int)size;
                }
            }
            return r;
        }
    }
}
