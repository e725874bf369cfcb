using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.ExternalService
{
    /// <summary>
    /// The dialog of an external service: its title, and the events and actions the service offers.
    /// </summary>
    public class ExternalServiceView : CsObjectView
    {
        public ExternalServiceView()
        {
            ViewInfos.Add(PageViewType.Details, DefaultObjectView<CentralServer.ExternalService>.DetailsViewInfo());

            ViewModel = new ExternalServiceViewModel();
        }
    }

    /// <summary>
    /// The object of an ExternalServiceView: the title page and the events and actions page.
    /// </summary>
    public class ExternalServiceViewModel : DefaultObjectViewModel<CentralServer.ExternalService>
    {
        public ExternalServiceViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.ExternalServiceEventsAndActions));
        }
    }
}
