using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;
using Settings = Garvanex.Shell.Properties.Settings;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventActionRules
{
    public class EventActionRulesTableView : TableView<EventActionRulesTableItem, EventActionRulesTableViewModel>
    {
        public EventActionRulesTableView()
        {
            GridViewBinder
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, string>(Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, int>(Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, bool>(Resources.EventActionRulesTableView_EnabledColumn_Caption, 75, x => x.Enabled))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, string>(Resources.EventActionRulesTableView_EventColumn_Caption, 200, x => x.EventTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, string>(Resources.EventActionRulesTableView_SourceColumn_Caption, 200, x => x.SourceTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, string>(Resources.EventActionRulesTableView_ActionColumn_Caption, 200, x => x.ActionTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, string>(Resources.ActionsTableView_TargetTitleColumn_Caption, 200, x => x.TargetTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, string>(Resources.EventActionRulesTableView_ScheduleColumn_Caption, 150, x => x.ScheduleTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<EventActionRulesTableItem, string>(Resources.EventActionRulesTableView_PauseColumn_Caption, 150, x => x.PauseText));
        }
    }
}
