using System;
using System.Linq;
using Garvanex.Infrastructure.Tools.Formatters;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Picks one of the built-in icons; an icon is named by its built-in image tag, e.g. "_3".
    /// </summary>
    public class IconSelectorViewModel : GridSelectorViewModelBase<string>
    {
        public IconSelectorViewModel()
        {
            foreach (ImageType imageType in Enum.GetValues(typeof(ImageType)).Cast<ImageType>().Where(x => x != ImageType.None))
            {
                Items.Add(ImageTypeToHtmlStringFormatter.GetBuiltInImageTag(imageType));
            }
        }

        /// <summary>
        /// The image kind a tag names, or None for a tag that names none.
        /// </summary>
        public static ImageType GetImageType(string iconId)
        {
            int value;
            if (iconId != null && iconId.StartsWith("_") && int.TryParse(iconId.Substring(1), out value) && Enum.IsDefined(typeof(ImageType), value))
            {
                return (ImageType)value;
            }
            return ImageType.None;
        }
    }
}
