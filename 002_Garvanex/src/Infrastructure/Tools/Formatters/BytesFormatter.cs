/*
 * Turns a byte count held as a long or ulong into text through Conversion.BytesToString, using the
 * format passed in the call or, failing that, the one set in the constructor.
 */
using System;
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Tools.Formatters
{
	/// <summary>
	/// Форматтер для вывода размера в правильных единицах измерения.
	/// </summary>
	public class BytesFormatter : IFormatter
	{
		private readonly string _format;

		#region .ctor

		public BytesFormatter()
		{
			_format = "{0:0.00 {{unit}}}";
		}

		public BytesFormatter(string format)
		{
			_format = format;
		}

		#endregion .ctor

		#region IFormatter

		/// <summary>
		/// A null or empty format falls back to the instance format. A null argument, or any type
		/// other than long or ulong (an int byte count, for example), gives null.
		/// </summary>
		public string Format([Localizable(false)] string format, object arg, IFormatProvider formatProvider)
		{
			if (arg == null)
				return null;

			if (string.IsNullOrEmpty(format))
				format = _format;

			if (arg is long)
				return Conversion.BytesToString((long)arg, format);

			if (arg is ulong)
				return Conversion.BytesToString((ulong)arg, format);

			return null;
		}

		public object GetFormat(Type formatType)
		{
			if (formatType != typeof(ICustomFormatter))
				return null;

			return this;
		}

		#endregion IFormatter
	}
}
