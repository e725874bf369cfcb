/*
 * Adds the rule columns to the events-and-actions table: an enabled column, then the event,
 * source, action, target and schedule titles, and the pause text. Every title column sorts by its
 * displayed text with the default string comparer. The pause column sets no comparer, and the
 * target column reuses the actions table's caption.
 */
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.EventsActions.EventActionRules
{
    public class EventActionRulesTableView : EventsActionsObjectsTableView<EventActionRulesTableItem, EventActionRulesTableViewModel>
    {
        public EventActionRulesTableView()
        {
            // The base constructor runs first, so these columns follow its icon, title and id
            // columns. The titles were resolved once when each row was built, so a renamed
            // resource shows its new title only once the rows are rebuilt.
            GridViewBinder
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
