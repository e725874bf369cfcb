using System;
using System.Linq;
using Garvanex.Data;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Picks one of the cached device models that the selector accepts, by vendor and title.
    /// </summary>
    public class ModelSelectorViewModel : SingleItemSelectorViewModel<DeviceModelWrapper>
    {
        public ModelSelectorViewModel(Func<DeviceModelWrapper, bool> modelSelector)
            : base(() => Globals.CurrentSession.DataReader.GetCachedDataDirect<DeviceModelWrapper>().Values
                .Where(x => modelSelector == null || modelSelector(x))
                .OrderBy(x => x.Vendor).ThenBy(x => x.Title))
        {
        }
    }
}
