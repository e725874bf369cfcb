/*
 * Turns a numeric status code into its error message text, and offers itself only when an
 * ICustomFormatter is requested.
 */
namespace Garvanex.Data.Formatters
{
	using System;
	using Garvanex.Infrastructure.Utililities;

	public class ResultFormatter : IFormatter
	{
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if (arg == null)
			{
				return null;
			}

			// A non-null arg must be a boxed int, or this cast throws InvalidCastException.
			var statusCode = (int)arg;

			var msg = CentralServer.CSException.GetErrorMessage(statusCode);
			return msg;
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
