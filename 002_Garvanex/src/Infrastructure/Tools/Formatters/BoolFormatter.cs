/*
 * Formats a nullable boolean as one of three fixed texts given to the constructor.
 */
using System;
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Tools.Formatters
{
	public class BoolFormatter : IFormatter
	{
		private readonly string _trueText;
		private readonly string _falseText;
		private readonly string _nullText;

		public BoolFormatter(string trueText, string falseText, string nullText)
		{
			_trueText = trueText;
			_falseText = falseText;
			_nullText = nullText;
		}

		#region IFormatter

		/// <summary>
		/// The format string and provider are ignored. An argument that is not null and not a
		/// boolean throws InvalidCastException at the unboxing cast.
		/// </summary>
		public string Format([Localizable(false)] string format, object arg, IFormatProvider formatProvider)
		{
			if (arg == null)
				return _nullText;

			if (((bool)arg) == false)
				return _falseText;

			return _trueText;
		}

		/// <summary>
		/// Returns itself only when asked for ICustomFormatter, as string.Format expects from a
		/// custom provider.
		/// </summary>
		public object GetFormat(Type formatType)
		{
			if (formatType != typeof(ICustomFormatter))
				return null;

			return this;
		}

		#endregion IFormatter
	}
}
