/*
 * Wraps a device channel or a channel group as a row of the channels table. For a channel, the
 * constructor reads the passed device and resource dictionaries once and stores display values:
 * device name, host, port, server title, linked ids and the source GUID as text. Rows therefore
 * reflect those dictionaries as they were at creation.
 */
using System;
using System.Security.Policy;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;
using CentralServer;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.TableViews.Configuration.Channels
{
    public class ChannelsTableItem : ResourceTableItem
    {
        #region Создание

        /// <summary>
        /// Devices are looked up by the channel's ParentId and resources by its ServerId.
        /// </summary>
        public ChannelsTableItem(DeviceChannel channel, System.Collections.Generic.IDictionary<int, Device> devices, System.Collections.Generic.IDictionary<int, Resource> resources)
            : base(channel)
        {
            // Устройство-владелец                        
            var device = channel.ParentId != 0? devices.GetValueOrDefault(channel.ParentId) : null;
            DeviceName = device != null ? device.GetDisplayTitle() : Garvanex.Shell.Properties.Resources.Device_Title_Default;
            // With no device, Host and Port stay null. If the device lacks NetworkHostAllowed they
            // become empty strings. The port uses the invariant culture, so 8080 gives "8080"
            // whatever the UI locale.
            if(device!=null) Host = device.ConfigFlags.HasFlag(DeviceModelCapabilities.NetworkHostAllowed) ? device.Host : string.Empty;
            if (device != null) Port = device.ConfigFlags.HasFlag(DeviceModelCapabilities.NetworkHostAllowed) ? device.Port.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
            
            // Сервер-владелец
            ServerTitle = resources.GetResourceDisplayTitle(channel.ServerId, string.Empty, Garvanex.Shell.Properties.Resources.ServerTitle_Missing);

            // Репликация
            if (channel.ReplicationChannelId != 0)
            {
                // An id of 0 means no link and leaves the property null, so the cell stays blank
                // instead of showing 0.
                ReplicationSourceId = channel.ReplicationChannelId;
            }

            // Маршруты
            if (channel.DataSourceId != 0)
            {
                DataSourceId = channel.DataSourceId;
            }
            if (channel.AudioSourceId != 0)
            {
                AudioSourceId = channel.AudioSourceId;
            }

            // Format "D" gives 32 hex digits in 8-4-4-4-12 groups joined by hyphens, upper-cased
            // here.
            SourceGuid = channel.SourceGuid.ToString("D").ToUpperInvariant();
        }

        /// <summary>
        /// For a group, every channel-derived property stays null. DeviceChannel and IsEnabled
        /// return null, and IsReplication and IsAttached are false.
        /// </summary>
        public ChannelsTableItem(DeviceChannelGroup group)
            : base(group)
        {
        }
        #endregion

        #region Данные

        public DeviceChannel DeviceChannel
        {
            get
            {
                if(ItemType!= ResourceType.DeviceChannel)
                    return null;
                return (DeviceChannel)Resource;
            }
        }

        public string DeviceName { get; private set; }

        public string Host { get; private set; }

        public string Port { get; private set; } 

        public string ServerTitle { get; private set; }

        public int? DataSourceId { get; private set; } 

        public int? AudioSourceId { get; private set; }

        public bool? IsEnabled
        {
            get
            {
                return Resource.Type == ResourceType.DeviceChannel ? ((DeviceChannel)Resource).Enabled : (bool?)null;
            }
        }

        public bool IsReplication
        {
            // The ItemType check runs first, so DeviceChannel is never null when it is
            // dereferenced.
            get { return ItemType == ResourceType.DeviceChannel && DeviceChannel.ReplicationChannelId != 0; }
        }

        public bool IsAttached
        {
            get { return DeviceChannel != null && (DeviceChannel).ParentId != 0; }
        }

        public int? ReplicationSourceId { get; private set; }

        public string SourceGuid { get; private set; }

        #endregion

    }
}
