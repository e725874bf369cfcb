/*
 * Fourteen map item kinds with implicit values 0 to 13, so reordering or inserting members shifts
 * the values of every later one.
 */
namespace Garvanex.D2D.Maps
{
    public enum MapItemType
    {
        Background,
        Camera,
        MapLink,
        UserButton,
        SharedLayout,
        Door,
        CameraMarker,
        EventMarker,
        GpioEvent,
        MapImage,
        MapLabelArea,
        MapLabelPoint,
        PolygonGeoPoint,
        PtzMarker,
    }
}
