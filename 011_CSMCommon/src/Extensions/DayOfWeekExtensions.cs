/*
 * Looks up localized full or abbreviated day names in the current culture, indexing by the enum
 * value, which starts at Sunday.
 */
using System;
using System.Globalization;

namespace CSM.Common.Extensions
{
	public static class DayOfWeekExtensions
	{
		public static string GetDayName(this DayOfWeek day)
		{
			return CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)day];
		}

		public static string GetAbbreviatedDayName(this DayOfWeek day)
		{
			return CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)day];
		}
	}
}
