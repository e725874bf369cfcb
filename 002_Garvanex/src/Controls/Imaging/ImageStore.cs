/*
 * Holds a DevExpress ImageCollection of one image size plus a map from key to image index, so
 * callers can fetch an image or its index by key. Add stores each image under a tag built from its
 * ImageType.
 */
using System.Collections.Generic;
using DevExpress.Utils;

namespace Garvanex.Controls.Imaging
{
    using System.Drawing;

    using Garvanex.Infrastructure.Tools.Formatters;

    public class ImageStore<T>
    {
        private readonly Dictionary<T, int> _imageMap;
        private readonly ImageCollection _imageCollection;

        public ImageStore(Size size)
        {
            _imageCollection = new ImageCollection
            {
                ImageSize = size
            };

            _imageMap = new Dictionary<T, int>();
        }

        public ImageCollection ImageCollection
        {
            get { return _imageCollection; }
        }

        /// <summary>
        /// An unknown key throws KeyNotFoundException, so check Contains first.
        /// </summary>
        public int IndexOf(T imageType)
        {
            return _imageMap[imageType];
        }

        public Image this[T imageType]
        {
            get
            {
                return _imageCollection.Images[IndexOf(imageType)];
            }
        }

        public bool Contains(T imageType)
        {
            return _imageMap.ContainsKey(imageType);
        }

        /// <summary>
        /// Stores nothing and returns false when the key is not an ImageType; adding the same key
        /// twice makes the map's Add throw ArgumentException.
        /// </summary>
        public bool Add(T imageType, Image image)
        {
            ImageType? commonImageType = imageType as ImageType?;
            if (commonImageType == null)
            {
                return false;
            }

            var key = ImageTypeToHtmlStringFormatter.GetBuiltInImageTag(commonImageType.Value);
            var index = _imageCollection.Images.Add(image, key);
            _imageMap.Add(imageType, index);
            return true;
        }
    }
}
