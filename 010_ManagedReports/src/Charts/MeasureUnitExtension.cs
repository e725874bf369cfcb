/*
 * Gives the fixed TimeSpan of a measure unit; for example, Week gives seven days. Only Minute,
 * Hour, Day and Week have entries, so Month throws KeyNotFoundException from the lookup.
 */
using System;
using System.Collections.Generic;

namespace ManagedReports.Charts
{
    public static class MeasureUnitExtension
    {
        private static readonly Dictionary<MeasureUnit, TimeSpan> MeasureUnitLength =
            new Dictionary<MeasureUnit, TimeSpan>
            {
                {MeasureUnit.Minute, TimeSpan.FromMinutes(1)},
                {MeasureUnit.Hour, TimeSpan.FromHours(1)},
                {MeasureUnit.Day, TimeSpan.FromDays(1)},
                {MeasureUnit.Week, TimeSpan.FromDays(7)},
            };

        public static TimeSpan GetLength(this MeasureUnit measureUnit)
        {
            return MeasureUnitLength[measureUnit];
        }
    }
}
