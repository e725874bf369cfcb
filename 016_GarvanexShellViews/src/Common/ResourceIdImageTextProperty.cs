/*
 * Shows a resource id as a display name, using the shared resource formatter, and as a 16-pixel
 * icon picked from the cached resource's image type. Null or zero ids get the empty image type.
 */
using Garvanex.Data;

namespace Garvanex.Shell.Views.Common
{
   public class ResourceIdImageTextProperty : ObjectImageTextProperty
   {
      public ResourceIdImageTextProperty()
         : base(null)
      {
         TextFormatter = Globals.Formatters.ResourceDisplayNameFormatter;
         GetImage = x => 
         {
             if (x == null)
                 return Helpers.ImageHelper.GetImage16(ImageType.None);

             // A value that is not an int becomes 0, so it also gets the empty image.
             var resourceId = x as int? ?? 0;
             if (resourceId == 0)
                 return Helpers.ImageHelper.GetImage16(ImageType.None);

             var resource = Globals.CurrentSession.DataReader.GetCachedItem<CentralServer.Resource>(resourceId);
             return Helpers.ImageHelper.GetImage16(resource.GetImageType());
         };
      }
   }
}
