/*
 * A pass-through value converter: Convert returns the bound value unchanged, and ConvertBack
 * throws, so it fits one-way bindings only.
 */
using System;
using System.Globalization;

using System.Windows.Data;

namespace ManagedReports.Charts
{
    public class DebugConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
