/*
 * Holds the editable map scene for a map detail page and turns edits back into server update
 * requests. Load builds the scene from the map and the item objects in the response, keeping those
 * items as a baseline. Save writes the scene's UI data to the map and emits create, update or
 * delete operations measured against that baseline. The page reports changes only after
 * SetTouched, and image changes from the parent resize the scene and are relayed through
 * ImageChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.D2D;
using Garvanex.Data;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews.Map.Data;

namespace Garvanex.Shell.Views.DetailViews.Map
{
    public class MapMarkingDetailViewModel : GarvanexPageViewModel, ICSObjectPageViewModel
    {
        /// <summary>
        /// These are the items as loaded; Save compares against them to find deletions.
        /// </summary>
        private readonly List<MapItem> _originalItems;
        private bool _isTouched;
        private MapViewModel _parent;
        private ICSObject _resource;

        public GarvanexImageMapData ImageMapScene { get; private set; }

        public MapMarkingDetailViewModel()
        {
            _originalItems = new List<MapItem>();
            // The page counts as changed only once the editor has been touched. Load clears it.
            RegisterGetIsChangedDelegate(() => _isTouched, null);
        }

        /// <summary>
        /// The resource must be a CentralServer.Map or the cast throws. A null response gives an
        /// empty baseline and a scene with no items.
        /// </summary>
        public void Load(ICSObject resource, ObjectResult response)
        {
            _resource = resource;
            var map = (CentralServer.Map) _resource;

            _originalItems.Clear();
            if (response != null)
            {
                _originalItems.AddRange(response.GetCsObjects<MapItem>());
            }

            ImageMapScene = GarvanexImageMapData.Create(Globals.ImageMapDataFactory, map, _originalItems);
            _isTouched = false;
            UpdateState();
        }

        public void Save(ICSObject resource, UpdateRequest request)
        {
            var map = (CentralServer.Map)resource;
            ImageMapScene.UpdateCSObjectUiData(ImageMapScene);
            map.UIData = ImageMapScene.Map.UIData;

            // Every IGarvanexMapObject in the scene is sent, new ones as Create and the rest as
            // Update, whether or not they were edited.
            foreach (var item in ImageMapScene.GetAllItems().OfType<IGarvanexMapObject>())
            {
                item.UpdateCSObjectUiData(ImageMapScene);
                request.UpdateRequestObjects.Add(item.CSObject.IsNew()
                                                     ? new UpdateRequestObject(RequestOperationType.Create, item.CSObject)
                                                     : new UpdateRequestObject(RequestOperationType.Update, item.CSObject));
            }

            // Any baseline item with no Equals match among the scene's CSObjects becomes a Delete.
            // For example, a baseline of A, B, C and a scene of A, C and a new D gives Update A,
            // Update C, Create D and Delete B.
            foreach (var originalItem in _originalItems.Where(originalItem => !ImageMapScene.GetAllItems().OfType<IGarvanexMapObject>().Any(x => x.CSObject.Equals(originalItem))))
            {
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Delete, originalItem));
            }
        }

        
        protected override void OnParent(IGarvanexObjectViewModel viewModel)
        {
            // Only a MapViewModel parent is accepted. ImageData and the resize handler both read
            // _parent, so OnParent must have run first.
            _parent = (MapViewModel) viewModel;
            _parent.ImageChanged += _parent_ImageChanged;
        }

        void _parent_ImageChanged(object sender, EventArgs e)
        {
            // The scene is resized before the event is raised so subscribers see the new size.
            ImageMapScene.Size = _parent.Image.Size.ToSize();
            OnImageChanged();
            UpdateState();
        }

        public event EventHandler ImageChanged;
        protected virtual void OnImageChanged()
        {
            var handler = ImageChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public byte[] ImageData
        {
            get
            {
                return _parent.ImageData;
            }
        }

        public void SetTouched()
        {
            _isTouched = true;
            UpdateState();
        }

        protected override void OnActivating()
        {
            UpdateState();
        }
    }
}
