namespace Garvanex.Shell.Views.TableViews.Configuration.FailoverClusters
{
    /// <summary>
    /// The FailoverClusters table of the Configuration group.
    /// </summary>
    public class FailoverClustersTableView : ConfigurationObjectsTableView<FailoverClustersTableItem, FailoverClustersTableViewModel>
    {
    }
}
