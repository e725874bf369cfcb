// Stand-in for the operator client's viewport renderer (ViewPortRendering): the map loader and the updates it sends to map plug-ins.
using System;
using System.Collections.Generic;
using Clt.DomainResources;
using ViewPortRendering;

namespace Clt
{
    [Flags]
    public enum GeoPositionFlags
    {
        None = 0,
        HasPosition = 1,
        HasHeading = 2
    }

    /// <summary>A GPS fix: longitude and latitude in degrees, heading in degrees, and which of them are known.</summary>
    public struct GeoPositionInfo
    {
        public GeoPositionInfo(GeoPositionFlags flags, double longtitude, double latitude, double heading)
            : this()
        {
            Flags = flags;
            Longtitude = longtitude;
            Latitude = latitude;
            Heading = heading;
        }

        public GeoPositionFlags Flags { get; private set; }

        public double Longtitude { get; private set; }

        public double Latitude { get; private set; }

        public double Heading { get; private set; }
    }

    public class MapConfigurationUpdatingEventArgs : EventArgs
    {
        public CentralServer.Map Map { get; set; }

        public IList<CentralServer.MapItem> Items { get; set; }

        public IList<CentralServer.Resource> Resources { get; set; }

        public IList<CentralServer.BinaryData> BinaryDatas { get; set; }

        /// <summary>Door state changes, or null when none came with this update.</summary>
        public ObjectUpdate<DoorStatus> DoorStatuses { get; set; }

        /// <summary>Address of the tile server of a geo map.</summary>
        public string GeoMapUrl { get; set; }
    }

    public class GeoPositionUpdatingEventArgs : EventArgs
    {
        public GeoPositionUpdatingEventArgs(int channelId, GeoPositionInfo position)
        {
            ChannelId = channelId;
            Position = position;
        }

        public int ChannelId { get; private set; }

        public GeoPositionInfo Position { get; private set; }
    }

    /// <summary>
    /// Holds the configuration of one map and the map plug-ins that show it, and sends them the
    /// configuration, door state changes and GPS positions when asked.
    /// </summary>
    public class MapLoader : IDisposable
    {
        private readonly object _sync = new object();
        private readonly List<IManagedMapStatusHandler> _handlers = new List<IManagedMapStatusHandler>();
        private MapConfigurationUpdatingEventArgs _configuration;
        private bool _isDisposed;

        public void AddStatusHandler(IManagedMapStatusHandler handler)
        {
            lock (_sync)
            {
                CheckDisposed();
                if (!_handlers.Contains(handler))
                    _handlers.Add(handler);
            }
        }

        public void RemoveStatusHandler(IManagedMapStatusHandler handler)
        {
            lock (_sync)
            {
                _handlers.Remove(handler);
            }
        }

        /// <summary>Sets the map that UpdateConfiguration sends.</summary>
        public void SetConfiguration(CentralServer.Map map, IList<CentralServer.MapItem> items,
            IList<CentralServer.Resource> resources, IList<CentralServer.BinaryData> binaryDatas, string geoMapUrl)
        {
            lock (_sync)
            {
                CheckDisposed();
                _configuration = new MapConfigurationUpdatingEventArgs
                {
                    Map = map,
                    Items = items,
                    Resources = resources,
                    BinaryDatas = binaryDatas,
                    GeoMapUrl = geoMapUrl
                };
            }
        }

        /// <summary>Sends the map set last (if any) to every handler.</summary>
        public void UpdateConfiguration()
        {
            MapConfigurationUpdatingEventArgs configuration;
            lock (_sync)
            {
                CheckDisposed();
                configuration = _configuration;
            }
            if (configuration == null)
                return;

            foreach (var handler in Handlers())
            {
                handler.OnConfigurationUpdated(new MapConfigurationUpdatingEventArgs
                {
                    Map = configuration.Map,
                    Items = configuration.Items,
                    Resources = configuration.Resources,
                    BinaryDatas = configuration.BinaryDatas,
                    GeoMapUrl = configuration.GeoMapUrl
                });
            }
        }

        /// <summary>Sends door state changes (added, updated and removed doors) to every handler.</summary>
        public void UpdateDoorStatuses(ObjectUpdate<DoorStatus> doorStatuses)
        {
            foreach (var handler in Handlers())
                handler.OnConfigurationUpdated(new MapConfigurationUpdatingEventArgs { DoorStatuses = doorStatuses });
        }

        /// <summary>Sends a channel's GPS position to every handler.</summary>
        public void UpdateGeoPosition(int channelId, GeoPositionInfo position)
        {
            foreach (var handler in Handlers())
                handler.OnGeoPositionUpdated(new GeoPositionUpdatingEventArgs(channelId, position));
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _isDisposed = true;
                _handlers.Clear();
                _configuration = null;
            }
        }

        private IList<IManagedMapStatusHandler> Handlers()
        {
            lock (_sync)
            {
                CheckDisposed();
                return _handlers.ToArray();
            }
        }

        private void CheckDisposed()
        {
            if (_isDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }
    }
}
