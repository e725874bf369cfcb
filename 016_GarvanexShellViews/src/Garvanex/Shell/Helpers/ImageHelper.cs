/*
 * Resolves 16 and 32 image-store images for image types, resource types, object types and
 * resources. Every overload first reduces its input to an ImageType, through the object-type info
 * where needed, and then reads it from UiGlobals.ImageStore16 or ImageStore32. An image type that
 * the store lacks gives null instead of an indexer lookup.
 */
using System.Drawing;
using CentralServer;
using Clt;
using Garvanex.Controls;
using Garvanex.Data;

namespace Garvanex.Shell.Helpers
{
    public static class ImageHelper
    {
        public static Image GetImage16(ImageType imageType)
        {
            // Checking Contains first means an unknown image type gives null rather than depending
            // on how the store's indexer handles a missing key.
            if (!UiGlobals.ImageStore16.Contains(imageType))
            {
                return null;
            }
            return UiGlobals.ImageStore16[imageType];
        }

        public static Image GetImage16(ResourceType resourceType)
        {
            // A ResourceType is converted to CSObjectTypes first, so it shares the object-type
            // info path used by the CSObjectTypes overloads.
            var csObjectType = resourceType.ToCSObjectTypes().GetCsObjectInfo();
            var imageType = csObjectType.ImageType;
            return GetImage16(imageType);
        }

        /// <summary>
        /// A null resource falls back to defaultImageType, which is ImageType.None unless given, so
        /// the result is whatever the 16 store holds for None, or null.
        /// </summary>
        public static Image GetImage16(this IResource resource, ImageType defaultImageType = ImageType.None)
        {
            if (resource == null)
            {
                return GetImage16(defaultImageType);
            }
            var imageType = resource.GetImageType();
            return GetImage16(imageType);
        }

        public static Image GetImage32(this ImageType imageType)
        {
            if (!UiGlobals.ImageStore32.Contains(imageType))
            {
                return null;
            }
            return UiGlobals.ImageStore32[imageType];
        }

        public static Image GetImage16(CSObjectTypes resourceType)
        {
            var csObjectType = resourceType.GetCsObjectInfo();
            var imageType = csObjectType.ImageType;
            return GetImage16(imageType);
        }

        public static Image GetImage32(CSObjectTypes resourceType)
        {
            var csObjectType = resourceType.GetCsObjectInfo();
            var imageType = csObjectType.ImageType;
            return GetImage32(imageType);
        }
    }
}
