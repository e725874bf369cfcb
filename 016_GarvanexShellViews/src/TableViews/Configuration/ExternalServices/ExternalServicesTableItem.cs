using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.ExternalServices
{
    /// <summary>
    /// Table row for one ExternalService.
    /// </summary>
    public class ExternalServicesTableItem : ResourceTableItem
    {
        public ExternalServicesTableItem(ExternalService externalService)
            : base(externalService)
        {
        }
    }
}
