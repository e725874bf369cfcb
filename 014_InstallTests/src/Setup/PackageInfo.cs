using System;

namespace Garvanex.Infrastructure.Setup
{
    /// <summary>
    /// Describes a package: the one being installed, or the one found installed on the machine.
    /// PackageType is "Central", "Standalone" or "Recording".
    /// </summary>
    public class PackageInfo
    {
        public string Edition { get; set; }
        public string PackageType { get; set; }
        public Platform Platform { get; set; }
        public Version MsiVersion { get; set; }
        public bool HasLicense { get; set; }
    }
}
