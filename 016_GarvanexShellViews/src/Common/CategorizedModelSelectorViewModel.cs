using System.Collections.Generic;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Picks one device model from the given list, which the view groups by category.
    /// </summary>
    public class CategorizedModelSelectorViewModel : SingleItemSelectorViewModel<CategorizedDeviceModel>
    {
        public CategorizedModelSelectorViewModel(IList<CategorizedDeviceModel> items)
            : base(() => items)
        {
        }
    }
}
