using System;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// The page that became active; a handler hands back the view model of its view.
    /// </summary>
    public class PageViewChangedEventArgs : EventArgs
    {
        public PageViewType PageViewType { get; set; }

        public object ViewModel { get; set; }
    }

    /// <summary>
    /// The page whose state (validity, changes) shifted.
    /// </summary>
    public class GarvanexPageViewModelStateChangedEventArgs : EventArgs
    {
        public GarvanexPageViewModelStateChangedEventArgs(IGarvanexPageViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public IGarvanexPageViewModel ViewModel { get; private set; }
    }
}
