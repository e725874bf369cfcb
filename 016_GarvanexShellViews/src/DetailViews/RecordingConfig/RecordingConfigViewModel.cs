/*
 * Resource view model for a CentralServer.RecordingConfig with a single Details page; loading,
 * saving and new items all come from ResourceViewModel, since nothing is overridden.
 */
using CentralServer;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews.RecordingConfig;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.RecordingConfig
{
    public class RecordingConfigViewModel : ResourceViewModel<CentralServer.RecordingConfig>
    {
        public RecordingConfigViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }
    }
}
