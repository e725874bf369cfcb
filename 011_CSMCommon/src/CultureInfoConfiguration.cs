/*
 * Stores and reads the application's culture as a locale identifier in the registry through
 * RegistryValues. It also lists the offered cultures, which are kept as comma-separated locale
 * identifiers under the same key. SystemCultureInfo captures CurrentCulture on its first read and
 * keeps that value unless it is set explicitly.
 */
using System.Collections.Generic;
using System.Globalization;
using CSM.Common.Registry;

namespace CSM.Common
{
	public static class CultureInfoConfiguration
	{
		static readonly string LocaleKey = @"Software\CYTETIX\RalsaVel\Locale\";
		static readonly string LocaleValue = "Default";
		static readonly string AvailableLocalesValue = "Availability";

		private static readonly int DefaultLocale = 9;

		static CultureInfo _systemCultureInfo;
		public static CultureInfo SystemCultureInfo
		{
			get
			{
				if(_systemCultureInfo == null)
				{
					_systemCultureInfo = CultureInfo.CurrentCulture;
				}
				return _systemCultureInfo;
			}
			set
			{
				_systemCultureInfo = value;
			}
		}

		public static CultureInfo GetCultureInfo()
		{
			var rv = new RegistryValues("");
			var localeId = rv.ReadInteger(LocaleKey, LocaleValue, DefaultLocale);

			return new CultureInfo(localeId, true);
		}

		public static void SetCultureInfo(CultureInfo culture)
		{
			var rv = new RegistryValues("");
			rv.WriteInteger(LocaleKey, LocaleValue, culture.LCID);
		}

		public static List<CultureInfo> GetAvailableCultureInfos()
		{
			var cultures = new List<CultureInfo>();

			var rv = new RegistryValues("");
			var availability = rv.ReadString(LocaleKey, AvailableLocalesValue, "");

			// Entries that fail to parse as integers are skipped, so a list with one malformed
			// entry among three yields the other two cultures.
			foreach(var s in availability.Split(','))
			{
				var localeId = 0;
				if(int.TryParse(s, out localeId))
				{
					var ci = new CultureInfo(localeId, true);
					cultures.Add(ci);
				}
			}

			return cultures;
		}
	}
}
