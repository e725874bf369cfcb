/*
 * Reads the OS major, minor and service-pack major numbers once, in the constructor, through
 * GetVersionEx; construction throws if that call fails.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;

namespace Install.Tests.Compatibility
{

    public class OSHelpers
    {
        public int nMajorVersion { get; private set; }
        public int nMinorVersion { get; private set; }
        public int nSPVersion { get; private set; }

        public OSHelpers()
        {
            WIN_EDITIONS.OsVersionInfoEx osVersion = new WIN_EDITIONS.OsVersionInfoEx();
            // GetVersionEx requires the size field to be set before the call, so it can tell which
            // structure layout it was given.
            osVersion.dwOSVersionInfoSize = Marshal.SizeOf(osVersion);

            if (!WIN_EDITIONS.GetVersionEx(ref osVersion))
            {
                throw new Exception("Could not determine OS Version");
            }
            nMajorVersion = Convert.ToInt32 (osVersion.dwMajorVersion);
            nMinorVersion = Convert.ToInt32(osVersion.dwMinorVersion);
            nSPVersion = Convert.ToInt32(osVersion.wServicePackMajor); 
        }
        public string GetWinVer()
        {
            return WIN_EDITIONS.Identify();
        }

    }
}
