/*
 * Extension methods that compare dates, replace one date component, truncate to a month, week,
 * day, hour or minute, and compute the week number within a month. The Set methods clamp the day
 * to the target month's length and rebuild the value from year through second. Because of that
 * rebuild, milliseconds are dropped and Kind becomes Unspecified.
 */
using System;
using System.Globalization;

namespace CSM.Common.Extensions
{
	public static class DateTimeExtensions
	{
		public static DateTime Min(this DateTime current, DateTime other)
		{
			return current<=other? current: other;
		}

		public static DateTime Max(this DateTime current, DateTime other)
		{
			return current>other? current: other;
		}

		public static DateTime SetDay(this DateTime current, int day)
		{
			return new DateTime(current.Year, current.Month, GetDays(current.Year, current.Month, day), current.Hour, current.Minute, current.Second);
		}

		public static DateTime SetMonth(this DateTime current, int month)
		{
			// E.g. January 31 with month 2 in a non-leap year gives February 28, because GetDays
			// clamps 31 to that month's 28 days.
			return new DateTime(current.Year, month, GetDays(current.Year, month, current.Day), current.Hour, current.Minute, current.Second);
		}

		public static DateTime SetYear(this DateTime current, int year)
		{
			return new DateTime(year, current.Month, GetDays(year, current.Month, current.Day), current.Hour, current.Minute, current.Second);
		}

		public static DateTime GetDatePart(this DateTime current)
		{
			return new DateTime(current.Year, current.Month, current.Day);
		}

		public static TimeSpan GetTimePart(this DateTime current)
		{
			return current.TimeOfDay;
		}

		public static DateTime RoundToMonths(this DateTime current)
		{
			return new DateTime(current.Year, current.Month, 1);
		}

		public static DateTime RoundToWeeks(this DateTime current)
		{
			var startOfWeek = StartOfWeek(current, CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);

			return startOfWeek;
		}

		public static DateTime RoundToDays(this DateTime current)
		{
			return new DateTime(current.Year, current.Month, current.Day);
		}

		public static DateTime RoundToHours(this DateTime current)
		{
			return new DateTime(current.Year, current.Month, current.Day, current.Hour, 0, 0);
		}

		public static DateTime RoundToMinutes(this DateTime current)
		{
			return new DateTime(current.Year, current.Month, current.Day, current.Hour, current.Minute, 0);
		}

		private static GregorianCalendar _gc = new GregorianCalendar();
		public static int GetWeekOfMonth(this DateTime time)
		{
			DateTime first = new DateTime(time.Year, time.Month, 1);
			// Weeks are counted as starting on Monday; e.g. if the 1st is a Sunday, the 2nd, a
			// Monday, falls in week 2.
			return GetWeekOfYear(time) - GetWeekOfYear(first) + 1;
		}

		private static int GetWeekOfYear(this DateTime time)
		{
			return _gc.GetWeekOfYear(time, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
		}

		public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
		{
			// A negative difference wraps by adding 7, giving the number of days back to the
			// latest startOfWeek. E.g. a Wednesday with a Monday start gives diff 2. The time of
			// day is cleared.
			int diff = dt.DayOfWeek - startOfWeek;
			if(diff < 0)
			{
				diff += 7;
			}

			return dt.AddDays(-1 * diff).Date;
		}

		private static int GetDays(int year, int month, int day)
		{
			return Math.Min(DateTime.DaysInMonth(year, month), day);
		}
	}
}
