namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
    /// <summary>
    /// Built-in images used as the default icons of geo map objects. The values are image types,
    /// so "_" + (int)value is the key of the image in the bitmap cache.
    /// </summary>
    public enum StandardIconIds
    {
        CircleGreen = ImageType.GeoMap,
        Cube = ImageType.SharedLayout,
    }
}
