/*
 * Wraps one channel of a found device as a selectable grid row tied to its device row. Rows start
 * selected, and ChannelName reads and writes the channel's own Title, so renaming in the grid
 * changes the DeviceChannel object while the change notice is raised under the name ChannelName.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids
{
    /// <summary>
    /// A channel of a found device; only selected channels are created with the device.
    /// </summary>
    public class ChannelsGridItem : PropertyChangedNotifier
    {
        private bool _isSelected = true;

        public ChannelsGridItem(DeviceGridItem parent, DeviceChannel deviceChannel)
        {
            Parent = parent;
            DeviceChannel = deviceChannel;
        }

        public DeviceGridItem Parent { get; private set; }

        public DeviceChannel DeviceChannel { get; private set; }

        public string ChannelName
        {
            get { return DeviceChannel.Title; }
            set { SetProperty(() => DeviceChannel.Title, x => DeviceChannel.Title = x, value, "ChannelName"); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
