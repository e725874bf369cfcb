/*
 * Translates the app's MeasureUnit into DevExpress chart axis settings, choosing the DevExpress
 * enum by the binding's target type: DateTimeMeasureUnit or DateTimeGridAlignment. Both lookups go
 * through one generic helper over two static tables that list the same five units. A unit added to
 * MeasureUnit therefore needs an entry in both tables.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using System.Windows.Data;

namespace ManagedReports.Charts
{
    public class MeasureUnitConverter : IValueConverter
    {
        /// <summary>
        /// Each of Minute, Hour, Day, Week and Month maps to the DevExpress member of the same
        /// name.
        /// </summary>
        private static readonly Dictionary<MeasureUnit, DevExpress.Xpf.Charts.DateTimeMeasureUnit> DateTimeMeasureUnits =
            new Dictionary<MeasureUnit, DevExpress.Xpf.Charts.DateTimeMeasureUnit>
            {
                {MeasureUnit.Minute, DevExpress.Xpf.Charts.DateTimeMeasureUnit.Minute},
                {MeasureUnit.Hour, DevExpress.Xpf.Charts.DateTimeMeasureUnit.Hour},
                {MeasureUnit.Day, DevExpress.Xpf.Charts.DateTimeMeasureUnit.Day},
                {MeasureUnit.Week, DevExpress.Xpf.Charts.DateTimeMeasureUnit.Week},
                {MeasureUnit.Month, DevExpress.Xpf.Charts.DateTimeMeasureUnit.Month}
            };

        private static readonly Dictionary<MeasureUnit, DevExpress.Xpf.Charts.DateTimeGridAlignment> DateTimeGridAlignments =
            new Dictionary<MeasureUnit, DevExpress.Xpf.Charts.DateTimeGridAlignment>
            {
                {MeasureUnit.Minute, DevExpress.Xpf.Charts.DateTimeGridAlignment.Minute},
                {MeasureUnit.Hour, DevExpress.Xpf.Charts.DateTimeGridAlignment.Hour},
                {MeasureUnit.Day, DevExpress.Xpf.Charts.DateTimeGridAlignment.Day},
                {MeasureUnit.Week, DevExpress.Xpf.Charts.DateTimeGridAlignment.Week},
                {MeasureUnit.Month, DevExpress.Xpf.Charts.DateTimeGridAlignment.Month}
            };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The type comparison is exact, so any other target type, including object or a
            // nullable form of these enums, falls through to the ArgumentException.
            if (targetType == typeof(DevExpress.Xpf.Charts.DateTimeMeasureUnit))
            {
                return Convert(value, DateTimeMeasureUnits);
            }

            if (targetType == typeof(DevExpress.Xpf.Charts.DateTimeGridAlignment))
            {
                return Convert(value, DateTimeGridAlignments);
            }

            throw new ArgumentException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null value yields the first item of the table's Values enumeration rather than an
        /// error. A value of any other type, a boxed int included, throws ArgumentException, and a
        /// MeasureUnit missing from the table throws KeyNotFoundException.
        /// </summary>
        private static T Convert<T>(object value, Dictionary<MeasureUnit, T> resultDictionary)
        {
            if (value == null)
            {
                return resultDictionary.Values.First();
            }

            if (value.GetType() != typeof(MeasureUnit))
            {
                throw new ArgumentException();
            }

            return resultDictionary[(MeasureUnit)value];
        }
    }
}
