/*
 * Holds one meter reading as a packed 32-bit word and converts it to and from doubles, byte arrays
 * and display text. Bit 0 is overload, bit 1 is sign, bits 2–4 are the decimal exponent, bits 5–8
 * the prefix code, bits 9–13 the unit code and bits 14–31 an unsigned count, so the magnitude is
 * count / 10^exponent scaled by the prefix. The double constructors pick exponent and prefix from
 * a unit and range, while the FloatTo factories use fixed thresholds. A count of 0x3FFFF or a unit
 * of 0 marks a blank reading.
 */
using System;
using System.Text;

namespace belratec
{
    public class RawValue:IComparable
    {
        /// <summary>
        /// The six fields are public and never masked, so each must fit its slot of 1, 1, 3, 4, 5
        /// or 18 bits. Otherwise ToBytes and ValueToBinary spill it into the neighbouring field;
        /// for example, exponent 8 sets the low prefix bit.
        /// </summary>
        public uint overload;
        public uint sign;
        public uint exponent;
        public uint unitFactor;
        public uint unit;
        public uint count;

        /// <summary>
        /// sb is a scratch buffer that ValueToNumberStr and ValueToUnit each clear before use. sb2
        /// is kept separate so ValueToStr can join their two results without either call wiping it.
        /// </summary>
        StringBuilder sb = new StringBuilder();
        StringBuilder sb2 = new StringBuilder();

        /// <summary>
        /// Unpacks each field by mask and shift, the inverse of ValueToBinary. Passing 0 leaves
        /// every field zero, which the factories use as a starting point.
        /// </summary>
        public RawValue(uint rawData)
        {
            overload = rawData & 0x1;
            sign = (rawData & 0x2) >> 1;
            exponent = (rawData & 0x1C) >> 2;
            unitFactor = (rawData & 0x1E0) >> 5;
            unit = (rawData & 0x3E00) >> 9;
            count = (rawData & 0xFFFFC000) >> 14;
        }
        public RawValue(byte[] raw)
        {
            // Reads the first four bytes in the platform's byte order, matching
            // BitConverter.GetBytes in ToBytes so the two round-trip. The array needs at least
            // four bytes.
            uint raw32 = BitConverter.ToUInt32(raw, 0);
            overload = raw32 & 0x1;
            sign = (raw32 & 0x2) >> 1;
            exponent = (raw32 & 0x1C) >> 2;
            unitFactor = (raw32 & 0x1E0) >> 5;
            unit = (raw32 & 0x3E00) >> 9;
            count = (raw32 & 0xFFFFC000) >> 14;
        }

