/*
 * Builds the channels table: the constructor declares every grid column over ChannelsTableItem
 * properties and then hooks row styling. Column visibility is decided once, when the view is
 * built, from the ShowIds setting, the session's organization mode and the enabled features, so
 * later changes to these do not affect an existing view. The organization, replication source,
 * data source and audio source columns hold raw ids and rely on ResourceDisplayNameFormatter to
 * show names.
 */
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Configuration.Channels
{
    public class ChannelsTableView : TableView<ChannelsTableItem, ChannelsTableViewModel>
    {
        #region Создание

        public ChannelsTableView()
        {
            // The icon column sorts and groups by ItemType rather than by the image, and is left
            // out of search. Device name is hidden in organization mode, while the organization
            // column needs both non-organization mode and the OrganizationMode feature. The
            // replication and data source columns depend on their features, the audio source
            // column is always shown, and the GUID column starts hidden. The server column sorts
            // with ColumnSortMode.Value and the port text is right-aligned.
            GridViewBinder
                .AddColumn(c => c.NewColumn<ChannelsTableItem, ImageType>(GridColumnType.SimpleHtmlText, null, 30, o => o.ImageType)
                                                .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                                                .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                                                .SetFixedWidth()
                                                .Search(false)
                                                .Do(x => x.GridColumn.FieldNameSortGroup = Garvanex.Infrastructure.Utililities.ReflectionHelpers.GetPropertyName((ResourceTableItem i) => i.ItemType)))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, string>(Garvanex.Shell.Properties.Resources.ChannelsTableView_TitleColumn_Caption, 200, o => o.Title).CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, int>(Garvanex.Shell.Properties.Resources.ChannelsTableView_IdColumn_Caption, 75, o => o.Id).FormatWith(Globals.Formatters.IdFormatter)
                                                .Do(x => x.GridColumn.Visible = Settings.Default.ShowIds))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, string>(Garvanex.Shell.Properties.Resources.ChannelsTableView_DeviceNameColumn_Caption, 200, o => o.DeviceName).CompareWith(UiGlobals.Comparers.DefaultStringComparer)
                                                .Do(x => x.GridColumn.Visible = !Globals.CurrentSession.IsOrganizationMode))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, int?>(Garvanex.Shell.Properties.Resources.ChannelsTableView_OrganizationTitleColumn_Caption, 200, o => o.OrganizationId).FormatWith(Globals.Formatters.ResourceDisplayNameFormatter).CompareWith(UiGlobals.Comparers.DefaultStringComparer)
                                                .Do(x => x.GridColumn.Visible = !Globals.CurrentSession.IsOrganizationMode && Globals.Features.Contains(Garvanex.Data.Feature.OrganizationMode)))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, string>(Garvanex.Shell.Properties.Resources.ChannelsTableView_ServerTitleColumn_Caption, 200, o => o.ServerTitle).CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.Value)
                                                .Do(x => x.GridColumn.Visible = Globals.Features.Contains(Garvanex.Data.Feature.DeviceControlByServer)))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, string>(Garvanex.Shell.Properties.Resources.ChannelsTableView_HostColumn_Caption, 200, o => o.Host).CompareWith(UiGlobals.Comparers.NaturalStringComparer))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, string>(Garvanex.Shell.Properties.Resources.ChannelsTableView_PortColumn_Caption, 100, o => o.Port).AlignText(DevExpress.Utils.HorzAlignment.Far))
                .AddColumn(c => c.NewColumn<ChannelsTableItem, bool?>(GridColumnType.BooleanCheckbox, Garvanex.Shell.Properties.Resources.ChannelsTableView_IsEnabledColumn_Caption, 75, o => o.IsEnabled).AlignText(DevExpress.Utils.HorzAlignment.Near).FormatWith(Globals.Formatters.EnabledDisabledFormatter))
                // Репликация
                .AddColumn(c => c.NewTextColumn<ChannelsTableItem, int?>(Garvanex.Shell.Properties.Resources.ChannelsTableView_ReplicationSourceTitleColumn_Caption, 200, o => o.ReplicationSourceId).FormatWith(Globals.Formatters.ResourceDisplayNameFormatter).CompareWith(UiGlobals.Comparers.DefaultStringComparer)
                                                .Do(x=> x.GridColumn.Visible = Globals.Features.Contains(Garvanex.Data.Feature.Replication)))
                // Маршруты
                .AddColumn(c => c.NewTextColumn<ChannelsTableItem, int?>(Garvanex.Shell.Properties.Resources.Table_DataSourceColumn_Caption, 200, o => o.DataSourceId).FormatWith(Globals.Formatters.ResourceDisplayNameFormatter).CompareWith(UiGlobals.Comparers.DefaultStringComparer)
                                                .Do(x => x.GridColumn.Visible = Globals.Features.Contains(Garvanex.Data.Feature.AggregationRouteMode)))
                .AddColumn(c => c.NewTextColumn<ChannelsTableItem, int?>(Garvanex.Shell.Properties.Resources.Table_AudioSourceColumn_Caption, 200, o => o.AudioSourceId).FormatWith(Globals.Formatters.ResourceDisplayNameFormatter).CompareWith(UiGlobals.Comparers.DefaultStringComparer))
                
                .AddColumn(c => c.NewColumn<ChannelsTableItem, string>(Garvanex.Shell.Properties.Resources.ChannelsTableView_SourceGuid_Caption, 200, o => o.SourceGuid).CompareWith(UiGlobals.Comparers.DefaultStringComparer)
                                                .Do(x => x.GridColumn.Visible = false));

            // Draws disabled channels in the disabled text colour. The handler runs for each row
            // the grid styles.
            _gridView.RowStyle += (s, e) =>
                                     {
                                         // Rows for which no ChannelsTableItem is returned keep
                                         // their default look.
                                         var item = _gridView.GetRow(e.RowHandle) as ChannelsTableItem;
                                         if (item == null)
                                             return;
                                         // IsEnabled is null for channel groups, so only channels
                                         // that are explicitly disabled are greyed. Enabled
                                         // channels and groups are left unchanged.
                                         if(item.IsEnabled!=null && !item.IsEnabled.Value)
                                         {
                                             e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                                             // HighPriority makes this row colour take precedence
                                             // over column-level appearance, so the grey reaches
                                             // every cell in the row.
                                             e.HighPriority = true;
                                         }
                                     };
        }
        #endregion
    }
}
