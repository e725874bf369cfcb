namespace Garvanex.Maps
{
    using CentralServer;

    /// <summary>
    /// A map item linked to a resource (camera, door, map, layout, button); null when unlinked.
    /// </summary>
    public interface ICsMapItem
    {
        IResource LinkedResource { get; }
    }
}
