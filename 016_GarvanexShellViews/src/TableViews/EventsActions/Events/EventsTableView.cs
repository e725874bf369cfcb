/*
 * Defines the events table and its view model. Rows are built from the events with one shared
 * resource map, from which each row resolves its source. The view adds event type, source icon and
 * source title columns after the base columns.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Events
{
    [Id("{8B3F4E21-6A5C-4D7E-B918-2C0F7A6D3E14}")]
    public class EventsTableViewModel : EventsActionsObjectsTableViewModel<EventsTableItem, CentralServer.Event>
    {
        public EventsTableViewModel() : base(CSObjectTypes.Resource)
        {
        }

        protected override ResourceContext NewResourceContext()
        {
            // The selected row, if any, is the template of the new event.
            var context = base.NewResourceContext();
            context.CopyFrom = Current != null ? Current.Resource : null;
            return context;
        }

        protected override IEnumerable<EventsTableItem> CreateItems(EntitySet dataSet)
        {
            // The resource map is read once and handed to every row.
            var resources = dataSet.GetEntityMap<Resource>();
            // Rows keep the map's order; unlike the rules table, nothing is sorted here.
            return dataSet.GetEntityMap<CentralServer.Event>().Values.Select(x => new EventsTableItem(x, resources));
        }
    }

    public class EventsTableView : EventsActionsObjectsTableView<EventsTableItem, EventsTableViewModel>
    {
        public EventsTableView()
        {
            // The source icon column is left out of search and sets no sort field, unlike the base
            // icon column, which sorts by item type. Both title columns sort by their displayed
            // text.
            GridViewBinder
                .AddColumn(c => c.NewColumn<EventsTableItem, string>(Resources.EventsTableView_EventTypeColumn_Caption, 200, x => x.EventTypeDisplayName)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventsTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.SourceImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false))
                .AddColumn(c => c.NewColumn<EventsTableItem, string>(Resources.EventActionRulesTableView_SourceColumn_Caption, 200, x => x.SourceTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText));
        }
    }
}
