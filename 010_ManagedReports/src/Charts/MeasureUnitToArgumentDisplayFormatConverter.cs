/*
 * Chooses the DevExpress argument display pattern by measure unit. {A} stands for the point's
 * argument, and T, d and y are the .NET long time, short date and year-month patterns. Minute and
 * Hour therefore show times, Day and Week dates, and Month the month and year. Null gives an empty
 * string, and a non-MeasureUnit value fails the cast.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using System.Windows.Data;

namespace ManagedReports.Charts
{
    public class MeasureUnitToArgumentDisplayFormatConverter : IValueConverter
    {
        private static readonly Dictionary<MeasureUnit, string> Formats =
            new Dictionary<MeasureUnit, string>
            {
                {MeasureUnit.Minute, "{A:T}"},
                {MeasureUnit.Hour, "{A:T}"},
                {MeasureUnit.Day, "{A:d}"},
                {MeasureUnit.Week, "{A:d}"},
                {MeasureUnit.Month, "{A:y}"}
            };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return Formats[(MeasureUnit) value];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
