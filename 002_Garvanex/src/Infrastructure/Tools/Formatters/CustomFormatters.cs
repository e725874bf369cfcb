/*
 * Supplies custom formatters for composite formatting. Each one answers
 * GetFormat(typeof(ICustomFormatter)) with itself, so string.Format given one as its provider
 * routes every argument through its Format method. They turn values into display text in different
 * ways: plain ToString, a one-based index, an enum display name, a hex literal, an inline image
 * tag, a lookup text, a port number that hides zero, a day name, and a format string with optional
 * conversion or a caller-supplied delegate.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Infrastructure.Tools.Formatters
{
    public class DefaultFormatter : IFormatter
    {
        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // Null gives an empty string instead of throwing, and the format string is ignored.
            return arg != null ? arg.ToString ( ) : string.Empty;
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }
    }

    public class DisplayIndexFormatter : IFormatProvider , ICustomFormatter
    {
        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // Turns a zero-based index into a one-based display number: 0 gives "1" and 4 gives
            // "5". Null or a non-int argument becomes 0 and so also gives "1".
            return (arg as int?).GetValueOrDefault ( ) + 1 + "";
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }
    }

    public class EnumDisplayNameFormatter : IFormatter
    {
        public string Format ( string format , object arg , IFormatProvider formatProvider )
        {
            return arg.GetEnumDisplayName ( );
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }
    }

    public class HexFormatter : IFormatter
    {
        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // Writes the int as eight lower-case hex digits, so 255 gives "0x000000ff". The
            // argument must be a boxed int; null or any other type makes the cast throw.
            return "0x" + ((int)arg).ToString ( "x8" );
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }
    }

    public class ImageTypeToHtmlStringFormatter : IFormatter
    {
        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // An argument that is not an ImageType falls back to the enum's zero value.
            var imageType = (arg as ImageType?).GetValueOrDefault ( );
            // Produces an image tag with no preceding text; for example, value 3 gives
            // "<image=_3;align=bottom>".
            return
                DxHtmlTools.AppendImageTag ( null,
                                             GetBuiltInImageTag(imageType), // builtinimagetag
                                             DxHtmlTools.ImageVerticalAlignment.Bottom );
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }

        public static string GetBuiltInImageTag ( ImageType imageType )
        {
            // A built-in image tag is an underscore followed by the enum's numeric value.
            return "_" + (int)imageType;
        }
    }

    public class LookupFormatter : IFormatProvider , ICustomFormatter
    {
        public LookupFormatter ( System.Collections.Generic.IEnumerable<ILookupEntry> lookup , string notInListText, string nullText )
        {
            _lookup = lookup;
            _notInList = notInListText;
            _nullText = nullText;
        }

        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // Null is answered before the search, so lookup keys are never compared with null.
            if(arg==null)
                return _nullText;

            // Linear search that takes the first entry whose key equals arg by object.Equals, so
            // the types must match. A boxed int 5 does not equal a long 5 and falls through to the
            // not-in-list text.
            var item = _lookup.FirstOrDefault ( x => object.Equals ( x.Key , arg ) );
            if ( item != null )
                return item.Text;

            return _notInList;
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }

        private System.Collections.Generic.IEnumerable<ILookupEntry> _lookup;
        private string _notInList;
        private string _nullText;
    }

    public class PortFormatter : IFormatProvider , ICustomFormatter
    {
        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // Null and zero both yield null, so an unset port shows nothing. Any other non-int
            // value makes the cast throw.
            return arg == null || ((int)arg) == 0 ? null : arg.ToString ( );
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }
    }

    public abstract class UniversalFormatterWithConversion<T> : IFormatter
    {
        // to be provided by descendants
        public readonly string FormatString;
        public readonly Func<T, T> ConversionDelegate;

        protected UniversalFormatterWithConversion ( string formatString, Func<T,T> conversionDelegate)
        {
            if(formatString==null)
                throw new ArgumentNullException("formatString");

            FormatString = formatString;
            ConversionDelegate = conversionDelegate;
        }

        protected UniversalFormatterWithConversion ( string formatString)
            : this(formatString, null)
        {
        }

        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // Unboxing cast: for a nullable T such as DateTime?, a null arg becomes a null value.
            // For a non-nullable T, null or a different type throws.
            var inValue = (T)arg;
            if(ConversionDelegate != null)
                inValue = ConversionDelegate ( inValue );

            // A format passed by the caller takes precedence over FormatString, which the
            // constructor requires to be non-null.
            var outValue = string.Format ( format??FormatString , inValue );
            return outValue;
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }
    }

    public class UniversalDateTimeFormatter : UniversalFormatterWithConversion<DateTime?>
    {
        public UniversalDateTimeFormatter ( string formatString )
            : base ( formatString )
        {
        }
    }

    public class UniversalDelegateFormatter : IFormatter
    {
        public UniversalDelegateFormatter ( Func<string , object , string> formatFunc )
        {
            _formatFunc = formatFunc;
        }

        #region IFormatter Members
        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            // The delegate receives only the format and the argument; the provider is not passed
            // on.
            return _formatFunc( format, arg );
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }
        #endregion

        private readonly Func<string , object , string> _formatFunc;
    }

    public class UniversalFormatter : IFormatProvider , ICustomFormatter
    {
        public UniversalFormatter ( string formatString, string nullString )
        {
            // A null format string falls back to "{0}", which prints the argument as is. The
            // one-argument constructor makes nulls print as an empty string.
            FormatString = formatString ?? "{0}";
            NullString = nullString;
        }

        public UniversalFormatter ( string formatString )
            : this(formatString, string.Empty)
        {
        }

        public string FormatString { get; set; }
        public readonly string NullString;

        public string Format ( [Localizable(false)] string format , object arg , IFormatProvider formatProvider )
        {
            if(arg==null)
                return NullString;

            // For example, FormatString "{0} ms" with arg 5 gives "5 ms", unless the caller passes
            // its own format.
            var text = string.Format ( format??FormatString , arg );
            return text;
        }

        public object GetFormat ( Type formatType )
        {
            return formatType == typeof ( ICustomFormatter ) ? this : null;
        }

        public string Name { get; set; }
    }

    public class WeekDayFormatter : IFormatProvider , ICustomFormatter
    {
        public string Format ( string format , object arg , IFormatProvider formatProvider )
        {
            var day = (DayOfWeek)arg;
		    // Day names come from the current UI culture, not from formatProvider. The argument
		    // must be a boxed DayOfWeek or its underlying int, or the cast throws.
		    return System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(day);
        }

        public object GetFormat ( Type formatType )
        {
            // Unlike the other formatters, this returns itself for any requested format type.
            return this;
        }
    }
}
