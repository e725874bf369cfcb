/*
 * Gathers the registry key paths and value names for locale, server and client settings as
 * compile-time constants, with every key path placed under REGISTRY_ROOT.
 */
namespace Garvanex {
    public static class ProductRegistryInfo {

        public const string HKEY_CURRENT_USER = "HKEY_CURRENT_USER";
        public const string REGISTRY_ROOT = @"SOFTWARE\CYTETIX\RalsaVel";
        public const string REGISTRY_ROOT_FR = @"SOFTWARE\CYTETIX\RalsaVel\FR";
        public const string REGISTRY_ROOT_LPR = @"SOFTWARE\CYTETIX\RalsaVel\LPR";
        /// <summary>
        /// REGISTRY_LOCALE_KEY is a key path, while the three constants below it are names of
        /// values inside that key.
        /// </summary>
        public const string REGISTRY_LOCALE_KEY = @"SOFTWARE\CYTETIX\RalsaVel\Locale";
        public const string REGISTRY_LOCALE_DEFAULT = "Default";
        public const string REGISTRY_LOCALE_INSTALL= "Install";
        public const string REGISTRY_AVAILABLE_LOCALES = "Availability";

		public const string REGISTRY_SERVER_KEY = @"SOFTWARE\CYTETIX\RalsaVel\Server";
        public const string REGISTRY_CONFIGURATIONDIRECTORY = "Configuration Directory";

		public const string REGISTRY_CLIENT_KEY = @"SOFTWARE\CYTETIX\RalsaVel\Client";
        public const string REGISTRY_USERMANUALPATH = "AdministrationGuidePath";
    }
}
