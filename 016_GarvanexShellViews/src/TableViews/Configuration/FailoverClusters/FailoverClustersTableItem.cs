using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.FailoverClusters
{
    /// <summary>
    /// Table row for one FailoverCluster.
    /// </summary>
    public class FailoverClustersTableItem : ResourceTableItem
    {
        public FailoverClustersTableItem(FailoverCluster failoverCluster)
            : base(failoverCluster)
        {
        }
    }
}
