/*
 * Fills an ImageType-keyed store with the images that ImageHelpers.LoadImages32 puts into a
 * temporary dictionary, one Add per pair.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Garvanex.Controls.Imaging
{
    public class ImageLoader32
    {
        public void LoadImages(ImageStore<ImageType> imageStore)
        {
            var images = new Dictionary<ImageType, Bitmap>();
            ImageHelpers.LoadImages32(images);
            foreach (var pair in images)
            {
                imageStore.Add(pair.Key, pair.Value);
            }
        }
    }
}
