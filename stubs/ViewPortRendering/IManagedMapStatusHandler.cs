// Stand-in for the operator client's viewport renderer (ViewPortRendering): the callbacks a map plug-in implements for map loader updates.
using Clt;

namespace ViewPortRendering
{
    /// <summary>Receives what a map loader sends: the map configuration, door states and GPS positions.</summary>
    public interface IManagedMapStatusHandler
    {
        /// <summary>A new map configuration (map, items, resources, images) and/or door state changes; the handler owns the arguments.</summary>
        void OnConfigurationUpdated(MapConfigurationUpdatingEventArgs args);

        /// <summary>A new GPS position of a channel.</summary>
        void OnGeoPositionUpdated(GeoPositionUpdatingEventArgs args);
    }
}
