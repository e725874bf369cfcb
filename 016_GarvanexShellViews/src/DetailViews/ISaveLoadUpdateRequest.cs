/*
 * Contract to load a server object with its result and to save it into an update request.
 */
namespace Garvanex.Shell.Views.DetailViews
{
    public interface ISaveLoadUpdateRequest
    {
        void Load(CentralServer.ICSObject resource, CentralServer.ObjectResult response);

        void Save(CentralServer.ICSObject resource, CentralServer.UpdateRequest request);
    }
}
