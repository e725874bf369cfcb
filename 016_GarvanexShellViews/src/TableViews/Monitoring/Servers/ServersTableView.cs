/*
 * Builds the "Servers" monitoring grid by declaring its columns in the constructor through one
 * fluent GridViewBinder chain. Each AddColumn call creates a column from a caption, a width and a
 * lambda that reads one property of ServersResourceTableItem, directly or through its
 * PerformanceData. The following calls on that column set its formatter, comparer, pinning or
 * export mode. Columns are added in the order they appear in the chain. The visibility of some
 * columns is set from the ShowIds setting and from the roles of the current session's server.
 */
#region Using directives

using System;
using Garvanex.Controls.Grids;
using Garvanex.Migration;
using Garvanex.Shell.Properties;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using CentralServer;

#endregion

namespace Garvanex.Shell.Views.TableViews.Monitoring.Servers
{
    using static Garvanex.Controls.UiGlobals;
    using Garvanex.Infrastructure.Utililities;
    using Garvanex.Infrastructure;
    using Garvanex.Controls.Helpers;

    /// <summary>
    /// Класс, описывающий отображение таблицы "Серверы" на основе базового класса TableView
    /// </summary>
    public class ServersTableView : TableView<ServersResourceTableItem, ServersTableViewModel>
    {
        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public ServersTableView()
            : base()
        {
            // The first column shows only an icon: 30 wide, pinned left, drawn as HTML from
            // ImageStore16, left out of search and printing, and sorted and grouped by
            // ResourceTableItem.ItemType rather than by the image. String columns use
            // DefaultStringComparer on the display text. The Id and DatabaseVersion columns are
            // shown only when ShowIds is set. Synchronization is shown when the server's Roles
            // include Master or Failover, so a server with only Failover still shows it. These are
            // one-time assignments, not bindings. ExportMode DisplayText makes exports write the
            // formatted text, such as a percent or bytes string, instead of the raw value.
            GridViewBinder.AddColumn(column => column.NewColumn<ServersResourceTableItem, ImageType>(GridColumnType.Image, null, 30, item => item.ImageType)
                .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                .SetFixed(DevExpress.XtraGrid.Columns.FixedStyle.Left)
                .AllowHtmlDraw(ImageStore16.ImageCollection)
                .SetFixedWidth()
                .Search(false)
                .Do(x => x.GridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False)
                .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
            .AddColumn(column => column.NewColumn<ServersResourceTableItem, string>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_TitleColumn_Caption, 200, item => item.Title)
                .SetFixed(DevExpress.XtraGrid.Columns.FixedStyle.Left)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
            .AddColumn(column => column.NewColumn<ServersResourceTableItem, int>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_IdColumn_Caption, 75, item => item.Id)
                .FormatWith(Globals.Formatters.IdFormatter)
                .Do(x => x.GridColumn.Visible = Properties.Settings.Default.ShowIds))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, TableItemStatus>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_TableItemStatusColumn_Caption, 100, item => item.TableItemStatus)
                .FormatWith(FormaterCollection.EnumDisplayNameFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, string>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_ConnectionColumn_Caption, 200, item => item.Connection)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, string>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_SynchronizationColumn_Caption, 200, item => item.Synchronization)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                .Do(x => x.GridColumn.Visible = (Globals.CurrentSession.Server.Roles.HasFlag(ServerRoles.Master))
                          || (Globals.CurrentSession.Server.Roles.HasFlag(ServerRoles.Failover)))
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, Int32?>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_DatabaseVersion_Caption, 200, item => item.DatabaseVersion)
                .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, string>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_ConfigurationColumn_Caption, 200, item => item.Configuration)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, DateTime?>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_StatusUpdateTimeColumn_Caption, 100, item => item.StatusTime)
                .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, Version>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_VersionColumn_Caption, 200, item => item.Version)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, string>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_FailoverClusterColumn_Caption, 200, item => item.FailoverCluster)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, FailoverServerStatus>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_FailoverStatusColumn_Caption, 100, item => item.FailoverStatus)
                .FormatWith(FormaterCollection.EnumDisplayNameFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, string>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_FailoverServerColumn_Caption, 200, item => item.FailoverServer)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, string>(Garvanex.Shell.Properties.Resources.ServersTableView_Monitoring_ActiveConfigurationColumn_Caption, 200, item => item.ActiveConfiguration)
                .CompareWith(Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, double?>(Garvanex.Shell.Properties.Resources.PerformanceData_CPULoadColumn_Caption, 100, item => item.PerformanceData.CpuLoad)
                .FormatWith(Globals.Formatters.PercentFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, TimeSpan?>(Garvanex.Shell.Properties.Resources.PerformanceData_ProcessUptimeColumn_Caption, 100, item => item.PerformanceData.ProcessUptime)
                .FormatWith(Globals.Formatters.TimespanFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, double?>(Garvanex.Shell.Properties.Resources.PerformanceData_ProcessCPULoadColumn_Caption, 100, item => item.PerformanceData.ProcessCpuLoad)
                .FormatWith(Globals.Formatters.PercentFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, double?>(Garvanex.Shell.Properties.Resources.PerformanceData_MemoryLoadColumn_Caption, 100, item => item.PerformanceData.MemoryLoad)
                .FormatWith(Globals.Formatters.PercentFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, long?>(Garvanex.Shell.Properties.Resources.PerformanceData_TotalPhysicalMemoryColumn_Caption, 100, item => item.PerformanceData.MemoryPhysTotal)
                .FormatWith(Globals.Formatters.BytesFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, long?>(Garvanex.Shell.Properties.Resources.PerformanceData_AvailablePhysicalMemoryColumn_Caption, 100, item => item.PerformanceData.MemoryPhysAvailable)
                .FormatWith(Globals.Formatters.BytesFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, long?>(Garvanex.Shell.Properties.Resources.PerformanceData_ProcessMemoryPrivateWorkingSetColumn_Caption, 100, item => item.PerformanceData.ProcessMemoryPrivateWorkingSet)
                .FormatWith(Globals.Formatters.BytesFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, long?>(Garvanex.Shell.Properties.Resources.PerformanceData_ProcessMemoryWorkingSetColumn_Caption, 100, item => item.PerformanceData.ProcessMemoryWorkingSet)
                .FormatWith(Globals.Formatters.BytesFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, double?>(Garvanex.Shell.Properties.Resources.PerformanceData_NetworkLoadColumn_Caption, 100, item => item.PerformanceData.MaxNetworkLoad)
                .FormatWith(Globals.Formatters.PercentFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
            .AddColumn(column => column.NewTextColumn<ServersResourceTableItem, long?>(Garvanex.Shell.Properties.Resources.PerformanceData_NetworkTransferRateColumn_Caption, 100, item => item.PerformanceData.NetworkTransferRate)
                .FormatWith(Globals.Formatters.BytesPerSecondFormatter)
                .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText));
        }

        #endregion
    }
}
