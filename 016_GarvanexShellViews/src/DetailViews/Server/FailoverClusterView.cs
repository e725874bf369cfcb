using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.FailoverCluster
{
    /// <summary>
    /// The dialog of a failover cluster.
    /// </summary>
    public class FailoverClusterView : DefaultObjectView<CentralServer.FailoverCluster>
    {
    }
}
