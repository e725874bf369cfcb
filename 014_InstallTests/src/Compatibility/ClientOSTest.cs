/*
 * Decides whether the running Windows version is new enough for the client. It builds a version
 * from the major, minor and service pack numbers, then checks it with NotOlder against a list
 * chosen by edition.
 */
namespace Install.Tests.Compatibility
{
    class ClientOSTest : Test
    {
        public bool PerformTest()
        {
            string strOsType = WIN_EDITIONS.Identify();
            OSHelpers osHelpers = new OSHelpers();

            
            TdigitVersion csVersion = new TdigitVersion(osHelpers.nMajorVersion, osHelpers .nMinorVersion , osHelpers .nSPVersion );
            // Editions whose name contains "server" in any letter case use the list starting at
            // 6.2.0; all others use the list starting at 6.1.0.
            if (strOsType.IndexOf("server", System.StringComparison.OrdinalIgnoreCase) >= 0)
            {
                clientCompatServerOS oComp = new clientCompatServerOS();
                return oComp.NotOlder(csVersion);
            }
            else
            {
                clientCompatOS oComp = new clientCompatOS();
                return oComp.NotOlder(csVersion);
            }
        }
    }
}
