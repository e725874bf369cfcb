/*
 * Sets up the grid used to monitor OPC clients, where each row is an OpcClientResourceTableItem
 * supplied by OpcClientTableViewModel. The constructor registers eight columns through a fluent
 * builder chain and then assigns a delegate that creates the banner shown above the table. Nothing
 * here reads data; the view only decides how each property is shown, sorted, searched, printed and
 * exported.
 */
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Opc
{
	/// <summary>
	/// Represents a table view that lists the OPC clients together with their monitoring status.
	/// </summary>    
	public class OpcClientTableView : TableView<OpcClientResourceTableItem, OpcClientTableViewModel>
	{
        /// <summary>
        /// Instantiates a new instance of <see cref="OpcClientTableView"/> class.
        /// </summary>        
        public OpcClientTableView()
        {            
            // The first column shows only an icon: the ImageType is formatted to an HTML string
            // drawn from the 16-pixel image collection, its width is fixed at 30, it is left out
            // of search and printing, and sorting or grouping uses the ItemType property of
            // ResourceTableItem instead of the image value. The Id column is visible only when the
            // ShowIds setting is on. Text columns set ExportMode to DisplayText so exports carry
            // the formatted values, and both error columns sort by their displayed text with the
            // default string comparer rather than by the raw integer codes.
            GridViewBinder.AddColumn(c => c.NewColumn<OpcClientResourceTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<OpcClientResourceTableItem, string>(Properties.Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<OpcClientResourceTableItem, int>(Properties.Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Properties.Settings.Default.ShowIds))
                .AddColumn(c => c.NewTextColumn<OpcClientResourceTableItem, TableItemStatus>(Properties.Resources.TableView_StatusColumn_Caption, 100, x => x.TableItemStatus)
                    .FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<OpcClientResourceTableItem, bool?>(Properties.Resources.TableView_Connected_Caption, 200, x => x.IsConnected)
                    .FormatWith(Globals.Formatters.YesNoFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<OpcClientResourceTableItem, int?>(Properties.Resources.OpcClientTableView_Monitoring_LastErrorColumn_Caption, 200, x => x.LastError)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                    .FormatWith(Globals.Formatters.ResultFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<OpcClientResourceTableItem, int?>(Properties.Resources.OpcClientTableView_Monitoring_LastEventErrorColumn_Caption, 200, x => x.LastEventError)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                    .FormatWith(Globals.Formatters.ResultFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<OpcClientResourceTableItem, System.DateTime?>(Properties.Resources.TableView_StatusTimeColumn_Caption, 100, x => x.StatusTime)
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText));

            // The banner is built lazily, with each call of the delegate creating a new banner
            // view. Its information part and its limitation part both use the OPC view type's
            // display name as their title, and each takes a resource text passed through ToUi as
            // its content.
            BannerDelegate = () => new TableViewBannerView
            {
                ViewModel = new TableViewBannerViewModel(
                    new Common.InformationViewModel(ViewType.Opc.GetEnumDisplayName(), Properties.Resources.OpcTableView_TableViewBanner_Infomration_Content.ToUi()),
                    new Common.LimitiationViewModel(ViewType.Opc.GetEnumDisplayName(), Properties.Resources.ReprotsTableView_TableViewBanner_Limitiation_Content.ToUi()))
            };
        }
    }
}
