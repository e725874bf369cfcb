/*
 * Builds the four columns that every configuration table shares: icon, title, type and id. They
 * are added in the constructor, so derived tables with empty bodies get them all.
 */
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.Common;
using Settings = Garvanex.Shell.Properties.Settings;
using Resources = Garvanex.Shell.Properties.Resources;

namespace Garvanex.Shell.Views.TableViews.Configuration
{
    /// <summary>
    /// Table of one kind of configuration object: icon, title, type and id columns.
    /// </summary>
    public class ConfigurationObjectsTableView<T, TViewModel> : TableView<T, TViewModel>
        where T : ResourceTableItem
        where TViewModel : ITableViewModel
    {
        public ConfigurationObjectsTableView()
        {
            // The 30-pixel icon column has a fixed width, is drawn as HTML from the 16-pixel image
            // store and is left out of search. Its sort and group field is ItemType, so sorting by
            // the icon orders rows by resource type. Title and type compare with the default
            // string comparer, and the id column is visible only when the ShowIds setting is on.
            GridViewBinder
                .AddColumn(c => c.NewColumn<T, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<T, string>(Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn<T, string>(Resources.TableView_ItemTypeColumn_Caption, 150, x => x.ResourceDisplayType)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn<T, int>(Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds));
        }
    }
}
