/*
 * Collects conversions between OLE Automation dates, DateTime values and second counts. Two OA
 * dates, 0 and -1, serve as markers that DoubleToDate and ConvertToNullIfInvalidOrZero turn into
 * null. Server and UI times differ by the machine's local offset: DateTime values switch with
 * ToLocalTime and ToUniversalTime, while second counts within a period are shifted by the current
 * offset and wrapped into that period. A separate group encodes a weekday plus time of day as
 * seconds since the start of a week whose day 0 is Sunday.
 */
using System;

namespace Garvanex.Shell.Helpers
{
    public static class ConversionHelpers
    {
        public const int SecondsPerMinute = 60;
        public const int SecondsPerHour = 60 * SecondsPerMinute;
        public const int SecondsPerDay = 24 * SecondsPerHour;
        public const int SecondsPerWeek = 7 * SecondsPerDay;

        public static readonly DateTime ZeroTime = DateTime.FromOADate(0);
        public static readonly DateTime InvalidTime = DateTime.FromOADate(-1);

        /// <summary>
        /// Converts DateTime value to new DateTime with removed milliseconds.
        /// </summary>
        public static DateTime Floor(DateTime time)
        {
            // The result has DateTimeKind.Unspecified whatever the input's kind; the ToLocalTime
            // and ToUniversalTime helpers below treat that kind as UTC and as local respectively.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
        }

        /// <summary>
        /// Converts DateTime value to new DateTime with added milliseconds until one second is up.
        /// </summary>
        public static DateTime Ceil(DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, 999);
        }

        public static DateTime FromAODate(this double date)
        {
            return DateTime.FromOADate(date);
        }

        public static DateTime? DoubleToDate(this double date)
        {
            // DateTime.FromOADate throws ArgumentException for values outside its supported range,
            // before the null check is reached.
            var dateTime = DateTime.FromOADate(date);
            return dateTime.ConvertToNullIfInvalidOrZero();
        }

        public static double GetFractionalPart(this double value)
        {
            // Keeps the sign of the input: -2.75 gives -0.75, and 2.75 gives 0.75.
            return value - Math.Truncate(value);
        }

        public static bool IsInvalidOrZero(this DateTime dateTime)
        {
            return dateTime == InvalidTime || dateTime == ZeroTime;
        }
        
        /// <summary>
        /// Converts <paramref name="dateTime"/> to null if it is <see cref="InvalidTime"/> or <see cref="ZeroTime"/>,
        /// otherwise returns <paramref name="dateTime"/>.
        /// </summary>
        public static DateTime? ConvertToNullIfInvalidOrZero(this DateTime dateTime)
        {
            return dateTime.IsInvalidOrZero() ? null : (DateTime?)dateTime;
        }

        public static DateTime FromServerToUiTime(this DateTime dateTime)
        {
            return dateTime.ToLocalTime();
        }

        public static DateTime? FromServerToUiTime(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.ToLocalTime() : (DateTime?)null;
        }

        public static DateTime FromUiToServerTime(this DateTime dateTime)
        {
            return dateTime.ToUniversalTime();
        }

        public static int FromServerToUiSeconds(this int seconds, int @base)
        {
            // The offset is the one in effect now, not at the time the seconds describe, so
            // results can differ by an hour around daylight saving changes.
            var currentOffset = (int)GetCurrentOffset().TotalSeconds;
            // It's important that resulting value is positive, therefore we need to perform
            // this double modulo math.
            var result = (seconds + currentOffset) % @base;
            // For example, seconds 100, base 86400 and offset -3600 give -3500, which becomes
            // 82900.
            if (result < 0)
                result += @base;
            return result;
        }

        public static int FromUiToServerSeconds(this int seconds, int @base)
        {
            var currentOffset = (int)GetCurrentOffset().TotalSeconds;
            // It's important that resulting value is positive, therefore we need to perform
            // this double modulo math.
            var result = (seconds - currentOffset) % @base;
            if (result < 0)
                result += @base;
            return result;
        }

        public static DateTime DoubleToTime(double seconds)
        {
            var zeroDate = new DateTime();

            // Zero or negative seconds give DateTime.MinValue; TimeToDouble reverses this for
            // positive values.
            zeroDate = seconds > 0 ? zeroDate.AddSeconds(seconds) : zeroDate;

            return zeroDate;
        }

        public static double TimeToDouble(DateTime time)
        {
            return (time - new DateTime()).TotalSeconds;
        }

        public static TimeSpan GetCurrentOffset()
        {
            return DateTimeOffset.Now.Offset;
        }

        public static DayOfWeek ConvertSecondsToWeekDay(int seconds)
        {
            // The day index is seconds divided by 86400, so 90000 gives 1, Monday; counts of
            // 604800 or more produce values beyond Saturday that the cast does not check.
            return (DayOfWeek)(seconds / SecondsPerDay);
        }

        public static DateTime ConvertSecondsToDateTime(int seconds)
        {
            return new DateTime((seconds % SecondsPerDay) * TimeSpan.TicksPerSecond);
        }

        public static int ConvertWeekDayTimeToSeconds(DayOfWeek weekDay, DateTime time)
        {
            // Only the time-of-day part of time counts: Monday at 01:00 gives 86400 + 3600 =
            // 90000, which ConvertSecondsToWeekDay and ConvertSecondsToDateTime split back.
            return (int)weekDay * SecondsPerDay + (int)(time.Ticks % TimeSpan.TicksPerDay / TimeSpan.TicksPerSecond);
        }

        public static int? ConvertToNullableResult(this int result)
        {
            // Results of -1, 0 and 1 become null; any other value, such as 5, is kept.
            return result == 0 ||
                   result == 1 ||
                   result == -1
                ? null
                : (int?)result;
        }
    }
}
