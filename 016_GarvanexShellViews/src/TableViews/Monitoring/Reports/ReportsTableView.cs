/*
 * Sets up the grid columns and the info banner for the reports monitoring table, whose rows come
 * from ReportsTableViewModel. The constructor chains column definitions onto GridViewBinder. The
 * columns show the row icon, title, id, item status, report status, three timestamps and a result
 * code, each bound to a ReportsResourceTableItem property and each with its own formatter. It also
 * stores a delegate that builds a banner with information and limitation texts for the reports
 * view type. The columns and the banner delegate are all set in the constructor, so a new column
 * or banner change goes there.
 */
using Garvanex.Controls;
using System;
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Reports
{
    /// <summary>
    /// Grid view whose rows are ReportsResourceTableItem objects and whose data comes from
    /// ReportsTableViewModel.
    /// </summary>
    public class ReportsTableView : TableView<ReportsResourceTableItem, ReportsTableViewModel>
    {
        public ReportsTableView()
        {

            // The image column has no caption and a fixed width of 30, is left out of search and
            // printing, and sorts and groups on the ItemType field rather than on the image value.
            // The id column starts visible only when the ShowIds setting is on. Status, date and
            // result columns export their display text instead of the raw enum, date or number.
            // The title and result columns sort by display text with the default string comparer,
            // so the result column orders by the formatted result text, not by the numeric
            // ErrorCode.
            GridViewBinder
                .AddColumn(c => c.NewColumn<ReportsResourceTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                                .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                                .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                                .SetFixedWidth()
                                .Search(false)
                                .Do(x => x.GridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False)
                                .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<ReportsResourceTableItem, string>(Resources.ReportsTableView_Monitoring_TitleColumn_Caption, 200, x => x.Title)
                                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<ReportsResourceTableItem, int>(Resources.ReportsTableView_Monitoring_IdColumn_Caption, 75, x => x.Id)
                                .FormatWith(Globals.Formatters.IdFormatter)
                                .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewTextColumn<ReportsResourceTableItem, TableItemStatus>(Resources.ReportsTableView_Monitoring_TableItemStatusColumn_Caption, 100, x => x.TableItemStatus)
                                .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<ReportsResourceTableItem, ReportStatus.ReportStatuses?>(Resources.ReportsTableView_Monitoring_TableReportStatusColumn_Caption, 200, x => x.ReportStatus)
                                .FormatWith(Globals.Formatters.EnumDisplayNameFormatter)
                                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<ReportsResourceTableItem, DateTime?>(Resources.ReportsTableView_Monitoring_ExecutionTimeColumn_Caption, 200, x => x.ExecutionTime)
                                .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<ReportsResourceTableItem, DateTime?>(Resources.ReportsTableView_Monitoring_NextExecutionTimeColumn_Caption, 200, x => x.NextExecutionTime)
                                .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<ReportsResourceTableItem, DateTime?>(Resources.ReportsTableView_Monitoring_StatusTimeColumn_Caption, 100, x => x.StatusTime)
                                .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<ReportsResourceTableItem, int?>(Resources.ReportsTableView_Information_Column, 200, x => x.ErrorCode)
                                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                                .FormatWith(Globals.Formatters.ResultFormatter)
                                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText)
                );

            // Each call of the delegate builds a new banner view. Its information and limitation
            // parts both take the display name of ViewType.Reports as their title, and their
            // resource texts go through ToUi before display.
            BannerDelegate = () => new TableViewBannerView
                                       {
                                           ViewModel = new TableViewBannerViewModel(
                                               new InformationViewModel(Garvanex.Infrastructure.Utililities.Controls.Extensions.GetEnumDisplayName(ViewType.Reports),
                                                   Resources.ReportsTableView_TableViewBanner_Infomration_Content.ToUi()),
                                               new LimitiationViewModel(Garvanex.Infrastructure.Utililities.Controls.Extensions.GetEnumDisplayName(ViewType.Reports),
                                                   Resources.ReprotsTableView_TableViewBanner_Limitiation_Content.ToUi()))
                                       };
        }
    }
}