        /// <summary>
        /// Encodes a resistance with unit 14 (shown as Ω), and the milli ranges switch the prefix
        /// from 4 to 3. For example, 0.0025 in OHM3M becomes count 2500, exponent 3 and prefix m,
        /// which reads back as 2.500 mΩ.
        /// </summary>
        public RawValue(double f, OHM_RANGE range, bool ol)
        {
            unit = 14;
            unitFactor = 4;
            exponent = 0;
            overload = 0;
            sign = 0;
            // The range is chosen from the size of the input, whatever its sign.
            if (range == OHM_RANGE.NONE)
            {
                if (Math.Abs(f) <= 0.003)
                {
                    range = OHM_RANGE.OHM3M;
                }
                else if (Math.Abs(f) <= 0.03)
                {
                    range = OHM_RANGE.OHM30M;
                }
                else if (Math.Abs(f) <= 0.3)
                {
                    range = OHM_RANGE.OHM300M;
                }
                else if (Math.Abs(f) <= 3)
                {
                    range = OHM_RANGE.OHM3;
                }
                else if (Math.Abs(f) <= 30)
                {
                    range = OHM_RANGE.OHM30;
                }
                else
                {
                    range = OHM_RANGE.OHM300;
                }
            }

            // The overload flag only sets a bit: count is still computed, and ValueToNumberStr
            // shows OL in its place.
            if (ol)
            {
                overload = 1;
            }
            // The magnitude is made non-negative here because Convert.ToUInt32 rejects negative
            // values; the sign travels in its own bit instead.
            if (f < 0)
            {
                sign = 1;
                f *= -1;
            }
            // Each range fixes the number of decimals. With f = 12.3, auto-ranging picks OHM30,
            // count becomes 1230, and exponent 2 reads it back as 12.30. A range value outside the
            // listed cases leaves count at 0.
            switch (range)
            {
                case OHM_RANGE.OHM3M:
                    count = Convert.ToUInt32(ROUNDING(f * 1000 * 1000, 0));
                    exponent = 3;
                    unitFactor = 3;
                    break;
                case OHM_RANGE.OHM30M:
                    count = Convert.ToUInt32(ROUNDING(f * 1000 * 100, 0));
                    exponent = 2;
                    unitFactor = 3;
                    break;
                case OHM_RANGE.OHM300M:
                    count = Convert.ToUInt32(ROUNDING(f * 1000 * 10, 0));
                    exponent = 1;
                    unitFactor = 3;
                    break;
                case OHM_RANGE.OHM3:
                    count = Convert.ToUInt32(ROUNDING(f * 1000, 0));
                    exponent = 3;
                    break;
                case OHM_RANGE.OHM30:
                    count = Convert.ToUInt32(ROUNDING(f * 100, 0));
                    exponent = 2;
                    break;
                case OHM_RANGE.OHM300:
                    // At this 0.1 Ω resolution, magnitudes above about 26214 give counts beyond
                    // 262143, which no longer fit the 18-bit count slot.
                    count = Convert.ToUInt32(ROUNDING(f * 10, 0));
                    exponent = 1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Encodes a temperature with unit 6 (shown as °C) at a fixed 0.1 resolution. For example,
        /// -21.37 gives sign 1, count 214 and exponent 1, which reads back as -21.4.
        /// </summary>
        public RawValue(double f, bool ol)
        {
            unit = 6;
            unitFactor = 4;
            exponent = 0;
            overload = 0;
            sign = 0;
            if (ol)
            {
                overload = 1;
            }
            if (f < 0)
            {
                sign = 1;
                f *= -1;
            }

            count = Convert.ToUInt32(ROUNDING(f * 10, 0));
            exponent = 1;
        }
        /// <summary>
        /// Encodes a voltage with unit 1 (shown as V). Without a range, magnitudes up to 5 get
        /// three decimals, up to 50 two, and above that one, so 3.3 becomes count 3300 at exponent
        /// 3.
        /// </summary>
        public RawValue(double f, VOLT_RANGE range, bool ol)
        {
            unit = 1;
            unitFactor = 4;
            exponent = 0;
            overload = 0;
            sign = 0;
            if (range == VOLT_RANGE.NONE)
            {
                if (Math.Abs(f) <= 5)
                {
                    range = VOLT_RANGE.DC_5;
                }
                else if (Math.Abs(f) <= 50)
                {
                    range = VOLT_RANGE.DC_50;
                }
                else
                {
                    range = VOLT_RANGE.DC_500;
                }
            }

            if (ol)
            {
                overload = 1;
            }
            if (f < 0)
            {
                sign = 1;
                f *= -1;
            }
            switch (range)
            {
                case VOLT_RANGE.DC_5:
                    count = Convert.ToUInt32(ROUNDING(f * 1000, 0));
                    exponent = 3;
                    break;
                case VOLT_RANGE.DC_50:
                    count = Convert.ToUInt32(ROUNDING(f * 100, 0));
                    exponent = 2;
                    break;
                case VOLT_RANGE.DC_500:
                // Auto-ranging never chooses AC_600, but when passed explicitly it shares the 0.1
                // V resolution of DC_500.
                case VOLT_RANGE.AC_600:
                    count = Convert.ToUInt32(ROUNDING(f * 10, 0));
                    exponent = 1;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Orders by decoded value with the larger first, so sorting readings puts them in
        /// descending order. obj must be a RawValue or the cast throws, and two blank readings
        /// compare equal because both decode to 0.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            RawValue other = (RawValue)obj;
            if (ValueToFloat() > other.ValueToFloat())
            {
                return -1;
            }
            else if (ValueToFloat() == other.ValueToFloat())
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Rounds to dig decimals with halves going up; for example, ROUNDING(1234.5, 0) is
        /// Math.Floor(1235.0) = 1235.
        /// </summary>
        private static double ROUNDING(double x, int dig)
        {
            return Math.Floor(x * Math.Pow(10, dig) + 0.5) / Math.Pow(10, dig);
        }
        public byte[] ToBytes()
        {
            uint val = 0;
            val |= overload;
            val |= (sign << 1);
            val |= (exponent << 2);
            val |= (unitFactor << 5);
            val |= (unit << 9);
            val |= (count << 14);
            return BitConverter.GetBytes(val);
        }

        public enum OHM_RANGE
        {
            NONE,
            OHM3M,
            OHM30M,
            OHM300M,
            OHM3,
            OHM30,
            OHM300
        }

        public enum VOLT_RANGE
        {
            NONE,
            DC_5,
            DC_50,
            DC_500,
            AC_600
        }

        public double ValueToFloat()
        {
            double r = 0;
            // Blank readings decode to 0 instead of their count. The overload flag is not
            // consulted here, so an overloaded reading still returns its count.
            if (unit == 0 || count == 0x3FFFF)
            {
                return 0;
            }
            r = count;
            // Exponent 0 or an unlisted code leaves the count unscaled, and prefix 4 or an
            // unlisted code multiplies by 1. For example, count 2500, exponent 3 and prefix 3 give
            // 2.5 × 0.001 = 0.0025.
            switch (exponent)
            {
                case 1:
                    r *= 0.1;
                    break;
                case 2:
                    r *= 0.01;
                    break;
                case 3:
                    r *= 0.001;
                    break;
                case 4:
                    r *= 0.0001;
                    break;
                case 5:
                    r *= 0.00001;
                    break;
                case 6:
                    r *= 0.000001;
                    break;
                case 7:
                    r *= 0.0000001;
                    break;
                default:
                    break;
            }
            switch (unitFactor)
            {
                case 0:
                    r *= 0.000000000001;
                    break;
                case 1:
                    r *= 0.000000001;
                    break;
                case 2:
                    r *= 0.000001;
                    break;
                case 3:
                    r *= 0.001;
                    break;
                case 5:
                    r *= 1000;
                    break;
                case 6:
                    r *= 1000 * 1000;
                    break;
                case 7:
                    r *= 1000 * 1000 * 1000;
                    break;
                case 8:
                    // The cast to double comes before the last multiply because 10^12 does not fit
                    // in an int.
                    r *= (double)(1000 * 1000 * 1000) * 1000;
                    break;
                default:
                    break;
            }
            if (sign == 1)
            {
                r *= -1;
            }
            return r;
        }

        public string ValueToNumberStr(bool PadWithZeros, int length)
        {
            string r;
            // The checks run in order, blank first and then overload, so a blank reading with the
            // overload bit set still shows ----.
            if (unit == 0 || count == 0x3FFFF)
            {
                r = "----";
            }else if (overload == 1)
            {
                r = ((sign == 0) ? "" : "-") + "  OL ";
            }else if (exponent == 0)
            {
                r = ((sign == 0) ? "" : "-") + count.ToString();
            }
            else
            {
                // Builds a custom format with length − exponent integer zeros and exponent decimal
                // zeros. Length 4 and exponent 1 give 000.0, so 12.3 prints as 012.3, and any
                // extra integer digits still print. The point in the pattern is a
                // decimal-separator placeholder, so the current culture's separator appears.
                double val = count / Math.Pow(10,exponent) * ((sign == 0) ? 1 : -1);
                sb.Length = 0;
                for (int i = 0; i < (length - exponent); i++)
                {
                    sb.Append("0");
                }
                sb.Append(".");
                for (int i = 0; i < exponent; i++)
                {
                    sb.Append("0");
                }
                r = val.ToString(sb.ToString());
            }
            return r;
        }

        /// <summary>
        /// Joins the prefix and unit symbols, and unknown codes add nothing. Prefix 4 yields a
        /// space, so plain units stand apart from the number (1.235 Ω) while prefixed ones do not
        /// (2.500mΩ). Unit 0 returns an empty string.
        /// </summary>
        public string ValueToUnit()
        {
            sb.Length = 0;
            if (unit == 0)
            {
                return "";
            }



            string UnitFactorStr = "";
            string UnitStr = "";

            switch (unitFactor)
            {
                case 0x0:
                    UnitFactorStr = "p";
                    break;
                case 0x1:
                    UnitFactorStr = "n";
                    break;
                case 0x2:
                    UnitFactorStr = "μ";
                    break;
                case 0x3:
                    UnitFactorStr = "m";
                    break;
                case 0x4:
                    UnitFactorStr = " ";
                    break;
                case 0x5:
                    UnitFactorStr = "k";
                    break;
                case 0x6:
                    UnitFactorStr = "M";
                    break;
                case 0x7:
                    UnitFactorStr = "G";
                    break;
                case 0x8:
                    UnitFactorStr = "T";
                    break;
                default:
                    break;
            }
            switch (unit)
            {

                case 0x1:
                    UnitStr = "V";
                    break;
                case 0x2:
                    UnitStr = "A";
                    break;
                case 0xE:
                    UnitStr = "Ω";
                    break;
                case 0x6:
                    UnitStr = "°C";
                    break;
                case 0x7:
                    UnitStr = "°F";
                    break;
                case 0x8:
                    UnitStr = "Hz";
                    break;
                case 0x3:
                    UnitStr = "W";
                    break;
                case 0xC:
                    UnitStr = "Ah";
                    break;
                default:
                    break;
            }


            sb.Append(UnitFactorStr);
            sb.Append(UnitStr);

             return sb.ToString();
        }
        /// <summary>
        /// ToString calls this with length 4, so a 2.5 mΩ reading from OHM3M prints as 2.500mΩ and
        /// an overloaded one as "  OL " followed by its unit.
        /// </summary>
        public string ValueToStr(bool PadWithZeros,int length)
        {
            sb2.Length = 0;
            sb2.Append(ValueToNumberStr(PadWithZeros,length));
            sb2.Append(ValueToUnit());
            return sb2.ToString();
        }
        /// <summary>
        /// Gives the same word that ToBytes converts to bytes, so new RawValue(x.ValueToBinary())
        /// reproduces x whenever every field fits its slot.
        /// </summary>
        public uint ValueToBinary()
        {
            return overload | (sign << 1) | (exponent << 2) | (unitFactor << 5) | (unit << 9) | (count << 14);
        }

        /// <summary>
        /// Picks the resolution from the magnitude: above 0.4 it uses three decimals in Ω, and
        /// below that milliohms with one, two or three decimals. For example, 0.25 gives count
        /// 2500, exponent 1 and prefix m, which reads as 250.0 mΩ.
        /// </summary>
        public static RawValue FloatToImpeValue(double f)
        {
            RawValue r = new RawValue(0);
            r.overload = 0;
            r.sign = (uint)((f < 0) ? 1 : 0);
            r.unit = 14;

            double absf = (f < 0) ? f * -1 : f;
            if (absf > 0.4)
            {
                r.exponent = 3;
                r.unitFactor = 4;
                r.count = Convert.ToUInt32(absf * 1000 + 0.5);
            }
            else if (absf > 0.04)
            {
                r.exponent = 1;
                r.unitFactor = 3;
                r.count = Convert.ToUInt32(absf * 10000 + 0.5);
            }
            else if (absf > 0.004)
            {
                r.exponent = 2;
                r.unitFactor = 3;
                r.count = Convert.ToUInt32(absf * 100000 + 0.5);
            }
            else
            {
                r.exponent = 3;
                r.unitFactor = 3;
                r.count = Convert.ToUInt32(absf * 1000000 + 0.5);
            }
            return r;
        }
        /// <summary>
        /// Volts use one decimal above 44, two above 4.4, and three otherwise, so 12 gives count
        /// 1200 at exponent 2, which reads as 12.00 V.
        /// </summary>
        public static RawValue FloatToVoltValue(double f)
        {
            RawValue r = new RawValue(0);
            r.overload = 0;
            r.sign = (uint)((f < 0) ? 1 : 0);
            r.unit = 1;

            double absf = (f < 0) ? f * -1 : f;
            if (absf > 44)
            {
                r.exponent = 1;
                r.unitFactor = 4;
                r.count = Convert.ToUInt32(absf * 10 + 0.5);
            }
            else if (absf > 4.4)
            {
                r.exponent = 2;
                r.unitFactor = 4;
                r.count = Convert.ToUInt32(absf * 100 + 0.5);
            }
            else
            {
                r.exponent = 3;
                r.unitFactor = 4;
                r.count = Convert.ToUInt32(absf * 1000 + 0.5);
            }
            return r;
        }
        /// <summary>
        /// Always uses one decimal with unit 0xC (shown as Ah); for example, 5 gives count 50 at
        /// exponent 1.
        /// </summary>
        public static RawValue FloatToCapacityValue(double f)
        {
            RawValue r = new RawValue(0);
            r.overload = 0;
            r.sign = (uint)((f < 0) ? 1 : 0);
            r.unit = 0xC;

            double absf = (f < 0) ? f * -1 : f;
            
            r.exponent = 1;
            r.unitFactor = 4;
            r.count = Convert.ToUInt32(absf * 10 + 0.5);
            
            return r;
        }
        public override string ToString()
        {
            return ValueToStr(true,4);
        }
        public double ToDouble()
        {

            return ValueToFloat();
        }
        /// <summary>
        /// Unit 0 and count 0x3FFFF make a reading for which ValueToFloat returns 0 and ToString
        /// returns ----.
        /// </summary>
        static RawValue BlankValue()
        {
            return new RawValue(0)
            {
                count = 0x3FFFF,
                exponent = 0,
                overload = 0,
                sign = 0,
                unit = 0,
                unitFactor = 4
            };
        }
    }
}
