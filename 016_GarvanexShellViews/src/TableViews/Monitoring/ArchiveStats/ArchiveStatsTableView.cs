/*
 * Sets up the archive-statistics grid, one image column and eight text columns bound to
 * ArchiveStatsTableItem properties. Dates, durations and sizes each go through a shared formatter.
 * Double-clicking a row runs the view model's action tagged "View", if there is one. The view is
 * the grid side of the table, and ArchiveStatsTableViewModel supplies the actions.
 */
using CentralServer.ArchiveStatistic;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.ColumnFilter;
using DevExpress.XtraGrid.Columns;
using System.Linq;

namespace Garvanex.Shell.Views.TableViews.Monitoring.ArchiveStats
{
    public class ArchiveStatsTableView : TableView<ArchiveStatsTableItem, ArchiveStatsTableViewModel>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ArchiveStatsTableView()
        {
            // The image column is 30 pixels wide and fixed. It is left out of search and printing,
            // and it sorts and groups by the property name of ResourceTableItem.ItemType. The
            // channel column sorts by display text with the default string comparer. The date,
            // duration and size columns set ExportMode to DisplayText, so exports carry the
            // formatted strings rather than raw values. The three size columns use BytesFormatter
            // and are left-aligned.
            GridViewBinder
                .AddColumn(i => i.NewColumn<ArchiveStatsTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                                    .AllowHtmlDraw(Garvanex.Controls.UiGlobals.ImageStore16.ImageCollection)
                                    .SetFixedWidth()
                                    .Search(false)
                                    .Do(x => x.GridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False)
                                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, CentralServer.ResourceType> (u => u.ItemType)))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_Channel_FieldName, 200, x => x.ChannelTitle).CompareWith(Garvanex.Controls.UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_BeginDate_FieldName, 200, x => x.BeginTime)
                                   .FormatWith(Globals.Formatters.GeneralDateTimeFormatter).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_EndDate_FieldName, 200, x => x.EndTime).FormatWith(Globals.Formatters.GeneralDateTimeFormatter).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_Duration_FieldName, 200, x => x.Duration).FormatWith(Globals.Formatters.TimespanFormatter).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_DataSize_FieldName, 100, x => x.DataSize)   //Зачем было приводить значение в мегабайтах в Bytes...
                                   .FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_DataSizePerDay_FieldName, 100, x => x.DataSizePerDay)
                                   .FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_ProtectedInterval_FieldName, 200, x => x.ProtectedInterval).FormatWith(Globals.Formatters.TimespanFormatter).Do(x => x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText))
                .AddColumn(i => i.NewTextColumn(
                    Garvanex.Shell.Properties.Resources.ArchiveStatsTableView_ProtectedDataSize_FieldName, 100, x => x.ProtectedDataSize)   //Зачем было приводить значение в мегабайтах в Bytes...
                                   .FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near).Do(x =>  x.GridColumn.ColumnEdit.ExportMode = ExportMode.DisplayText));

            // The handler is attached once, in the constructor, so it applies for the whole life
            // of the view.
            _gridView.RowDoubleClicked += _gridView_RowDoubleClicked;
        }

        private void _gridView_RowDoubleClicked(object sender, RowDoubleClickedEventArgs e)
        {
            // Nothing happens until the view is bound, so TableViewModel is only used after
            // binding.
            if (IsBound)
            {
                // object.Equals finds the first action whose Tag equals the string "View". A null
                // Tag, or a Tag of another type, does not match.
                var action = TableViewModel.Actions.FirstOrDefault(x => Equals(x.Tag, "View"));
                if (action != null)
                {
                   // If no "View" action exists, a double-click does nothing. The action runs with
                   // a null parameter.
                   action.Execute(null);
                }
            }
        }
    }
}
