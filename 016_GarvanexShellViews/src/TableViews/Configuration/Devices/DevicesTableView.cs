/*
 * Defines the device grid's columns through the fluent GridViewBinder, one column per
 * DevicesTableItem value: image type, title, id, server name, model, host, port and hardware id.
 * Text columns sort by their displayed text. The host column uses the natural string comparer, and
 * the other text columns use the default one. Port and id go through formatters from Globals.
 */
using Garvanex.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using DevExpress.XtraGrid;

namespace Garvanex.Shell.Views.TableViews.Configuration.Devices
{
    /// <summary>
    /// Table view class for Device objects.
    /// </summary>
    public class DevicesTableView : TableView<DevicesTableItem, DevicesTableViewModel>
    {
        /// <summary>
        /// 	<see cref="DevicesTableView" />.
        /// </summary>
        public DevicesTableView()
        {
            // The first column has no caption and renders the image type as HTML through the image
            // collection. It keeps a fixed 30-pixel width and is excluded from search. The id
            // column is visible only when the ShowIds setting is on. The server name column is
            // visible only when the DevicesServerBinding feature is present in Globals.Features.
            // Column order here is the order in which columns are added.
            GridViewBinder
            .AddColumn(c => c
                .NewColumn(GridColumnType.SimpleHtmlText, caption: null, width: 30,
                    expression: x => x.ImageType)
                .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                .SetFixedWidth()
                .Search(false)
                .Do(x =>
                {
                    // Sorting and grouping of the image column use the ItemType property of
                    // ResourceTableItem instead of the formatted value. The name comes from a
                    // lambda, so it follows a rename of that property.
                    x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, CentralServer.ResourceType>((i)=>i.ItemType);
                }))
            .AddColumn(c => c
                .NewColumn(Resources.DevicesTableView_TitleColumn_Caption, width: 200, expression: x => x.Title)
                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
            .AddColumn(c => c
                .NewColumn(Resources.DevicesTableView_IdColumn_Caption, width: 75, expression: x => x.Id)
                .FormatWith(Globals.Formatters.IdFormatter)
                .Do(x =>
                    x.GridColumn.Visible = Settings.Default.ShowIds))
            .AddColumn(c => c
                .NewColumn(Resources.DevicesTableView_ServerNameColumn_Caption, width: 200, expression: x => x.ServerName)
                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
                .Do(x => x.GridColumn.Visible = Globals.Features.Contains(Garvanex.Data.Feature.DevicesServerBinding)))
            .AddColumn(c => c
                .NewColumn(Resources.DevicesTableView_DevicesModelColumn_Caption, width: 200,
                    expression: x => x.DevicesModel)
                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
            .AddColumn(c => c
                .NewColumn(Resources.DevicesTableView_HostColumn_Caption, width: 200, expression: x => x.Host)
                .CompareWith(UiGlobals.Comparers.NaturalStringComparer, ColumnSortMode.DisplayText))
            .AddColumn(c => c
                .NewColumn(Resources.DevicesTableView_PortColumn_Caption, width: 40, expression: x => x.Port)
                .FormatWith(Globals.Formatters.PortFormater))
            .AddColumn(c => c
                .NewColumn(Resources.DevicesTableView_HardwareIdColumn_Caption, width: 200, expression: x => x.HardwareId)
                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText));
        }
    }
}
