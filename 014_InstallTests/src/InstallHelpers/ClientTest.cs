using System;
using System.IO;
using System.Management;

namespace InstallHelpers
{
    /// <summary>
    /// The client's graphics requirement: DirectX 10 (its runtime library in the system folder)
    /// and a graphics adapter with at least 256 MB of memory.
    /// </summary>
    public class ClientTest
    {
        const long MinimalAdapterMemory = 256L * 1024 * 1024;

        public bool PerformTest()
        {
            if (!File.Exists(Path.Combine(Environment.SystemDirectory, "d3d10.dll")))
                return false;

            using (var searcher = new ManagementObjectSearcher("SELECT AdapterRAM FROM Win32_VideoController"))
            {
                foreach (ManagementBaseObject adapter in searcher.Get())
                {
                    object memory = adapter["AdapterRAM"];
                    if (memory != null && Convert.ToInt64(memory) >= MinimalAdapterMemory)
                        return true;
                }
            }
            return false;
        }
    }
}
