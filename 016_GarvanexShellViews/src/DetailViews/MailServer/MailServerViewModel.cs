/*
 * Ties the resource view model to mail server records and registers a single Details page for
 * them.
 */
using Garvanex.Shell.Views.DetailViews;

namespace Garvanex.Shell.Views.DetailViews.MailServer
{
    public class MailServerViewModel : Garvanex.Shell.Views.DetailViews.ResourceViewModel<CentralServer.MailServer>
    {
        public MailServerViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }
    }
}
