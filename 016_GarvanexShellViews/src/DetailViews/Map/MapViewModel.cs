/*
 * Loads, checks and saves a map's background image, which is kept as a BinaryData record named
 * "BackgroundImage" under the map. Load either takes that record from the server response or makes
 * an empty one with a new Id, so later calls always have a record to fill. SetImageData checks and
 * stores new bytes, and Save sends the record only after such a change. The MapMarking page shows
 * only while the Details page's view model holds an image.
 */
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Exceptions;
using Garvanex.Infrastructure.Utililities;
using CentralServer;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.DetailViews.Map {
    public class MapViewModel : ResourceViewModel<CentralServer.Map> {
        private const long MAX_IMAGE_RESOLUTION = 34594560;
        private const long MAX_IMAGE_SIZE_ON_DISK = 5 * 1024 * 1024;
        private Image _image;
        /// <summary>
        /// Valid only after Load has set _imageData.
        /// </summary>
        public byte[] ImageData { get { return _imageData.Data; } }
        public Image Image { 
            get {
                return _image;
            }
            set {
                var old = _image;
                // The previous image is disposed only when SetProperty reports a real change, so
                // assigning the same image again keeps it alive.
                if (SetProperty(ref _image, value)) {
                    if(old != null)
                        old.Dispose();
                }
            }
        }

        BinaryData _imageData;
        bool _isImageChanged;

        public MapViewModel() {
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
            this.PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.MapMarking) {
                IsVisibleDelegate = () => { return ((Map.MapDetailViewModel)this.PageViewModelInfos[PageViewType.Details].ViewModel).Image != null; }
            });
        }

        protected override void FillObjectRequestEx(ObjectRequestEx request) {
            base.FillObjectRequestEx(request);
            // Requesting BinaryData objects is what lets Load find the background record in the
            // response.
            request.ObjectTypes.Add(CSObjectTypes.BinaryData);
            request.ObjectTypes.Add(CSObjectTypes.Map);
        }

        protected override void Load(CentralServer.Map resource, ObjectResult response) {
            if (response != null) {
                _imageData = response.GetCsObjects<BinaryData>().FirstOrDefault(x => x.Name == "BackgroundImage");
                // An empty Data array counts as no image; the stream is left open because a GDI+
                // image needs its source stream for as long as it lives.
                if(_imageData != null && _imageData.Data.Length > 0) {
                    this.Image = Image.FromStream(new MemoryStream(this.ImageData));
                }
            }
            // This also runs when response is null, so a map with no stored image still gets a
            // record tied to its Id.
            if (_imageData == null) {
                this._imageData = new BinaryData {
                    Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                    ResourceId = resource.Id,
                    Name = "BackgroundImage"
                };
            }
        }

        protected override void Save(CentralServer.Map resource, UpdateRequest request) {
            if (this._isImageChanged) {
                // IsNew chooses Create for the placeholder made in Load and Update for a record
                // that came from the server.
                request.UpdateRequestObjects.Add(new UpdateRequestObject(this._imageData.IsNew() ? RequestOperationType.Create : RequestOperationType.Update, this._imageData));
            }
        }

        public void SetImageData(byte[] data) {
            // The byte limit is 5 × 1024 × 1024 = 5,242,880 bytes and is checked before decoding.
            if (data.Length > MAX_IMAGE_SIZE_ON_DISK) {
                throw new GarvanexException("Image size exceeds " + Conversion.FormatWith(MAX_IMAGE_SIZE_ON_DISK, Globals.Formatters.BytesFormatter));
            }
            // Image.FromStream throws ArgumentException when the bytes are not a supported image.
            Image image = Image.FromStream(new MemoryStream(data));
            if ((image.Size.Width * image.Size.Height) > MAX_IMAGE_RESOLUTION) {
                throw new GarvanexException("Image resolution exceeds " + Conversion.BinaryToString(MAX_IMAGE_RESOLUTION, 1024 * 1024) + " MPixels");
            }
            // State changes only after both limits pass, so a rejected image leaves the stored
            // data, the change flag and the current Image as they were.
            this._imageData.Data = data;
            this._isImageChanged = true;
            this.Image = image;
            OnImageChanged();
        }

        public event EventHandler ImageChanged;
        protected virtual void OnImageChanged() {
            var handler = ImageChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
