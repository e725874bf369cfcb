using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.ExternalServiceGroup
{
    /// <summary>
    /// The dialog of a group of external services.
    /// </summary>
    public class ExternalServiceGroupView : DefaultObjectView<CentralServer.ExternalServiceGroup>
    {
    }
}
