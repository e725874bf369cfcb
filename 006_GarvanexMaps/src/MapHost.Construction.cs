using System.Collections.Generic;
using System.Threading;
using Clt.DomainResources;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Maps.GeoMap;
using Garvanex.Maps.ImageMap;

namespace Garvanex.Maps
{
    public partial class MapHost
    {
        /// <summary>
        /// Sets up the controller, renderer and data factories for the map kind: geo maps get the
        /// geo controller and its tile data; image maps (and any other kind, which loads no data)
        /// the image-map ones. The controller starts without a UI event source.
        /// </summary>
        private MapHost(CentralServer.ResourceType resourceType)
        {
            _resourceType = resourceType;
            _renderLock = new object();
            _event = new AutoResetEvent(false);
            _doorStatuses = new Dictionary<int, DoorStatus>();
            _renderParameters = new RenderParameters();

            if (resourceType == CentralServer.ResourceType.GeoMap)
            {
                _factory = new ClientGeoMapDataFactory();
                _mapClientFactory = new GepMapClientFactory();
            }
            else
            {
                _factory = new ClientImageMapDataFactory();
                _mapClientFactory = new Garvanex.D2D.Maps.ImageMap.MapClientFactory();
            }

            _controller = (IMapClientController)_mapClientFactory.CreateController(null);
            Renderer = _mapClientFactory.CreateRenderer();

            var geoController = _controller as GeoMapClientController;
            if (geoController != null)
            {
                _renderParameters.OsmData = geoController.OsmData;
                _renderParameters.OsmData.Updated += OsmData_Updated;
            }

            _controller.ItemClicked += _controller_ItemClicked;
            _controller.ItemDoubleClicked += _controller_ItemDoubleClicked;
            _controller.ItemDragged += _controller_ItemDragged;
            _controller.RelativeViewPortChanged += _controller_RelativeViewPortChanged;
            _controller.Updating += Controller_Updating;
            _controller.Updated += _controller_Updated;
        }
    }
}
