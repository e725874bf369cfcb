using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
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
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Resources.DataSourceView_Details,
                Image = ImageHelper.GetImage16(ImageType.File),
                Activator = () => new ViewWrapper { View = new DefaultDetailView<CentralServer.ExternalService>(), Caption = ServerModelHelpers.GetCsObjectInfo(typeof(CentralServer.ExternalService)).Name }
            });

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
