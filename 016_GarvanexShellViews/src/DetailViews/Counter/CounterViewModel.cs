/*
 * Resource view model for SoftwareCounter objects that offers only the Details page, the one
 * CounterView registers.
 */
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Counter
{
    public class CounterViewModel : ResourceViewModel<CentralServer.SoftwareCounter>
    {
        #region Public Constructors

        public CounterViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }
        #endregion
    }
}
