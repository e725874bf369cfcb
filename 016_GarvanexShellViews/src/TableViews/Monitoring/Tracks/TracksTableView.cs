/*
 * Sets up the grid for the tracks monitoring table, which shows one row per recording stream. The
 * constructor only declares the grid's columns through GridViewBinder's fluent AddColumn chain,
 * and each column reads one TracksTableItem property. Formatters turn ids, enums and dates into
 * readable text, and the comparer and export settings decide how that text is sorted and exported.
 */
using DevExpress.XtraGrid;
using System;

using static Garvanex.Controls.UiGlobals;

using Garvanex.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Shell.Properties;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using CentralServer;
using RecordingStreamType = CentralServer.RecordingStreamTypes;
using Garvanex.Controls.Grids.Heplers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Tracks
{
    /// <summary>
    /// Binds TracksTableItem rows, which TracksTableViewModel builds, and keeps no state of its own
    /// beyond the columns set up in the constructor.
    /// </summary>
    public class TracksTableView : TableView<TracksTableItem, TracksTableViewModel>
    {
        /// <summary>
        /// Columns appear in the order they are added. Information, storage, device, server and
        /// channel hold numeric ids or codes, and a formatter maps each one to a display name or
        /// result text.
        /// </summary>
        public TracksTableView()
            : base()
        {
            // Columns that use CompareWith with ColumnSortMode.DisplayText sort by the formatted
            // name, not the raw id, so servers sort alphabetically by title. Setting ExportMode to
            // DisplayText writes the formatted text into exports in place of ids. The directory
            // and channel columns do not set it. Status time has no comparer, so it sorts by its
            // DateTime value. The last column has no caption and is 30 pixels wide. It renders
            // ImageType as HTML drawn from the 16-pixel image collection, is left out of printing
            // and search, and sorts and groups on the separately named ItemType field.
            GridViewBinder
                .AddColumn(c => c.NewTextColumn<TracksTableItem, int?>(Resources.TracksTableView_Information_Column, 200, x => x.RecordingError)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
                    .FormatWith(Globals.Formatters.ResultFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
               .AddColumn(c => c.NewColumn<TracksTableItem, string>(Resources.TracksTableView_Recording_directory_Column, 200, x => x.RecordingDirectory)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
               .AddColumn(c => c.NewTextColumn<TracksTableItem, int?>(Resources.TracksTableView_Recording_storage_Column, 200, x => x.RecordingStorageId)
                    .FormatWith(Globals.Formatters.ServerStorageDisplayNameFormatter)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
               .AddColumn(c => c.NewTextColumn<TracksTableItem, DateTime?>(Resources.TracksTableView_Status_time_Column, 100, x => x.StatusTime)
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
               .AddColumn(c => c.NewTextColumn<TracksTableItem, int?>(Resources.TracksTableView_Device_Column, 200, x => x.DeviceId)
                    .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
               .AddColumn(c => c.NewTextColumn<TracksTableItem, int>(Resources.TracksTableView_Server_Column, 200, x => x.ServerId)
                    .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
               .AddColumn(c => c.NewTextColumn<TracksTableItem, TableItemStatus>(Resources.TracksTableView_Status_Column, 100, x => x.TableItemStatus)
                    .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
               .AddColumn(c => c.NewTextColumn<TracksTableItem, RecordingStreamType>(Resources.TracksTableView_Stream_type_Column, 100, x => x.RecordingStreamType)
                    .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                    .Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
               .AddColumn(c => c.NewTextColumn<TracksTableItem, int>(Resources.TracksTableView_Channel_Column, 200, x => x.ChannelId)
                    .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
                .AddColumn(
                    c => c
                        .NewColumn<TracksTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                        .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                        .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                        .Do(x => x.GridColumn.OptionsColumn.Printable = DefaultBoolean.False)
                        .Do(x => x.GridColumn.FieldNameSortGroup = Garvanex.Infrastructure.Utililities.ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType))
                        .SetFixedWidth()
                        .Search(false));
        }
    }
}
