using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.ExternalService
{
    /// <summary>
    /// The dialog of an external service.
    /// </summary>
    public class ExternalServiceView : DefaultObjectView<CentralServer.ExternalService>
    {
    }
}
