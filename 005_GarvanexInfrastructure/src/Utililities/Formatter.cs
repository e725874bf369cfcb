using System;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// A formatter that turns a value into text through a delegate; the format string is not used.
    /// </summary>
    public class Formatter : IFormatter
    {
        private readonly Func<object, string> _format;

        public Formatter(Func<object, string> format)
        {
            _format = format;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            return _format(arg);
        }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }
    }

    public static class FormatterExtensions
    {
        /// <summary>Formats the value with the formatter as its own format provider.</summary>
        public static string Format(this ICustomFormatter formatter, string format, object arg)
        {
            return formatter.Format(format, arg, formatter as IFormatProvider);
        }
    }
}
