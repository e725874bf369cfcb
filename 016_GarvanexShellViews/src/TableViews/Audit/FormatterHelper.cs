/*
 * Turns one audit value into display text, and the FormatType decides how. FormatValue sends each
 * kind to its own method, and any kind it does not list falls through to plain text. Dates are
 * converted from server time to UI time, and empty or invalid dates become null. Enum flags become
 * a comma-separated list of display names. Default is a shared instance.
 */
using System;
using System.Dynamic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Data.AuditRecords;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Audit
{
    public class FormatterHelper : IFormatterHelper
    {
        static FormatterHelper _default;

        /// <summary>
        /// Static initializers run in the order they are written, so _default is still null here;
        /// Default and _default therefore end up as the same new instance.
        /// </summary>
        public static readonly FormatterHelper Default = _default ?? (_default = new FormatterHelper());

        public string FormatValue(object value, FormatType formatType, Type valueType)
        {
            switch (formatType)
            {
                case FormatType.ResourceId:
                    return FormatResourceId(value);

                case FormatType.Date:
                    return FormatDate(value);

                case FormatType.Enum:
                    return FormatEnum(value, valueType);

                case FormatType.Error:
                    return FormatError(value);

                case FormatType.Hex:
                    return FormatHex(value);
				
                case FormatType.EnumFlag:
                    return FormatEnumFlag(value, valueType);
                default:
                    return FormatText(value);
            }
        }

        public string FormatResourceId(object value)
        {
            return value.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter);
        }

        public string FormatDate(object value)
        {
            // The as-cast gives null both for a null value and for a value that is not a DateTime,
            // and either case returns null.
            var dateTimeValue = value as DateTime?;
            if (dateTimeValue == null)
                return null;

            var timeValue = (DateTime)dateTimeValue;
            // A DateTime that is zero or invalid also returns null, so the cell shows blank
            // instead of a meaningless date.
            if (timeValue.IsInvalidOrZero())
                return null;

            return ConversionHelpers.FromServerToUiTime(timeValue).FormatWith(FormaterCollection.GeneralDateTimeFormatter);
        }

        public string FormatEnum(object value, Type type)
        {
            // Enum.ToObject accepts the raw integral value, but type must be an enum type,
            // otherwise it throws ArgumentException.
            return Enum.ToObject(type, value).FormatWith(FormaterCollection.EnumDisplayNameFormatter);
        }

        public string FormatEnumFlag(object value, Type type)
        {
            // The unboxing cast needs value to be a boxed int; any other boxed type, such as a
            // long or an enum, throws InvalidCastException.
            var flags = new Flags<Enum>((int)value);
            // Each member of the enum for which flags.IsFlagSet is true is turned into its display
            // name, and the names are joined with ", "; if no member matches, the result is an
            // empty string.
            return string.Join(", ", Enum.GetValues(type).Cast<Enum>().Where(flags.IsFlagSet).Select(x => x.FormatWith(FormaterCollection.EnumDisplayNameFormatter)));
        }

        public string FormatError(object value)
        {
            return value.FormatWith(Globals.Formatters.ResultFormatter);
        }

        public string FormatHex(object value)
        {
            return value.FormatWith(FormaterCollection.HexFormatter);
        }

        public string FormatText(object value)
        {
            // Formatting through "{0}" turns a null value into an empty string rather than
            // throwing.
            return String.Format("{0}", value);
        }
    }
}
