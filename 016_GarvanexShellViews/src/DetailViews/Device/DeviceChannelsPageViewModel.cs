/*
 * Holds a device's channels for the Channels page and tracks which ones the user switched on or
 * off. Load keeps the returned channels whose ParentId equals the resource's Id, sorts them by
 * Index and wraps each with an editable IsEnabled copied from the channel. SetEnabled changes that
 * copy and refreshes state. Save sends an update for each channel whose copy differs from the
 * loaded value. The page counts as changed while any item differs.
 */
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews.Device
{
    /// <summary>
    /// One channel of the device on its Channels page.
    /// </summary>
    public class DeviceChannelsPageItem
    {
        public DeviceChannelsPageItem(DeviceChannel channel)
        {
            Channel = channel;
            IsEnabled = channel.Enabled;
        }

        public DeviceChannel Channel { get; private set; }

        public bool IsEnabled { get; set; }

        public override string ToString()
        {
            return Channel.Title;
        }
    }

    /// <summary>
    /// The device's Channels page: the channels of the device, each enabled or disabled here.
    /// </summary>
    public class DeviceChannelsPageViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        private readonly List<DeviceChannelsPageItem> _items = new List<DeviceChannelsPageItem>();

        public DeviceChannelsPageViewModel()
        {
            RegisterGetIsChangedDelegate(() => _items.Any(x => x.IsEnabled != x.Channel.Enabled));
        }

        public IList<DeviceChannelsPageItem> Items
        {
            get { return _items; }
        }

        public void SetEnabled(int index, bool value)
        {
            _items[index].IsEnabled = value;
            UpdateState();
        }

        public override void FillObjectRequest(ObjectRequestEx request)
        {
            request.ObjectTypes.Add(CSObjectTypes.DeviceChannel);
        }

        public void Load(ICSObject resource, ObjectResult response)
        {
            // A null response leaves the list empty, and ResetChanges and UpdateState still run,
            // so the page reads as unchanged.
            _items.Clear();
            if (response != null)
            {
                _items.AddRange(response.GetCsObjects<DeviceChannel>()
                    .Where(x => x.ParentId == resource.Id)
                    .OrderBy(x => x.Index)
                    .Select(x => new DeviceChannelsPageItem(x)));
            }
            ResetChanges();
            UpdateState();
        }

        /// <summary>
        /// Only the channels whose state changed are sent.
        /// </summary>
        public void Save(ICSObject resource, UpdateRequest request)
        {
            foreach (var item in _items.Where(x => x.IsEnabled != x.Channel.Enabled))
            {
                // Enabled is set on the object returned by Clone, and item.Channel is left as
                // loaded, so the item keeps differing from the loaded value until the next Load.
                var channel = (DeviceChannel)item.Channel.Clone();
                channel.Enabled = item.IsEnabled;
                request.UpdateRequestObjects.Add(channel.ToUpdateRequestObject());
            }
        }
    }
}
