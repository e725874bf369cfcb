using System.Collections.Generic;
using Garvanex.Infrastructure.Setup;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper
{
    /// <summary>
    /// A package of the bundle. The installable package is the product the wizard installs; the
    /// others are prerequisites that the wizard does not show.
    /// </summary>
    public class Package
    {
        public Package(string id)
        {
            Id = id;
            Name = id;
            Features = new List<Feature>();
            State = PackageState.Unknown;
        }

        public string Id { get; private set; }

        public string Name { get; set; }

        public bool IsInstallable { get; set; }

        /// <summary>Disk space the package takes without its features, in bytes.</summary>
        public long Size { get; set; }

        public PackageState State { get; set; }

        public IList<Feature> Features { get; private set; }

        /// <summary>Type name of the ITestList run for this package; none when empty.</summary>
        public string TestListType { get; set; }

        /// <summary>The results of the package's tests; null until they have run.</summary>
        public IList<ITest> Tests { get; set; }
    }
}
