/*
 * Lists VisualGroup objects, one row each, with the base class's create, edit and delete actions.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.Configuration.VisualGroups
{
    [Id("{E8B969A1-11F8-4C63-A8D1-C134DFDC174E}")]
    public class VisualGroupsTableViewModel : ConfigurationObjectsTableViewModel<VisualGroupsTableItem, VisualGroup>
    {
        public VisualGroupsTableViewModel()
            : base(x => new VisualGroupsTableItem(x))
        {
            // Enabled only when the session's features include VisualGroups.
            IsEnabled = Globals.Features.Contains(Feature.VisualGroups);
        }
    }
}
