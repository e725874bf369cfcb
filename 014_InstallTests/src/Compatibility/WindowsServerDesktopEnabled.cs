using System;
using System.IO;
using System.Management;

namespace Install.Tests.Compatibility
{
    /// <summary>
    /// On a server edition the desktop must be there: before Windows 10 this is the installed
    /// "Desktop Experience" server feature, from Windows 10 on it is the desktop shell, which a
    /// core installation lacks. Client editions always pass.
    /// </summary>
    public class WindowsServerDesktopEnabled
    {
        const string DesktopExperienceFeature = "Desktop Experience";

        public bool PerformTest()
        {
            string edition = WIN_EDITIONS.Identify();
            if (edition.IndexOf("server", StringComparison.OrdinalIgnoreCase) < 0)
                return true;

            OSHelpers osHelpers = new OSHelpers();
            if (osHelpers.nMajorVersion >= 10)
                return File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "explorer.exe"));

            using (var searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_ServerFeature"))
            {
                foreach (ManagementBaseObject feature in searcher.Get())
                {
                    if (string.Equals(feature["Name"] as string, DesktopExperienceFeature, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }
    }
}
