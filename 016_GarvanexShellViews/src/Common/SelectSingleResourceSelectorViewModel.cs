using System;
using System.Collections.Generic;
using CentralServer;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Picks one resource from the list the delegate gives.
    /// </summary>
    public class SelectSingleResourceSelectorViewModel : SingleItemSelectorViewModel<IResource>
    {
        public SelectSingleResourceSelectorViewModel(Func<IEnumerable<IResource>> getResourcesDelegate)
            : base(getResourcesDelegate)
        {
        }
    }
}
