/*
 * Builds the column layout of a grid that lists user sessions, one row per
 * UserSessionsResourceTableItem, with the view model supplied through the TableView base class.
 * All setup happens once, in the constructor, through a fluent chain on GridViewBinder: each
 * AddColumn call maps one property of the row item to a column with a caption, width and optional
 * formatter, comparer or export setting. The first columns describe the session itself (icon,
 * title, id, remote address, start time, connection type and versions), and the rest show values
 * from the item's PerformanceData.
 */
namespace Garvanex.Shell.Views.TableViews.Monitoring.UserSessions
{
    using System;
    using CentralServer;
    using Garvanex.Controls.Grids;
    using Garvanex.Controls.Grids.Heplers;
    using Garvanex.Infrastructure.Utililities;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using Properties;

    /// <summary>
    /// Гид, отображающий список сессий пользователей.
    /// </summary>
    public class UserSessionsTableView : TableView<UserSessionsResourceTableItem, UserSessionsTableViewModel>
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="UserSessionsTableView" />.
        /// </summary>
        public UserSessionsTableView()
        {
            // The first column has no caption and a fixed width of 30; it draws ImageType as HTML
            // through the 16-pixel image store, is left out of search and printing, and sorts and
            // groups by the ItemType property name rather than by the image. The Id column's
            // visibility is read from Settings.Default.ShowIds only here, so a later change to
            // that setting does not affect a view that already exists. Title, RemoteAddress and
            // ProductVersionInfo sort by their displayed text. Columns built with NewTextColumn
            // set ColumnEdit.ExportMode to DisplayText, so exports carry the formatted percent,
            // byte, rate, time span and date strings instead of the raw values.
            GridViewBinder
                .AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(Garvanex.Controls.UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.OptionsColumn.Printable = DefaultBoolean.False)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName((ResourceTableItem i) => i.ItemType)))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_RemoteAddressColumn_Caption, 200, x => x.RemoteAddress)
                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.NaturalStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.UserSessionsTableView_Monitoring_StartTimeColumn_Caption, 200, x => x.StartTime)
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.UserSessionsTableView_Monitoring_ConnectionType_Caption, 100, x => x.UserConnectionType)
                    .FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.UserSessionsTableView_Monitoring_Version_Caption, 200, x => x.Version)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_ProductVersionInfo_Caption, 200, x => x.ProductVersionInfo)
                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_CPULoadColumn_Caption, 100, x => x.PerformanceData.CpuLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessUptimeColumn_Caption, 100, x => x.PerformanceData.ProcessUptime)
                    .FormatWith(Globals.Formatters.TimespanFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessCPULoadColumn_Caption, 100, x => x.PerformanceData.ProcessCpuLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_MemoryLoadColumn_Caption, 100, x => x.PerformanceData.MemoryLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_TotalPhysicalMemoryColumn_Caption, 100, x => x.PerformanceData.MemoryPhysTotal)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_AvailablePhysicalMemoryColumn_Caption, 100, x => x.PerformanceData.MemoryPhysAvailable)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessMemoryPrivateWorkingSetColumn_Caption, 100, x => x.PerformanceData.ProcessMemoryPrivateWorkingSet)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessMemoryWorkingSetColumn_Caption, 100, x => x.PerformanceData.ProcessMemoryWorkingSet)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_NetworkLoadColumn_Caption, 100, x => x.PerformanceData.MaxNetworkLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_NetworkTransferRateColumn_Caption, 100, x => x.PerformanceData.NetworkTransferRate)
                    .FormatWith(Globals.Formatters.BytesPerSecondFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText));
        }
    }
}
