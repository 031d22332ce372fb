/*
 * Builds axis ticks: a step of 1, 2 or 5 times a power of ten, with the bounds widened outward to
 * multiples of it.
 */
using System;
using System.Collections.Generic;

namespace belratec
{
    internal static class nicenum
    {
        private const int NTICK = 5;

        public static List<double> loose_label(double min, double max, out double interval)
        {
            // With min 3 and max 97, the range 94 rounds up to 100, and 100/4 is 25, which rounds
            // to 20. The bounds become 0 and 100, giving ticks 0 to 100 by 20.
            var min_tick = getnicenum(getnicenum(max - min, false) / (NTICK - 1), true);
            var graphmin = Math.Floor(min / min_tick) * min_tick;    // 그래프에서 아래쪽에 표시될 최소값
            var graphmax = Math.Ceiling(max / min_tick) * min_tick;  // 그래프에서 위쪽에 표시될 최대값

            interval = min_tick;

            List<double> ticks = new List<double>();
            // The half-step margin keeps graphmax in the list despite floating-point error.
            for (var x = graphmin; x < graphmax + 0.5 * min_tick; x = x + min_tick)
            {
                ticks.Add(x);
            }

            return ticks;
        }

        public static double getnicenum(double x, bool round)
        {
            var exp = (int)Math.Floor(Math.Log10(x));
            var f = x / Math.Pow(10, exp);

            double nf;
            // Rounding maps the mantissa to 1, 2, 5 or 10 with cut points 1.5, 3 and 7; otherwise
            // it takes the smallest of these not below it, so 2.5 gives 2 or 5.
            if (round)
            {
                if (f < 1.5)
                {
                    nf = 1;
                }
                else if (f < 3)
                {
                    nf = 2;
                }
                else if (f < 7)
                {
                    nf = 5;
                }
                else
                {
                    nf = 10;
                }
            }
            else
            {
                if (f <= 1)
                {
                    nf = 1;
                }
                else if (f <= 2)
                {
                    nf = 2;
                }
                else if (f <= 5)
                {
                    nf = 5;
                }
                else
                {
                    nf = 10;
                }
            }

            return nf * Math.Pow(10, exp);
        }
    }
}
