/*
 * Lists ExternalService objects, one row each, with the base class's create, edit and delete
 * actions.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.Configuration.ExternalServices
{
    [Id("{21C7738B-3E8C-4288-B22E-2491E6F557E9}")]
    public class ExternalServicesTableViewModel : ConfigurationObjectsTableViewModel<ExternalServicesTableItem, ExternalService>
    {
        public ExternalServicesTableViewModel()
            : base(x => new ExternalServicesTableItem(x))
        {
            // Enabled only when the session's features include ExternalServices.
            IsEnabled = Globals.Features.Contains(Feature.ExternalServices);
        }
    }
}
