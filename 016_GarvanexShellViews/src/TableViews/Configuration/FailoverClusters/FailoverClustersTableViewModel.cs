/*
 * Lists FailoverCluster objects, one row each, with the base class's create, edit and delete
 * actions.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.Configuration.FailoverClusters
{
    [Id("{AF76587E-A730-46B8-8EB9-74FFF4288189}")]
    public class FailoverClustersTableViewModel : ConfigurationObjectsTableViewModel<FailoverClustersTableItem, FailoverCluster>
    {
        public FailoverClustersTableViewModel()
            : base(x => new FailoverClustersTableItem(x))
        {
            // Enabled only when the session's features include Failovers.
            IsEnabled = Globals.Features.Contains(Feature.Failovers);
        }
    }
}
