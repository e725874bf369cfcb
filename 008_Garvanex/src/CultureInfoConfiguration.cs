namespace Garvanex {
    using System;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Win32;

    using Garvanex.Infrastructure.Utililities;

    /// <summary>
    /// Reads and writes the interface locale under the Locale registry key, and always falls back
    /// to English when nothing usable is configured.
    /// </summary>
    public static class CultureInfoConfiguration {
        public const string DEFAULT_LOCALE_NAME = "en";

        /// <summary>Returns the preferred culture over all hives.</summary>
        /// <remarks>
        /// Highest priority is given to the settings in current user. If nothing is found the same setting in local
        /// machine is searched. After that it falls back to the English locale.
        /// </remarks>
        /// <returns>The preferred culture or English if no setting could be found.</returns>
        public static CultureInfo GetPreferredCultureInfo() {

		    // First we will check if there is a setting in the current user
		    // If the value is found, then this will be the prefered value!
            int preferedLocaleId = Misc.GetRegistryValue<int>(
                new[] { RegistryHive.CurrentUser, RegistryHive.LocalMachine },
                "SOFTWARE\\CYTETIX\\RalsaVel\\Locale",
                "Default",
                RegistryView.Default,
                0);
		
            // Use the value if found
            try {
                // Zero is the default passed to the registry read, so it means no setting was
                // found in either hive.
                if (preferedLocaleId != 0) {
                    // An unknown or unsupported LCID makes the constructor throw, and the empty
                    // catch then falls through to English.
                    return new CultureInfo(preferedLocaleId, true);
                }

            } catch (Exception) { }
            
            return new CultureInfo(DEFAULT_LOCALE_NAME, true);
        }

        /// <summary>Returns all cultures that are available in the server.</summary>
        /// <remarks>
        /// Highest priority is given to the settings in current user. If nothing is found the same setting in local
        /// machine is searched. English is always contained in the list.
        /// </remarks>
        /// <returns>The culture list, with English appended if it was not configured.</returns>
        public static IList<CultureInfo> GetAvailableCultureInfos() {
            List<CultureInfo> res = new List<CultureInfo>();

            // The value is a comma-separated list of LCIDs, for example "1031,1036"; the current
            // user hive is searched before local machine.
            string availableLocaleIds = Misc.GetRegistryValue<string>(
                new[] { RegistryHive.CurrentUser, RegistryHive.LocalMachine },
                "SOFTWARE\\CYTETIX\\RalsaVel\\Locale",
                "Availability",
                RegistryView.Default,
                null);

            if (!string.IsNullOrWhiteSpace(availableLocaleIds)) {
                var availableIdItems = availableLocaleIds.Split(new[] { ',' });
                foreach (var localeIdItem in availableIdItems) {
                    int id;

                    // Entries that do not parse as integers, such as blanks from a trailing comma,
                    // are skipped. An LCID that parses but is unknown still throws here, because
                    // this loop has no catch.
                    if (Int32.TryParse(localeIdItem, out id)) {
                        CultureInfo availableCulture = new CultureInfo(id, true);
                        res.Add(availableCulture);
                    }
                }
            }

            // English is compared by LCID, so it is added only once, at the end, when the list is
            // empty or lacks it.
            if (res.All(x => x.LCID != CultureInfo.GetCultureInfo(DEFAULT_LOCALE_NAME).LCID)) {
                res.Add(new CultureInfo(DEFAULT_LOCALE_NAME, true));
            }

            return res;
        }

        /// <summary>Sets the preferred culture id.</summary>
        /// <param name="lcid">The locale id.</param>
        public static void SetPreferredCultureInfo(int lcid) {
            // Writes only to the current user hive, which the readers above check first, so the
            // choice overrides any machine-wide default.
            string registryPath = "SOFTWARE\\CYTETIX\\RalsaVel\\Locale";

            // Registry.SetValue needs a full path that starts with the hive name; the DWord kind
            // matches the int read back by GetPreferredCultureInfo.
            Registry.SetValue(
                Registry.CurrentUser.Name + "\\" + registryPath,
                "Default",
                lcid,
                RegistryValueKind.DWord);
        }

    }
}
