/*
 * Lists global events in a table. The view model turns every global event in the read set into a
 * row with no extra columns. Its base classes read the data, sort the rows and supply the create,
 * edit and delete actions.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.TableViews.EventsActions.GlobalEvents
{
    public class GlobalEventsTableItem : ResourceTableItem
    {
        public GlobalEventsTableItem(GlobalEvent globalEvent) : base(globalEvent)
        {
        }
    }

    [Id("{3E7A9C52-0B64-4F1D-8E25-9D6C1B4A7F03}")]
    public class GlobalEventsTableViewModel : EventsActionsObjectsTableViewModel<GlobalEventsTableItem, GlobalEvent>
    {
        protected override IEnumerable<GlobalEventsTableItem> CreateItems(EntitySet dataSet)
        {
            return dataSet.GetEntityMap<GlobalEvent>().Values.Select(x => new GlobalEventsTableItem(x));
        }
    }

    public class GlobalEventsTableView : EventsActionsObjectsTableView<GlobalEventsTableItem, GlobalEventsTableViewModel>
    {
    }
}
