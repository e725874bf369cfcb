/*
 * Puts the ends of a time interval in order and can widen it to whole seconds; also lists the days
 * of a week starting from the current culture's first day.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace CSM.Common
{
	public static class DateTimeUtils
	{
		public static void CorrectInterval(ref DateTime since, ref DateTime till, bool alignMilliseconds = true)
		{
			if(since > till)
			{
				var tmp = till;
				till = since;
				since = tmp;
			}

			if(!alignMilliseconds)
				return;

			// Removes since's milliseconds and raises till to .999 of its second; e.g.
			// 10:00:05.250–10:00:07.100 becomes 10:00:05.000–10:00:07.999.
			since = since - TimeSpan.FromMilliseconds(since.Millisecond);
			till = till + (TimeSpan.FromMilliseconds(999) - TimeSpan.FromMilliseconds(till.Millisecond));
		}

		public static void CorrectInterval<T>(T target, Expression<Func<T, DateTime>> sinceExp, Expression<Func<T, DateTime>> tillExp, bool alignMilliseconds = true)
		{
			var since = ReflectionHelpers.GetExpressionValue(target, sinceExp);
			var till = ReflectionHelpers.GetExpressionValue(target, tillExp);

			CorrectInterval(ref since, ref till, alignMilliseconds);

			ReflectionHelpers.SetExpressionValue(target, sinceExp, since);
			ReflectionHelpers.SetExpressionValue(target, tillExp, till);
		}

		public static IEnumerable<DayOfWeek> GetWeek()
		{
			// Counts seven days from the first day and wraps with modulo 7, so a Saturday start
			// yields Saturday, Sunday, then Monday through Friday.
			for(int day = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek, limit = day + 7; day < limit; ++day)
			{
				yield return (DayOfWeek)(day % 7);
			}
		}
	}
}
