/*
 * Builds the event schedules grid and its view model. The view's constructor sets up an id column,
 * a title column and an image column, and a factory for the banner shown above the table. The view
 * model registers a create action followed by the default edit and delete actions. GetResourceData
 * reads every EventSchedule entity from the current session's data reader. It wraps each one in a
 * table item and returns them sorted by item type, then by title.
 */
using System.Linq;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews;
using DevExpress.XtraGrid.Columns;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventSchedules
{
    public class EventSchedulesTableView : TableView<EventSchedulesTableItem, EventSchedulesTableViewModel>
    {
        public EventSchedulesTableView()
        {
            // Id column visibility is read from the ShowIds setting only here, so changing the
            // setting does not affect a view that already exists. The image column renders
            // ImageType as an HTML string drawn from the 16-pixel image collection. It keeps a
            // fixed width, is left out of search, and sorts and groups by the ItemType property
            // name.
            GridViewBinder.AddColumn(c => c.NewColumn<EventSchedulesTableItem, int>(Properties.Resources.EventSchedulesTableView_IdColumn_Caption, 75, x => x.Id)
                .FormatWith(Globals.Formatters.IdFormatter)
                .Do(x => x.GridColumn.Visible = Shell.Properties.Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn<EventSchedulesTableItem, string>(Properties.Resources.EventSchedulesTableView_TitleColumn_Caption, 200, x => x.Title)
                .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, (EventSchedulesTableItem x) => x.ImageType)
                .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                .SetFixedWidth()
                .Search(false)
                .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, CentralServer.ResourceType>(i => i.ItemType)));

            // The delegate is a factory: each call builds a new banner whose information and
            // limitation parts are both titled with the EventSchedules display name.
            BannerDelegate = () =>
                {
                    return new TableViewBannerView
                    {
                        ViewModel = new TableViewBannerViewModel(
                            new Views.Common.InformationViewModel(ViewType.EventSchedules.GetEnumDisplayName(), UiGlobals.ToUi(Shell.Properties.Resources.EventSchedulesTableView_TableViewBanner_Infomration_Content)),
                            new Views.Common.LimitiationViewModel(ViewType.EventSchedules.GetEnumDisplayName(), UiGlobals.ToUi(Shell.Properties.Resources.EventSchedulesTableView_TableViewBanner_Limitiation_Content)))
                    };
                };
        }
    }

    [Garvanex.Infrastructure.Annotations.Id("{4221D5C2-C265-428E-B8A1-439272297FD2}")]
    public class EventSchedulesTableViewModel : EventsActionsTableViewModel<EventSchedulesTableItem>
    {
        public EventSchedulesTableViewModel()
        {
            UpdateFilters();

            // The create action is the default one and is only offered where the EventSchedule
            // object type restriction is met; edit and delete are appended after it, in that
            // order.
            Actions.Add(new UserAction(this.ExecuteCreateEventScheduleCommand)
            {
                Text = ServerModelHelpers.GetCsObjectInfo(CentralServer.CSObjectTypes.EventSchedule).NewItemCommandTitle,
                ActionType = UserActionType.Create,
                IsDefault = true,
                Restrictions = { new ObjectTypesRestriction(CentralServer.CSObjectTypes.EventSchedule) }
            });

            AddDefaultEditAction();

            AddDefaultDeleteAction();
        }

        public void ExecuteCreateEventScheduleCommand()
        {
            // The new schedule is created under the current context's parent group, and whatever
            // CreateResource returns is passed to ProcessResult.
            var result = Common.Utils.CreateResource<CentralServer.EventSchedule>(new ResourceContext { ParentGroup = Context.ParentGroup });
            this.ProcessResult(result);
        }

        public override System.Collections.Generic.IList<EventSchedulesTableItem> GetResourceData()
        {
            var collection = Globals.CurrentSession.DataReader.GetData(new[] { CentralServer.CSObjectTypes.EventSchedule });
            // A null collection yields null rather than an empty list, so callers must handle
            // both.
            if (collection == null) return null;

            var data = collection.GetEntityMap<CentralServer.EventSchedule>();
            var result = new System.Collections.Generic.List<EventSchedulesTableItem>();

            result.AddRange(data
                .Select((item) => new EventSchedulesTableItem(item.Value)));

            // Items with equal ItemType are ordered by Title with the default string comparer; the
            // sorted result is a new list, not the one filled above.
            var items = result
                .OrderBy((f) => f.ItemType)
                .ThenBy((x) => x.Title)
                .ToList();

            return items;
        }
    }
}
