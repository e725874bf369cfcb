/*
 * Resource view model for GeoMap objects that offers a Details page and a GeoMapMarking page.
 */
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.GeoMap
{
    public class GeoMapViewModel : ResourceViewModel<CentralServer.GeoMap>
    {
        #region Public Constructors

        public GeoMapViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.GeoMapMarking));
        }
        #endregion
        #region Methods

        protected override void FillObjectRequestEx(CentralServer.ObjectRequestEx request)
        {
            base.FillObjectRequestEx(request);
            // MapItem is requested alongside GeoMap, so the loaded result carries MapItem objects
            // as well as the map itself.
            request.ObjectTypes.Add(CentralServer.CSObjectTypes.GeoMap);
            request.ObjectTypes.Add(CentralServer.CSObjectTypes.MapItem);
        }
        #endregion
    }
}
