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
            // Columns appear in the grid in the order they are added here, so reordering these
            // calls reorders the visible columns and the export layout.
            GridViewBinder
                .AddColumn(c => c.NewColumn(GridColumnType.Image, width: 30, data: x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(Garvanex.Controls.UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.OptionsColumn.Printable = DefaultBoolean.False)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName((ResourceTableItem i) => i.ItemType)))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_TitleColumn_Caption, width: 200, data: x => x.Title)
                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_IdColumn_Caption, width: 75, data: x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_RemoteAddressColumn_Caption, width: 200, data: x => x.RemoteAddress)
                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.NaturalStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.UserSessionsTableView_Monitoring_StartTimeColumn_Caption, width: 200, data: x => x.StartTime)
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.UserSessionsTableView_Monitoring_ConnectionType_Caption, width: 100, data: x => x.UserConnectionType)
                    .FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.UserSessionsTableView_Monitoring_Version_Caption, width: 200, data: x => x.Version)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewColumn(Resources.UserSessionsTableView_Monitoring_ProductVersionInfo_Caption, width: 200, data: x => x.ProductVersionInfo)
                    .CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_CPULoadColumn_Caption, width: 100, data: x => x.PerformanceData.CpuLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessUptimeColumn_Caption, width: 100, data: x => x.PerformanceData.ProcessUptime)
                    .FormatWith(Globals.Formatters.TimespanFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessCPULoadColumn_Caption, width: 100, data: x => x.PerformanceData.ProcessCpuLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_MemoryLoadColumn_Caption, width: 100, data: x => x.PerformanceData.MemoryLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_TotalPhysicalMemoryColumn_Caption, width: 100, data: x => x.PerformanceData.MemoryPhysTotal)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_AvailablePhysicalMemoryColumn_Caption, width: 100, data: x => x.PerformanceData.MemoryPhysAvailable)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessMemoryPrivateWorkingSetColumn_Caption, width: 100, data: x => x.PerformanceData.ProcessMemoryPrivateWorkingSet)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_ProcessMemoryWorkingSetColumn_Caption, width: 100, data: x => x.PerformanceData.ProcessMemoryWorkingSet)
                    .FormatWith(Globals.Formatters.BytesFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_NetworkLoadColumn_Caption, width: 100, data: x => x.PerformanceData.MaxNetworkLoad)
                    .FormatWith(Globals.Formatters.PercentFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(Resources.PerformanceData_NetworkTransferRateColumn_Caption, width: 100, data: x => x.PerformanceData.NetworkTransferRate)
                    .FormatWith(Globals.Formatters.BytesPerSecondFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText));
        }
    }
}
