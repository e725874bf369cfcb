using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Helpers
{
    /// <summary>
    /// Looks up what a channel or device refers to in the current session's cache.
    /// </summary>
    public static class DeviceHelpers
    {
        /// <summary>The device the channel belongs to, or null when it is not cached.</summary>
        public static Device GetDevice(this DeviceChannel channel)
        {
            return Globals.CurrentSession.DataReader.GetCachedItem<Device>(channel.ParentId);
        }

        /// <summary>The model of the device, or null when it is not cached.</summary>
        public static DeviceModelWrapper GetDeviceModel(this Device device)
        {
            return Globals.CurrentSession.DataReader.GetCachedItem<DeviceModelWrapper>(device.ModelId);
        }
    }
}
