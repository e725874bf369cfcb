/*
 * An internal GalleryControl subclass that adds no members of its own.
 */
namespace Garvanex.Controls.Controls
{
    class GarvanexGalleryControl : DevExpress.XtraBars.Ribbon.GalleryControl
    {
    }
}
