using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.DetailViews;
using Settings = Garvanex.Shell.Properties.Settings;

namespace Garvanex.Shell.Views.TableViews.EventsActions.Events
{
    [Id("{8B3F4E21-6A5C-4D7E-B918-2C0F7A6D3E14}")]
    public class EventsTableViewModel : EventsActionsTableViewModel<EventsTableItem>
    {
        public EventsTableViewModel()
        {
            UpdateFilters();
            Actions.Add(new UserAction(ExecuteCreateEventCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CSObjectTypes.Event).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = { new ObjectTypesRestriction(CSObjectTypes.Event) }
            });
            AddDefaultEditAction();
            AddDefaultDeleteAction();
        }

        public void ExecuteCreateEventCommand()
        {
            // The selected row, if any, is the template of the new event.
            var copyFrom = Current != null ? Current.Resource : null;
            var result = Views.Common.Utils.CreateResource<CentralServer.Event>(new ResourceContext { ParentGroup = Context.ParentGroup, CopyFrom = copyFrom });
            ProcessResult(result);
        }

        public override IList<EventsTableItem> GetResourceData()
        {
            var dataSet = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.Event, CSObjectTypes.Resource });
            if (dataSet == null)
                return null;
            var resources = dataSet.GetEntityMap<Resource>();
            return dataSet.GetEntityMap<CentralServer.Event>().Values
                .Select(x => new EventsTableItem(x, resources))
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }
    }

    public class EventsTableView : TableView<EventsTableItem, EventsTableViewModel>
    {
        public EventsTableView()
        {
            GridViewBinder
                .AddColumn(c => c.NewColumn<EventsTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<EventsTableItem, string>(Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventsTableItem, int>(Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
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
