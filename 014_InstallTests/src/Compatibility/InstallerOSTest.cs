namespace Install.Tests.Compatibility
{
    /// <summary>
    /// The installer's own Windows version check: the running version must not be older than the
    /// first entry of the installer's list.
    /// </summary>
    public class InstallerOSTest
    {
        public bool PerformTest()
        {
            OSHelpers osHelpers = new OSHelpers();
            TdigitVersion version = new TdigitVersion(osHelpers.nMajorVersion, osHelpers.nMinorVersion, osHelpers.nSPVersion);
            installerCompatOS oComp = new installerCompatOS();
            return oComp.NotOlder(version);
        }
    }
}
