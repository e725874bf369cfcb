/*
 * Builds the base grid columns of the events-and-actions tables in the constructor. The first is a
 * fixed 30-pixel icon column, drawn as HTML from the 16-pixel image store and left out of search,
 * that sorts and groups by ItemType. Then come a 200-pixel title column that sorts by displayed
 * text and a 75-pixel formatted id column, shown only when ShowIds is on.
 */
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;
using Settings = Garvanex.Shell.Properties.Settings;

namespace Garvanex.Shell.Views.TableViews.EventsActions
{
    /// <summary>
    /// Table of events-and-actions objects: icon, title and id columns; tables add theirs after these.
    /// </summary>
    public class EventsActionsObjectsTableView<T, TViewModel> : TableView<T, TViewModel>
        where T : ResourceTableItem
        where TViewModel : ITableViewModel
    {
        public EventsActionsObjectsTableView()
        {
            // Unlike the configuration tables' base view, this one has no type column, and its
            // title column compares by display text rather than by value.
            GridViewBinder
                .AddColumn(c => c.NewColumn<T, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<T, string>(Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<T, int>(Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds));
        }
    }
}
