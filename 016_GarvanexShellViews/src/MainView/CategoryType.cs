/*
 * Lists the navigation bar groups, each tagged with a display name and an image type. The
 * declaration order gives them the values 0 to 3.
 */
using System.ComponentModel.DataAnnotations;
using Garvanex.Data;

namespace Garvanex.Shell.Views.MainView
{
    /// <summary>
    /// The groups of the main window's navigation bar.
    /// </summary>
    public enum CategoryType
    {
        [Display(Name = "Configuration")]
        [ImageType(ImageType.Configuration)]
        Configuration,

        [Display(Name = "Events and actions")]
        [ImageType(ImageType.EventsActions)]
        EventsActions,

        [Display(Name = "Monitoring")]
        [ImageType(ImageType.Monitoring)]
        Monitoring,

        [Display(Name = "Audit")]
        [ImageType(ImageType.Audit)]
        Audit
    }
}
