/*
 * Divides a time span by a double, truncating ticks: 10 ticks over 4 gives 2.
 */
using System;

namespace CSM.Common.Extensions
{
    public static class TimeSpanExtensions
    {
        public static TimeSpan Divide(this TimeSpan time, double divider)
        {
            return TimeSpan.FromTicks((long)(time.Ticks / divider));
        }
    }
}
