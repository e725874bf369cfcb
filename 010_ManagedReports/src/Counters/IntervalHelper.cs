/*
 * Computes how much of a day a working-time window covers, using the same tuple shape as
 * WorkingTime. Null or equal bounds give a full day. An end before the start wraps past midnight,
 * so 22:00 to 06:00 gives 6 + 24 − 22 = 8 hours, and 09:00 to 00:00 gives 15 hours.
 */
using System;

namespace ManagedReports.Counters
{
    public static class IntervalHelper
    {
        public static TimeSpan GetDayLength(TimeSpan since, TimeSpan till)
        {
            if (since == till)
            {
                return TimeSpan.FromDays(1);
            }

            if (since < till)
            {
                return till - since;
            }

            if (till == TimeSpan.Zero)
            {
                return TimeSpan.FromDays(1) - since;
            }

            return till + TimeSpan.FromDays(1) - since;
        }

        public static TimeSpan GetDayLength(Tuple<TimeSpan, TimeSpan> interval)
        {
            if (interval == null)
            {
                return TimeSpan.FromDays(1);
            }

            return GetDayLength(interval.Item1, interval.Item2);
        }
    }
}
