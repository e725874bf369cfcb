using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.ServerStorage
{
    /// <summary>
    /// The dialog of a server storage.
    /// </summary>
    public class ServerStorageView : DefaultObjectView<CentralServer.ServerStorage>
    {
    }
}
