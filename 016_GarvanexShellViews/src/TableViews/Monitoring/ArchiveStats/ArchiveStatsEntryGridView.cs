/*
 * Defines the columns of the archive statistics detail grid over ArchiveStatsEntryGridItem rows.
 * Every column is declared once in the constructor through a single chained GridViewBinder call.
 * Each column pairs a caption, a width and a property selector with an optional formatter,
 * comparer and alignment.
 */
using System;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using DevExpress.XtraGrid;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    /// <summary>
    /// This class adds only columns and sets no rows itself.
    /// </summary>
    public class ArchiveStatsEntryGridView : BaseTableView<ArchiveStatsEntryGridItem>
    {
        /// <summary>
        /// Columns are added in this order: icon, channel, server, storage path, stream type,
        /// begin, end, duration, data size, size per day, protected interval, protected size,
        /// status time and information. Each AddColumn returns the binder, which lets the calls
        /// chain.
        /// </summary>
        public ArchiveStatsEntryGridView()
        {
            // The icon column is 30 wide, fixed, excluded from search and drawn as HTML from the
            // 16-pixel image store. The channel, server and information columns sort by their
            // displayed text with the default string comparer. Servers therefore order by
            // formatted display name rather than numeric id, and the information column orders by
            // the formatted result of StorageErrorCode. The three byte columns are 100 wide,
            // formatted by BytesFormatter and aligned near. Dates use the general date-time
            // formatter and durations use the timespan formatter.
            GridViewBinder.AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType).FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter).
                AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection).SetFixedWidth().Search(false)).
                AddColumn(c => c.NewTextColumn<ArchiveStatsEntryGridItem, string>(Resources.ArchiveStatsTableView_Channel_FieldName, 200, x => x.ChannelTitle).CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)).
                AddColumn(c => c.NewTextColumn<ArchiveStatsEntryGridItem, int>(Resources.ArchiveStatsEntryDetailView_Server_FieldCaption, 200, x => x.ServerId).FormatWith(Globals.Formatters.ResourceDisplayNameFormatter).CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)).
                AddColumn(c => c.NewTextColumn<ArchiveStatsEntryGridItem, string>(Resources.ArchiveStatsEntryDetailView_Storage_FieldCaption, 200, x => x.StoragePath)).
                AddColumn(c => c.NewTextColumn<ArchiveStatsEntryGridItem, RecordingStreamTypes>(Resources.ArchiveStatsEntryDetailView_StreamType_FieldCaption, 200, x => x.RecordingStreamType).FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, DateTime?>(Resources.ArchiveStatsEntryDetailView_BeginDate_FieldCaption, 200, x => x.BeginTime).FormatWith(Globals.Formatters.GeneralDateTimeFormatter)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, DateTime?>(Resources.ArchiveStatsEntryDetailView_EndDate_FieldCaption, 200, x => x.EndTime).FormatWith(Globals.Formatters.GeneralDateTimeFormatter)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, TimeSpan?>(Resources.ArchiveStatsEntryDetailView_Duration_FieldCaption, 200, x => x.Duration).FormatWith(Globals.Formatters.TimespanFormatter)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, long?>(Resources.ArchiveStatsEntryDetailView_DataSize_FieldCaption, 100, x => x.DataSize).FormatWith(Globals.Formatters.BytesFormatter).
                    AlignText(DevExpress.Utils.HorzAlignment.Near)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, long?>(Resources.ArchiveStatsEntryDetailView_DataSizePerDay_FieldCaption, 100, x => x.DataSizePerDay).FormatWith(Globals.Formatters.BytesFormatter).
                    AlignText(DevExpress.Utils.HorzAlignment.Near)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, TimeSpan?>(Resources.ArchiveStatsEntryDetailView_ProtectedInterval_FieldCaption, 200, x => x.ProtectedInterval)
                    .FormatWith(Globals.Formatters.TimespanFormatter)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, long?>(Resources.ArchiveStatsEntryDetailView_ProtectedDataSize_FieldCaption, 100, x => x.ProtectedDataSize).FormatWith(Globals.Formatters.BytesFormatter).
                    AlignText(DevExpress.Utils.HorzAlignment.Near)).
                AddColumn(c => c.NewColumn<ArchiveStatsEntryGridItem, DateTime?>(Resources.ArchiveStatsEntryDetailView_StatusUpdateTime_FieldName, 200, x => x.StatusTime).FormatWith(Globals.Formatters.GeneralDateTimeFormatter)).
                AddColumn(c => c.NewTextColumn<ArchiveStatsEntryGridItem, int>(Resources.ArchiveStatsEntryDetailView_Information_FieldName, 200, x => x.StorageErrorCode).CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText).
                    FormatWith(Globals.Formatters.ResultFormatter));
        }
    }
}
