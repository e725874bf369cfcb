/*
 * Defines the protected interval grid's columns in one fluent chain run once in the constructor.
 * Each AddColumn returns the binder, so the call order is the column order: icon, channel, server,
 * status, start, end, duration and information. Every text column except status is sorted by its
 * display text with the default string comparer.
 */
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using Garvanex.Controls;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    /// <summary>
    /// Column selectors below are typed against ProtectedIntervalGridItem through the generic base.
    /// </summary>
    public class ProtectedIntervalGridView : BaseTableView<ProtectedIntervalGridItem>
    {
        #region Construction and Finalization

        public ProtectedIntervalGridView()
        {
            // The icon column is 30 pixels wide, fixed, and has no caption. Its ImageType is
            // turned into an HTML string drawn from the 16-pixel image collection, and the column
            // is left out of search. The server column stores ServerId but shows a resource
            // display name, so sorting by display text orders rows by that name rather than by id.
            // Status is the one caption given as a literal instead of a resource. The information
            // column formats DisplayError with the result formatter and also sorts by the text
            // shown.
            GridViewBinder
                .AddColumn(c => c.NewColumn<
                    ProtectedIntervalGridItem, ImageType>(

                    columnType: GridColumnType.Image,
                    caption: null,
                    width: 30,
                    propertySelector: x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false))
                .AddColumn(c => c.NewTextColumn(
                    Resources.ArchiveStatsTableView_Channel_FieldName, 200, x => x.ChannelTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(
                    Resources.ArchiveStatsEntryDetailView_Server_FieldCaption, 200, x => x.ServerId)
                    .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewTextColumn(
                    "Status", 200, x => x.DisplayState)                                             // 状态栏  
                    .FormatWith(Garvanex.Controls.UiGlobals.FormaterCollection.EnumDisplayNameFormatter))
                .AddColumn(c => c.NewColumn(
                    Resources.ArchiveStatsEntryDetailView_BeginDate_FieldCaption, 200, x => x.StartTime)        // 开始时间          
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter))                               
                .AddColumn(c => c.NewColumn(
                    Resources.ArchiveStatsEntryDetailView_EndDate_FieldCaption, 200, x => x.EndTime)           // 结束时间
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter))
                .AddColumn(c => c.NewColumn(
                    Resources.ArchiveStatsEntryDetailView_Duration_FieldCaption, 200, x => x.Duration)        // 长度
                    .FormatWith(Globals.Formatters.TimespanFormatter))
                .AddColumn(c => c.NewTextColumn(
                    Resources.ArchiveStatsEntryDetailView_Information_FieldName, 200, x => x.DisplayError)    // 信息栏
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                    .FormatWith(Globals.Formatters.ResultFormatter))
                ;
        }
        #endregion
    }
}
