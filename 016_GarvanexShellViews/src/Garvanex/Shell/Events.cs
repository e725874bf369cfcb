using System;
using Garvanex.Shell.Views;
using Garvanex.Shell.Views.TableViews;

namespace Garvanex.Shell
{
    /// <summary>
    /// Console-wide notifications: a request to leave the current view (which listeners may refuse),
    /// a change to another view, and a request to refresh the data shown.
    /// </summary>
    public class Events
    {
        public event EventHandler<ViewChangeRequestedEventArgs> ViewChangRequested;

        public event EventHandler<ViewChangedEventArgs> ViewChanged;

        public event EventHandler RefreshRequested;

        public void OnViewChangRequested(ViewChangeRequestedEventArgs e)
        {
            var handler = ViewChangRequested;
            if (handler != null)
                handler(this, e);
        }

        public void OnViewChanged(ViewChangedEventArgs e)
        {
            var handler = ViewChanged;
            if (handler != null)
                handler(this, e);
        }

        public void OnRefreshRequested()
        {
            var handler = RefreshRequested;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The change is allowed unless a listener sets IsViewChangeAllowed to false.
        /// </summary>
        public class ViewChangeRequestedEventArgs : EventArgs
        {
            public ViewChangeRequestedEventArgs()
            {
                IsViewChangeAllowed = true;
            }

            public bool IsViewChangeAllowed { get; set; }
        }

        public class ViewChangedEventArgs : EventArgs
        {
            public ViewChangedEventArgs(ViewType viewType, TableViewContext context)
            {
                ViewType = viewType;
                Context = context;
            }

            public ViewType ViewType { get; private set; }

            public TableViewContext Context { get; private set; }
        }
    }
}
