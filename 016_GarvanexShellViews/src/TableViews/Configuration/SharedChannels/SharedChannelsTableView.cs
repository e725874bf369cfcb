/*
 * Lays out the grid for shared channel rows and greys out the rows of disabled channels. The
 * constructor registers six columns on the inherited binder in display order: an icon, an
 * enabled/disabled lookup, stream type, channel type, an optional id and the source. It then hooks
 * the grid view's RowStyle event. The row handler reads the channel's Enabled flag on each row and
 * recolours only the disabled ones.
 */
namespace Garvanex.Shell.Views.TableViews.Configuration.SharedChannels
{
    #region Usings

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    using CentralServer;

    using DevExpress.Utils;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    using Garvanex.Controls;
    using Garvanex.Controls.Grids.Heplers;
    using Garvanex.Infrastructure.Annotations;
    using Garvanex.Infrastructure.Utililities;
    using Garvanex.Shell.Properties;

    using PropertiesResources = Garvanex.Shell.Properties.Resources;

    #endregion

    public class SharedChannelsTableView : TableView<SharedChannelsTableItem, SharedChannelsTableViewModel>
    {
        public SharedChannelsTableView()
        {
            // The icon column sorts and groups by the item's ObjectType property through
            // FieldNameSortGroup, not by the ImageType value it displays.
            this.GridViewBinder
                .AddColumn(
                    c =>
                    c.NewColumn<SharedChannelsTableItem, ImageType>(
                        GridColumnType.SimpleHtmlText,
                        null,
                        30,
                        x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(
                        x => ((GridColumn)x.GridColumn).FieldNameSortGroup =
                             ReflectionHelpers.GetPropertyName<VersionableCsObjectTableItem, CSObjectTypes>(
                                 i => i.ObjectType)))
                .AddColumn(c => c.NewColumn<SharedChannelsTableItem, bool>(
                                      GridColumnType.Lookup,
                        PropertiesResources.SharedChannelsTableView_IsEnabledColumn_Caption,
                        75,
                        x => x.SharedChannel.Enabled)
                .AlignText(HorzAlignment.Near, true)
                .FormatWith(Globals.Formatters.EnabledDisabledFormatter))
                .AddColumn(c => c.NewTextColumn<SharedChannelsTableItem, StreamType>(
                        PropertiesResources.SharedChannelsTableView_StreamTypeColumn_Caption,
                        100,
                        x => x.StreamType)
                .FormatWith(Globals.Formatters.EnumDisplayNameFormatter))
                .AddColumn(c => c.NewTextColumn<SharedChannelsTableItem, SharedChannelTypes>(
                        PropertiesResources.SharedChannelsTableView_TypeColumn_Caption,
                        100,
                        x => x.SharedChannel.Type)
                .FormatWith(Globals.Formatters.EnumDisplayNameFormatter))
                .AddColumn(c => c.NewColumn<VersionableCsObjectTableItem, int>(
                        PropertiesResources.SharedChannelsTableView_IdColumn_Caption,
                        75,
                        x => x.Id)
                .FormatWith(Globals.Formatters.IdFormatter)
                .Do(x => ((GridColumn)x.GridColumn).Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewTextColumn<SharedChannelsTableItem, int>(
                        PropertiesResources.SharedChannelsTableView_SourceColumn_Caption,
                        200,
                x => x.SharedChannel.SourceId)
                .FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                .CompareWith(UiGlobals.Comparers.DefaultStringComparer, ColumnSortMode.DisplayText));
            // Subscribing here attaches the row styling once for the life of the view, after all
            // columns exist.
            this._gridView.RowStyle += this._gridView_RowStyle;
        }

        /// <summary>
        /// Recolours one row per call, looking up the bound item from the row handle the grid
        /// supplies.
        /// </summary>
        void _gridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            var pie = this._gridView.GetRow(e.RowHandle) as SharedChannelsTableItem;
            // Rows that do not resolve to a SharedChannelsTableItem, and rows of enabled channels,
            // return early and keep the default appearance.
            if (pie == null || pie.SharedChannel.Enabled)
            {
                return;
            }
            e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
            // HighPriority lets this row fore colour take precedence over the grid's other
            // appearance settings, so disabled rows stay grey.
            e.HighPriority = true;
        }
    }
}
