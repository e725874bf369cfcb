/*
 * Detail view model for HttpsCertificate resources. It adds a Details page after the pages that
 * the ResourceViewModel base constructor has already registered.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Migration;
using Garvanex.Shell.Data;
using System.Security.Cryptography.X509Certificates;
using Garvanex.Infrastructure.Utililities.Controls;

namespace Garvanex.Shell.Views.DetailViews.DigitalCertificate
{
    public class DigitalCertificateViewModel : ResourceViewModel<HttpsCertificate>
    {
        public DigitalCertificateViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }
    }
}
