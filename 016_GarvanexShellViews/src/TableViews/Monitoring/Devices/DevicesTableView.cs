/*
 * Shows devices in a monitoring table. The view model reads devices and channels and fetches every
 * server status once. For each device it passes the status of the device's server plus the channel
 * statuses of that server that belong to the device's own channels. The row then sets its status
 * from those. Rows are sorted by item type, then by title.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.TableViews.Monitoring.Devices
{
    /// <summary>
    /// Monitoring row of a device: healthy when its server is connected and every channel of the
    /// device took its configuration.
    /// </summary>
    public class DevicesResourceTableItem : MonitoringStatusTableItem
    {
        public DevicesResourceTableItem(Device device, ServerStatus serverStatus, IList<ChannelStatus> channelStatuses)
            : base(device)
        {
            ApplyServerStatus(serverStatus);
            // Only the first channel with a nonzero configuration result counts. It turns any
            // Success from ApplyServerStatus into Critical, and its text and hex code fill
            // Information.
            var failed = channelStatuses == null ? null : channelStatuses.FirstOrDefault(x => x.ConfigurationUpdateResult != 0);
            if (serverStatus != null && failed != null)
            {
                TableItemStatus = TableItemStatus.Critical;
                Information = string.Format(Properties.Resources.DevicesTableItem_Not_connected_Format, failed.ConfigurationUpdateResultText, failed.ConfigurationUpdateResult.FormatWith(Globals.Formatters.HexFormatter));
            }
        }
    }

    public class DevicesTableViewModel : MonitoringResourceTableViewModel<DevicesResourceTableItem>
    {
        public DevicesTableViewModel()
        {
            UpdateFilters();
        }

        public override IList<DevicesResourceTableItem> GetResourceData()
        {
            var data = Globals.CurrentSession.DataReader.GetData(new List<CSObjectTypes> { CSObjectTypes.Device, CSObjectTypes.DeviceChannel });
            if (data == null)
                return null;

            var devices = data.GetEntityMap<Device>();
            var channels = data.GetEntityMap<DeviceChannel>();
            var statuses = Globals.CurrentSession.DataManager.Do(x => x.GetServerStatuses(new List<IResource>())) ?? new List<ServerStatus>();

            return devices.Values
                .Select(device =>
                {
                    var serverStatus = statuses.FirstOrDefault(x => x.ResourceId == device.ServerId);
                    // Example: for device 7 with channels 11 and 12 (ParentId 7), the set is {11,
                    // 12}, and only channel statuses with ResourceId 11 or 12 are kept for its
                    // row.
                    var deviceChannels = new HashSet<int>(channels.Values.Where(x => x.ParentId == device.Id).Select(x => x.Id));
                    var channelStatuses = serverStatus == null ? null : serverStatus.ChannelStatuses.Where(x => deviceChannels.Contains(x.ResourceId)).ToList();
                    return new DevicesResourceTableItem(device, serverStatus, channelStatuses);
                })
                .OrderBy(x => x.ItemType).ThenBy(x => x.Title)
                .ToList();
        }
    }

    public class DevicesTableView : MonitoringStatusTableView<DevicesResourceTableItem, DevicesTableViewModel>
    {
    }
}
