/*
 * Lists shared layouts and layout groups together. LayoutGroup is passed as an extra listed type,
 * so one read fetches both kinds, and CreateItems appends one row per group after the layout rows.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.Configuration.Layouts
{
    [Id("{17681732-B634-44E6-914D-798012053B81}")]
    public class LayoutsTableViewModel : ConfigurationObjectsTableViewModel<LayoutsTableItem, Layout>
    {
        public LayoutsTableViewModel()
            : base(x => new LayoutsTableItem(x), CSObjectTypes.LayoutGroup)
        {
            // Enabled only with the SharedLayouts feature.
            IsEnabled = Globals.Features.Contains(Feature.SharedLayouts);
        }

        protected override IEnumerable<LayoutsTableItem> CreateItems(EntitySet entitySet)
        {
            return base.CreateItems(entitySet)
                .Concat(entitySet.GetEntityMap<LayoutGroup>().Select(x => new LayoutsTableItem(x.Value)));
        }
    }
}
