/*
 * Holds the scene edited on a GeoMap's marking page. Load builds the scene from the map and the
 * MapItem objects in the response, and keeps those items as the originals. Save turns the edited
 * scene into create, update and delete requests measured against the originals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Views.DetailViews.GeoMap.Data;

namespace  Garvanex.Shell.Views.DetailViews.GeoMap
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class GeoMapMarkingDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        #region Fields

        private readonly List<MapItem> _originalItems;

        private bool _isTouched;

        private ICSObject _resource;
        #endregion

        #region Public Constructors

        public GeoMapMarkingDetailViewModel()
        {
            _originalItems = new List<MapItem>();
            // IsChanged reports only the touched flag. Load clears it.
            RegisterGetIsChangedDelegate(() => _isTouched);
        }
        #endregion
        #region Public Properties

        public GarvanexGeoGeoMapData GeoGeoMapScene { get; private set; }
        #endregion

        #region Public Methods and Operators

        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;

            CentralServer.GeoMap res = (CentralServer.GeoMap)_resource;

            // Cleared first, since an item left from an earlier load and missing from the scene
            // would be sent as a delete on Save; a null response leaves no originals.
            _originalItems.Clear();
            if (response != null)
                _originalItems.AddRange(response.GetCsObjects<MapItem>());

            GeoGeoMapScene = GarvanexGeoGeoMapData.Create(Globals.GeoMapDataFactory, res, _originalItems);

            _isTouched = false;

            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            CentralServer.GeoMap res = (CentralServer.GeoMap)resource;

            // The current center and zoom are stored as the home position before the map object is
            // updated.
            GeoGeoMapScene.HomePosition = new Infrastructure.Ui.GeoPosition { Coordinate = GeoGeoMapScene.CenterCoordinate, Zoom = GeoGeoMapScene.ZoomLevel };
            GeoGeoMapScene.UpdateCsObject(GeoGeoMapScene);

            res.UIData = GeoGeoMapScene.Map.UIData;

            foreach (var newItem in GeoGeoMapScene.GetAllItems().OfType<IGarvanexGeoMapObject>())
            {
                newItem.UpdateCsObject(GeoGeoMapScene);
                // Items whose CsObject is still new become creates and all others updates, so
                // every scene item is sent on each save.
                request.UpdateRequestObjects.Add(newItem.CsObject.IsNew() ? new UpdateRequestObject(RequestOperationType.Create, newItem.CsObject) : new UpdateRequestObject(RequestOperationType.Update, newItem.CsObject));
            }

            // Originals that equal no scene item's CsObject are deleted: load A and B, remove B
            // and add C, and Save sends update A, create C, delete B.
            foreach (var originalItem in _originalItems.Where(originalItem => !GeoGeoMapScene.GetAllItems().OfType<IGarvanexGeoMapObject>().Any(x => x.CsObject.Equals(originalItem))))
            {
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Delete, originalItem));
            }
        }

        public void SetTouched()
        {
            // UpdateState lets listeners see IsChanged turn true.
            _isTouched = true;
            UpdateState();
        }
        #endregion

        #region Methods

        protected override void OnActivating()
        {
            // State is refreshed each time the page is activated.
            UpdateState();
        }
        #endregion
    }
}
