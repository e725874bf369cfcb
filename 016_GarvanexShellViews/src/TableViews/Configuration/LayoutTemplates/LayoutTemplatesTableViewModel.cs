/*
 * Lists LayoutTemplate objects, one row each through the row factory. It sets no IsEnabled value
 * of its own.
 */
using CentralServer;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.Configuration.LayoutTemplates
{
    [Id("{82E96AE1-96D1-4A5A-8191-A3222A42FAC5}")]
    public class LayoutTemplatesTableViewModel : ConfigurationObjectsTableViewModel<LayoutTemplatesTableItem, LayoutTemplate>
    {
        public LayoutTemplatesTableViewModel()
            : base(x => new LayoutTemplatesTableItem(x))
        {
        }
    }
}
