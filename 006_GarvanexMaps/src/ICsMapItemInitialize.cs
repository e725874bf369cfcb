namespace Garvanex.Maps
{
    using CentralServer;

    using Garvanex.D2D.Maps;

    /// <summary>
    /// Sets a new map item up from its stored map item and linked resource; false when its stored
    /// layout could not be applied.
    /// </summary>
    public interface ICsMapItemInitialize
    {
        bool Initialize(MapData data, CentralServer.MapItem mapItem, IResource linkedResource);
    }
}
