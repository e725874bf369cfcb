using System.Collections.Generic;
using Garvanex.Infrastructure.Setup;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Install.Bootstrapper
{
    /// <summary>
    /// A feature of a bundle package. DetectedState is what is on the machine; PlannedState is
    /// what the next Install or Modify asks for.
    /// </summary>
    public class Feature
    {
        public Feature(string id)
        {
            Id = id;
            Name = id;
            IsVisible = true;
            IsEditable = true;
            DetectedState = FeatureState.Absent;
            PlannedState = FeatureState.Local;
        }

        public string Id { get; private set; }

        public string Name { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>False for a feature the user may not leave out.</summary>
        public bool IsEditable { get; set; }

        /// <summary>Disk space the feature takes, in bytes.</summary>
        public long Size { get; set; }

        public FeatureState DetectedState { get; set; }

        public FeatureState PlannedState { get; set; }

        /// <summary>Type name of the ITestList run for this feature; none when empty.</summary>
        public string TestListType { get; set; }

        /// <summary>The results of the feature's tests; null until they have run.</summary>
        public IList<ITest> Tests { get; set; }
    }
}
