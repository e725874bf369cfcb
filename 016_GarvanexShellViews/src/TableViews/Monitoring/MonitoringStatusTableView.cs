/*
 * Gives the monitoring tables their shared row and view. A row starts as Unknown, and a subclass
 * that has its server's status calls ApplyServerStatus in its constructor to set status,
 * information and time. The generic view adds the image, title, id, status, information and
 * status-time columns that these rows fill. A status table thus needs only a row type and a view
 * model.
 */
using System;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Shell.Views.TableViews.Monitoring
{
    /// <summary>
    /// A monitoring row with the columns every status table shows: its status, a text about it and
    /// when the status was taken.
    /// </summary>
    public class MonitoringStatusTableItem : MonitoringResourceTableItem
    {
        public MonitoringStatusTableItem(IResource resource)
            : base(resource)
        {
            // Stays Unknown for rows whose subclass never applies a status or passes a null one.
            TableItemStatus = TableItemStatus.Unknown;
        }

        public string Information { get; protected set; }

        public DateTime? StatusTime { get; protected set; }

        /// <summary>Sets status, text and time from the status of the server that serves the row.</summary>
        protected void ApplyServerStatus(ServerStatus serverStatus)
        {
            // A missing status leaves every field as the constructor set it.
            if (serverStatus == null)
                return;

            // The AO date is converted to a DateTime, turned to null when invalid or zero, then
            // shifted from server time to UI time.
            StatusTime = ConversionHelpers.FromServerToUiTime(ConversionHelpers.ConvertToNullIfInvalidOrZero(ConversionHelpers.FromAODate(serverStatus.StatusTime)));
            // Both conditions must hold: a server that reports itself connected but has a nonzero
            // error code is still Critical.
            if (serverStatus.IsConnected && serverStatus.ErrorCode == 0)
            {
                TableItemStatus = TableItemStatus.Success;
                Information = Properties.Resources.ServersTableItem_Connected;
            }
            else
            {
                TableItemStatus = TableItemStatus.Critical;
                // The message is the error's text followed by the error code in hex.
                Information = string.Format(Properties.Resources.ServersTableItem_Disconnected_Format, CSException.GetErrorMessage(serverStatus.ErrorCode), serverStatus.ErrorCode.FormatWith(Globals.Formatters.HexFormatter));
            }
        }
    }

    /// <summary>A monitoring table with the columns of <see cref="MonitoringStatusTableItem"/>.</summary>
    public class MonitoringStatusTableView<T, TViewModel> : TableView<T, TViewModel>
        where T : MonitoringStatusTableItem
        where TViewModel : ITableViewModel
    {
        public MonitoringStatusTableView()
        {
            // The image column is not printed and sorts and groups by ItemType, not by the image.
            // The id column shows only when the ShowIds setting is on. The status, information and
            // time columns export their display text rather than raw values.
            GridViewBinder.AddColumn(c => c.NewColumn<T, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<T, string>(Properties.Resources.TableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<T, int>(Properties.Resources.TableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Properties.Settings.Default.ShowIds))
                .AddColumn(c => c.NewTextColumn<T, TableItemStatus>(Properties.Resources.TableView_StatusColumn_Caption, 100, x => x.TableItemStatus)
                    .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<T, string>(Properties.Resources.ReportsTableView_Information_Column, 250, x => x.Information)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText))
                .AddColumn(c => c.NewTextColumn<T, DateTime?>(Properties.Resources.TableView_StatusTimeColumn_Caption, 100, x => x.StatusTime)
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText));
        }
    }
}
