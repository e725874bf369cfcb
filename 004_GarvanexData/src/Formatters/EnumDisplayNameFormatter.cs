/*
 * Formats any value as its localized display name, ignoring both the format string and the
 * provider, and offers itself only as an ICustomFormatter.
 */
namespace Garvanex.Data.Formatters
{
	using System;
	using System.Linq.Expressions;
	using Garvanex.Infrastructure.Utililities;

	public class EnumDisplayNameFormatter : IFormatter
	{
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			return Localization.Utils.GetDisplayName(arg);
		}
		public object GetFormat(Type formatType)
		{
			if (formatType != typeof(System.ICustomFormatter))
			{
				return null;
			}

			return this;
		}
	}
}
