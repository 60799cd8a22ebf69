/*
 * Converts microseconds to a TimeSpan, rounding to the nearest 100-nanosecond tick; for example,
 * 2.5 becomes 25 ticks.
 */
using System;

namespace EmbeddedHelper
{
    public class PreciseTimespan
    {
        public static TimeSpan FromMicroseconds(double value)
        {
            long totalTimeTicks = (long)Math.Round(TimeSpan.TicksPerMillisecond * value / 1e3);
            return TimeSpan.FromTicks(totalTimeTicks);
        }
    }
}
