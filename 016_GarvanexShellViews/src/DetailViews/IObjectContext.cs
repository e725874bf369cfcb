/*
 * Gives read-only access to a server object result, an update request and a list of server
 * objects.
 */
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// Представляет контекст объектов, подлежащих обработке 
    /// </summary>
    public interface IObjectContext
    {
        CentralServer.ObjectResult ObjectResult { get; }

        CentralServer.UpdateRequest UpdateRequest { get; }

        System.Collections.Generic.IList<CentralServer.ICSObject> Objects { get; }
    }
}
