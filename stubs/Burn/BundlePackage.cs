// Stand-in for the WiX Burn engine: the packages of a bundle, as the host gives them to the engine.
using System;
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    /// <summary>
    /// One package of the bundle. State is what Detect reports and Apply changes; nothing is
    /// installed on the machine.
    /// </summary>
    public class BundlePackage
    {
        public BundlePackage(string id)
        {
            Id = id;
            State = PackageState.Absent;
            Features = new List<BundleFeature>();
            RelatedMsiPackages = new List<RelatedMsiPackage>();
            FilesInUse = new List<string>();
        }

        public string Id { get; private set; }

        /// <summary>The product version the package carries.</summary>
        public Version Version { get; set; }

        public PackageState State { get; set; }

        /// <summary>Size in bytes that caching the package takes.</summary>
        public long CacheSize { get; set; }

        public IList<BundleFeature> Features { get; private set; }

        /// <summary>Products that share the package's upgrade code, reported by Detect.</summary>
        public IList<RelatedMsiPackage> RelatedMsiPackages { get; private set; }

        /// <summary>
        /// Processes holding the package's files while it executes, in pairs: process id, then
        /// process name, as Windows Installer reports them. While the list is not empty, executing
        /// the package asks the application what to do.
        /// </summary>
        public IList<string> FilesInUse { get; private set; }

        /// <summary>The package asks for a restart when it has executed (as an MSI returning 3010).</summary>
        public bool RequiresRestart { get; set; }

        /// <summary>The HRESULT the package's execution ends with; 0 is success.</summary>
        public int ExecuteStatus { get; set; }

        // Filled by Plan.
        public RequestState RequestedState { get; internal set; }
        public ActionState ExecuteAction { get; internal set; }
        public ActionState RollbackAction { get; internal set; }
    }

    public class BundleFeature
    {
        public BundleFeature(string id, FeatureState state)
        {
            Id = id;
            State = state;
        }

        public string Id { get; private set; }

        /// <summary>The detected state; Apply sets it to the planned one.</summary>
        public FeatureState State { get; set; }

        public FeatureState PlannedState { get; internal set; }
    }

    /// <summary>A bundle already on the machine that is related to this one.</summary>
    public class RelatedBundle
    {
        public RelatedBundle(string bundleId, Version version)
        {
            BundleId = bundleId;
            Version = version;
            RelationType = RelationType.Upgrade;
            Tag = string.Empty;
            PerMachine = true;
        }

        public string BundleId { get; private set; }
        public Version Version { get; private set; }
        public RelationType RelationType { get; set; }
        public string Tag { get; set; }
        public bool PerMachine { get; set; }

        public RequestState RequestedState { get; internal set; }
    }

    /// <summary>An installed product that a package upgrades or is related to.</summary>
    public class RelatedMsiPackage
    {
        public RelatedMsiPackage(string productCode, Version version)
        {
            ProductCode = productCode;
            Version = version;
            PerMachine = true;
        }

        public string ProductCode { get; private set; }
        public Version Version { get; private set; }
        public bool PerMachine { get; set; }
    }
}
