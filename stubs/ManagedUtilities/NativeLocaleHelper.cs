// Stand-in for the maker's native-helper library ManagedUtilities: NativeLocaleHelper hands the
// UI culture of the calling thread to the native side (the thread's UI language on Windows) and
// to threads started later.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace ManagedUtilities
{
    public static class NativeLocaleHelper
    {
        public static void UpdateLocale()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;

            CultureInfo.DefaultThreadCurrentUICulture = culture;

            if (Environment.OSVersion.Platform == PlatformID.Win32NT && culture.LCID != CultureInfo.InvariantCulture.LCID)
            {
                SetThreadUILanguage((ushort)culture.LCID);
            }
        }

        [DllImport("kernel32.dll")]
        private static extern ushort SetThreadUILanguage(ushort langId);
    }
}
