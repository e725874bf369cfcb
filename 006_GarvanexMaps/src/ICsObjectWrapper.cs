namespace Garvanex.Maps
{
    using CentralServer;

    /// <summary>
    /// A map or map item that stands for a central-server object.
    /// </summary>
    public interface ICsObjectWrapper
    {
        ICSObject CSObject { get; }
    }
}
