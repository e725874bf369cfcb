using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.Network
{
    /// <summary>
    /// The dialog of a network.
    /// </summary>
    public class NetworkView : DefaultObjectView<CentralServer.Network>
    {
    }
}
