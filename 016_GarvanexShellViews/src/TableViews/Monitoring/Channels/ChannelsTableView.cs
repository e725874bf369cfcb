/*
 * Shows device channels in a monitoring table, each row joined with the status its server reports.
 * The view model reads channels and devices and fetches every server status once. For each channel
 * it picks the status of the server whose ResourceId equals the channel's ServerId, and inside
 * that the channel status whose ResourceId equals the channel's Id. Rows are sorted by item type,
 * then by title. The view sets up its own columns, including how long video has been lost and when
 * the status was taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Channels
{
    public class ChannelsTableViewModel : MonitoringResourceTableViewModel<ChannelsResourceTableItem>
    {
        public ChannelsTableViewModel()
        {
            UpdateFilters();
        }

        public override IList<ChannelsResourceTableItem> GetResourceData()
        {
            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.DeviceChannel, CSObjectTypes.Device });
            if (data == null)
                return null;

            var channels = data.GetEntityMap<DeviceChannel>();
            // An empty list of resources is passed. When the call yields null, an empty list
            // stands in, so every row is built with no server status and no channel status.
            var statuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(new List<IResource>())) ?? new List<ServerStatus>();

            return channels.Values
                .Select(channel =>
                {
                    var serverStatus = statuses.FirstOrDefault(x => x.ResourceId == channel.ServerId);
                    // Without a server status there is nothing to search, so the channel status is
                    // null too. A server status that lists no entry for this channel also gives
                    // null.
                    var channelStatus = serverStatus == null ? null : serverStatus.ChannelStatuses.FirstOrDefault(x => x.ResourceId == channel.Id);
                    return new ChannelsResourceTableItem(channel, serverStatus, channelStatus);
                })
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }
    }

    public class ChannelsTableView : TableView<ChannelsResourceTableItem, ChannelsTableViewModel>
    {
        public ChannelsTableView()
        {
            // The image column sorts and groups by ItemType rather than by the image, and it is
            // left out of search.
            GridViewBinder.AddColumn(c => c.NewColumn<ChannelsResourceTableItem, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                    .FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Do(x => x.GridColumn.FieldNameSortGroup = ReflectionHelpers.GetPropertyName<ResourceTableItem, ResourceType>(i => i.ItemType)))
                .AddColumn(c => c.NewColumn<ChannelsResourceTableItem, string>(Properties.Resources.ChannelsTableView_TitleColumn_Caption, 200, x => x.Title)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText))
                .AddColumn(c => c.NewColumn<ChannelsResourceTableItem, int>(Properties.Resources.ChannelsTableView_IdColumn_Caption, 75, x => x.Id)
                    .FormatWith(Globals.Formatters.IdFormatter)
                    .Do(x => x.GridColumn.Visible = Properties.Settings.Default.ShowIds))
                .AddColumn(c => c.NewTextColumn<ChannelsResourceTableItem, TableItemStatus>(Properties.Resources.TableView_StatusColumn_Caption, 100, x => x.TableItemStatus)
                    .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter))
                .AddColumn(c => c.NewTextColumn<ChannelsResourceTableItem, string>(Properties.Resources.ReportsTableView_Information_Column, 250, x => x.Information))
                .AddColumn(c => c.NewTextColumn<ChannelsResourceTableItem, string>(Properties.Resources.ChannelsTableItem_Duration_No_video, 100, x => x.VideoLostDurationString))
                .AddColumn(c => c.NewTextColumn<ChannelsResourceTableItem, DateTime?>(Properties.Resources.TableView_StatusTimeColumn_Caption, 100, x => x.StatusTime)
                    .FormatWith(Globals.Formatters.GeneralDateTimeFormatter));
        }
    }
}
